// Stand-in for the ad plugin's AdFailedToLoadEventArgs: an empty type so that the ad interfaces build; no ad service runs here.
namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
    }
}
