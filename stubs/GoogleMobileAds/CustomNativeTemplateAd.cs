// Stand-in for the ad plug-in's class: the plug-in is not served here, and no ad service runs.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
