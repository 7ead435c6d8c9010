namespace Advertising.Enums
{

    /// <summary>
    /// State of an advertisement.
    /// </summary>
    public enum AdState
    {
        /// <summary>
        /// Values are explicit, so reordering the members does not change them.
        /// </summary>
        Idle = 0,
        Loading = 1,
        Ready = 2,
        NotReady = 3
    }
}
