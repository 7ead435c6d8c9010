using AppodealAds.Unity.Common;

namespace Advertising.Interfaces
{

    /// <summary>
    /// Provider api interface.
    /// </summary>
    public interface IBannerProvider
    {

        /// <summary>
        /// Show banner by the <c>BannerPosition</c> without animation.
        ///
        /// If query failed, banner will not be shown.
        /// </summary>
        /// <param name="position">Banner orientation and allignment.</param>
        /// <param name="scene">Scene index.</param>
        void Show(Enums.BannerPosition position, int scene = 0);

        /// <summary>
        /// Hide banner with animation.
        /// </summary>
        void Hide();

        /// <summary>
        /// Removes banner from screen and memory.
        /// </summary>
        void Destroy();

        /// <summary>
        /// The max height of the adaptive banner in pixels depending on the current application context.
        /// </summary>
        /// <returns>The banner height.</returns>
        int GetBannerHeight();
    }
}
