namespace FreaKicK
{
    /// <summary>
    /// Settings the in-game options change and FreaKick reads every frame.
    /// </summary>
    static class GameParameters
    {
        public static bool soundOn = true;
        public static bool defenders = true;
        public static bool p1Shooter = true;
    }
}
