namespace GoogleMobileAds.Common
{
}
