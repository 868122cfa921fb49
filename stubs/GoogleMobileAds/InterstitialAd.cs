// Stand-in for Google Mobile Ads' interstitial: the type only, for a field the game declares.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
    }
}
