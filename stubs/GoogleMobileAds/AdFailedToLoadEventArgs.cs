// Stand-in for Google Mobile Ads' load-failure event arguments: carries the failure message.
namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
        public string Message;
    }
}
