using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

/// <summary>
/// Persistent singleton: shows an AdMob interstitial on a scene change when one is loaded, and asks for
/// the next one.
/// </summary>
public class AdmobController : MonoBehaviour
{
    public static AdmobController Instance;
    public string interstitialUnitId;

    IInterstitialClient interstitial;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            interstitial = new InterstitialClient();
            interstitial.CreateInterstitialAd(interstitialUnitId);
            interstitial.LoadAd(new AdRequest());
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void SceneLoading()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.ShowInterstitial();
        }

        interstitial.LoadAd(new AdRequest());
    }
}
