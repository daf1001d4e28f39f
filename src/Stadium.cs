namespace FreaKicK
{
    /// <summary>
    /// The stadium the pitch lies in.
    /// </summary>
    class Stadium:ThreeDModel
    {
    }
}
