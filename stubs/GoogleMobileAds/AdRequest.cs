// Stand-in for the ad plugin's AdRequest: an empty type so that the ad interfaces build; no ad service runs here.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
