/*
 * Maps banner calls onto the static Appodeal API. Only the bottom-centre and top-centre positions
 * send a show, and the vertical positions do nothing. Hide and Destroy both hide the banner type,
 * and the height is reported as 0.
 */
using Advertising.Enums;
using Advertising.Interfaces;
using AppodealAds.Unity.Api;
using UnityEngine;

namespace Advertising.AppoD
{
    public class AppodealBannerProvider : IBannerProvider
    {
        public void Show(BannerPosition position, int scene = 0)
        {
            switch (position)
            {
                case BannerPosition.HorizontalBottomCenter:
                    Appodeal.show(Appodeal.BANNER_BOTTOM);
                    break;
                case BannerPosition.HorizontalTopCenter:
                    Appodeal.show(Appodeal.BANNER_TOP);
                    break;
                case BannerPosition.VerticalLeftCenter:
                    break;
                case BannerPosition.VerticalRightCenter:
                    break;
            }
        }

        public void Hide()
        {
            Appodeal.hide(Appodeal.BANNER);
        }

        public void Destroy()
        {
            Appodeal.hide(Appodeal.BANNER);
        }

        public int GetBannerHeight()
        {
            return 0;
        }
    }
}
