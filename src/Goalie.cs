namespace FreaKicK
{
    /// <summary>
    /// The goal keeper. It counts the saves and may be in the air.
    /// </summary>
    class Goalie:ThreeDModel
    {
        public int Score { get; set; }
        public bool IsJumping { get; set; }
    }
}
