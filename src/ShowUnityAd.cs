/*
 * Unity Ads rewarded videos are shown here, and a reward is given when a video is watched to the
 * end. A single persistent instance is reached through inst. Each Show method passes the ZoneID
 * placement to Advertisement along with a result callback chosen for the reward. A localized
 * "ErrAds" toast appears if the placement is not ready or the ad fails. The rewards are: unlocking
 * a hand item through its handcall component, unlocking the current knife in SelectorKnife, or
 * adding GlobalObserver's popup score bonus.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowUnityAd : MonoBehaviour
{
    public static ShowUnityAd inst;
    public static bool isInternetConnected = false;
    public bool UnityTestMode = false;
    public string description = "Параметры для UnityAdS";
    public string ZoneID = "rewardedVideo";

    String tempUnlockObject;

    void Awake()
    {
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void ShowAdHand(GameObject handCall)
    {
        // An empty ZoneID is replaced by null. The change stays in the field, so every later call
        // also passes null.
        if (string.Equals(ZoneID, string.Empty))
            ZoneID = null;


        ShowOptions options = new ShowOptions();
        // Finished unlocks the item through the handcall component on the given object, which must
        // have one. Skipped gives nothing, and any unknown result throws.
        options.resultCallback += result =>
        {
            switch (result)
            {
                case ShowResult.Failed:

                    NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));

                    break;
                case ShowResult.Skipped:

                    break;
                case ShowResult.Finished:
                    handCall.GetComponent<handcall>().UnlockedRes();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }
        };
        if (Advertisement.IsReady(ZoneID))
        {
            Advertisement.Show(ZoneID, options);
        }
        else
        {
            NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));

        }
    }

    public void ShowAd(bool openElement = false)
    {
        if (string.Equals(ZoneID, string.Empty))
            ZoneID = null;

        ShowOptions options = new ShowOptions();
        // true routes a finished ad to the knife unlock in SelectorKnife; false routes it to the
        // score bonus.
        if (openElement)
        {
            options.resultCallback = AdCallbackhandlerOpenElement;
        }
        else
        {
            options.resultCallback = AdCallbackhandler;
        }

        if (Advertisement.IsReady(ZoneID))
        {
            Advertisement.Show(ZoneID, options);
        }
        else
        {
            NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));

        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ADSSetParams();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:

                NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));

                break;
        }
    }

    void AdCallbackhandlerOpenElement(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                SelectorKnife.Instance.unlockingObject();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                NativeFeatues.inst.ShowLongToast(Localization.inst.GetString("ErrAds"));
                break;
        }
    }

    private void ADSSetParams()
    {
        // Each finished ad adds addScoresInPopup once. For example, Scores 120 with a bonus of 50
        // becomes 170.
        GlobalStats.GlobalObserver.inst.Scores += GlobalStats.GlobalObserver.inst.addScoresInPopup;
        SoundController.Instance.Play("coins");
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
