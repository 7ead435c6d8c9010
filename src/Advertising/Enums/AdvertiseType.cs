namespace Advertising.Enums
{

    /// <summary>
    /// Kind of an advertisement.
    /// </summary>
    public enum AdvertiseType
    {
        /// <summary>
        /// Values are explicit, so reordering the members does not change them.
        /// </summary>
        Banner = 0,
        Interstitital = 1,
        Video = 2,
        Native = 3
    }
}
