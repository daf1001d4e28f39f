namespace FreaKicK
{
    /// <summary>
    /// One of the three defenders in the wall. It may be in the air.
    /// </summary>
    class Defender:ThreeDModel
    {
        public bool IsJumping { get; set; }
    }
}
