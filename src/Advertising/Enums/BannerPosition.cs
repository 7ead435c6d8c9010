namespace Advertising.Enums
{

    /// <summary>
    /// Banner orientation and allignment.
    /// </summary>
    public enum BannerPosition
    {
        /// <summary>
        /// Values are explicit, so reordering the members does not change them.
        /// </summary>
        HorizontalTopCenter = 0,
        HorizontalBottomCenter = 1,
        VerticalLeftCenter = 2,
        VerticalRightCenter = 3
    }
}
