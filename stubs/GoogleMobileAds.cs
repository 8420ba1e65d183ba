// Stand-in for the Google Mobile Ads plugin's AdRequest and AdSize, which the ad client interfaces name: empty, as
// the game calls no member of them. No ads are requested or shown.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }
}
