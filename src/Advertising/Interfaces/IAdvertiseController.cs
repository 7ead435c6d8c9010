using AppodealAds.Unity.Common;

namespace Advertising.Interfaces
{
    /// <summary>
    /// Controller interface.
    /// </summary>
    public interface IAdvertiseController
    {

        /// <summary>
        /// Returns a video controller. 
        /// </summary>
        IAdvertiseProvider Video();
        
        /// <summary>
        /// Returns an interstitial controller. 
        /// </summary>
        IAdvertiseProvider Interstitial();
        
        /// <summary>
        /// Returns a banner controller. 
        /// </summary>
        IBannerProvider Banner();
        
        /// <summary>
        /// Returns a native controller. 
        /// </summary>
        INativeProvider Native();
    }
}
