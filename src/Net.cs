namespace FreaKicK
{
    /// <summary>
    /// The goal; the ball scores when it meets the net inside the goal mouth.
    /// </summary>
    class Net:ThreeDModel
    {
    }
}
