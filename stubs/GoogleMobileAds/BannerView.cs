// Stand-in for Google Mobile Ads' banner: prints what it is asked instead of showing an ad.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public void Hide()
        {
            Debug.Log("GoogleMobileAds: BannerView.Hide");
        }
    }
}
