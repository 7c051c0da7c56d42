/*
 * The player browses a wrapping list of knives with left and right buttons, sees each knife's
 * sprite, lock overlay and price, and either unlocks it or starts a game with it. The browsing
 * position is stored in PlayerPrefs as "KnifeIndex". Each knife's lock state is stored under its
 * own unlockName key, with 1 meaning unlocked and 0 locked. An unlocked knife sets
 * GlobalObserver.knifeNumber. A locked one opens a popup offering an ad or a purchase, and
 * unlockingObject, called after a watched ad, marks the current knife unlocked.
 */
using System;
using System.Collections.Generic;
using GlobalStats;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectorKnife : MonoBehaviour
{
    [SerializeField] public List<KnifeSelector> knifeList;
    public static SelectorKnife Instance;

    public GameObject lockImage;
    public Text lockPrice;
    public Text priceText;
    public Image lockIcon;
    
    public Button rightButton;
    public Button leftButton;
    public Button thisButton;
    public Image knifeImage;

    /// <summary>
    /// Every write goes straight to PlayerPrefs. The value is brought back into range only by
    /// UpdateIndex, so it can be briefly out of range after a button press.
    /// </summary>
    public int indexOfList
    {
        get
        {
            if (PlayerPrefs.HasKey("KnifeIndex")) return PlayerPrefs.GetInt("KnifeIndex");
            PlayerPrefs.SetInt("KnifeIndex", 0);
            return 0;
        }
        set => PlayerPrefs.SetInt("KnifeIndex", value);
    }

    /// <summary>
    /// The stored index is read on every access. knifeList must hold at least one entry, or this
    /// throws.
    /// </summary>
    public KnifeSelector GetKnifeSelector => knifeList[indexOfList];

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        UpdateIndex();
        rightButton.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            // Stepping past either end is allowed here, because UpdateIndex wraps the index right
            // after.
            indexOfList++;
            UpdateIndex();
        });
        leftButton.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            indexOfList--;
            UpdateIndex();
        });
        thisButton.onClick.AddListener((() =>
            {
                if (GetKnifeSelector.isLock)
                {
                    SoundController.Instance.Play("click");
                    switch (GetKnifeSelector.LockTypeKnife)
                    {
                        // An ads-locked knife opens the openElementAtSelector popup with its
                        // price. No unlock happens in this method.
                        case LockTypeKnife.ads:
                            popup.inst.Init(popUpText.openElementAtSelector,
                                GetKnifeSelector.priceUnlock);
                            break;
                        case LockTypeKnife.mony:
                            // With enough scores, the buy_item popup is opened and this selector
                            // is handed to it. Otherwise popup_need is shown. No scores are spent
                            // here.
                            if (GlobalObserver.inst.Scores >= GetKnifeSelector.priceUnlock)
                            {
                                popup.inst.Init(popUpText.buy_item, GetKnifeSelector.priceUnlock);
                                popup.inst.SetUpKnife(this);
                            }
                            else
                            {
                                popup.inst.Init(popUpText.popup_need, GetKnifeSelector.priceUnlock);
                            }
                            break;
                        case LockTypeKnife.nones:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            })
        );
    }

    public void unlockingObject()
    {
        // The key is written as 1 first, so Unlocker reads it back and clears isLock. UpdateIndex
        // then refreshes the overlay and price.
        PlayerPrefs.SetInt(GetKnifeSelector.unlockName, 1);
        Unlocker(GetKnifeSelector.unlockName);
        UpdateIndex();
    }


    public void UpdateIndex(bool isFirst = false)
    {
        // The index wraps at both ends. For example, with 5 knives, -1 becomes 4 and 5 becomes 0.
        // Each correction is also saved.
        if (indexOfList < 0)
            indexOfList = knifeList.Count - 1;

        if (indexOfList > knifeList.Count - 1)
            indexOfList = 0;

        knifeImage.sprite = GetKnifeSelector.spThis;
        // isLock is refreshed from PlayerPrefs here, before the equip check below relies on it.
        Unlocker(GetKnifeSelector.unlockName);
        // Only an unlocked knife becomes the equipped one. Browsing onto a locked knife keeps the
        // previous knifeNumber.
        if (!GetKnifeSelector.isLock)
        {
            GlobalObserver.inst.knifeNumber = GetKnifeSelector.knifeNumber;
        }

        // The price text is filled in even when Unlocker has hidden it, so it is ready if shown.
        priceText.text = GetKnifeSelector.priceUnlock.ToString();
        lockIcon.sprite = GetKnifeSelector.lockIcon;
    }

    /// <summary>
    /// A stored 0 marks the current knife locked, and any other value marks it unlocked. A missing
    /// key is seeded from the knife's inspector isLock. The lock overlay, price visibility and
    /// knifeNumber change only when name is the current knife's unlockName.
    /// </summary>
    public void Unlocker(string name)
    {
        if (PlayerPrefs.HasKey(name))
        {
            var res = PlayerPrefs.GetInt(name);
            GetKnifeSelector.isLock = res == 0;
        }
        else
        {
            PlayerPrefs.SetInt(name, GetKnifeSelector.isLock ? 0 : 1);
        }

        if (GetKnifeSelector.unlockName == name)
        {
            lockImage.SetActive(GetKnifeSelector.isLock);
            // The price is shown only for a knife that is still locked and can be bought with
            // scores.
            priceText.gameObject.SetActive(GetKnifeSelector.isLock &&
                                           (GetKnifeSelector.LockTypeKnife == LockTypeKnife.mony));
            if (!GetKnifeSelector.isLock)
            {
                GlobalObserver.inst.knifeNumber = GetKnifeSelector.knifeNumber;
            }
        }
    }

    public void Loadgame()
    {
        // A locked knife goes through the same popup flow as thisButton. Only an unlocked knife
        // starts the game.
        if (GetKnifeSelector.isLock)
        {
            SoundController.Instance.Play("click");
            switch (GetKnifeSelector.LockTypeKnife)
                    {
                        case LockTypeKnife.ads:
                            popup.inst.Init(popUpText.openElementAtSelector,
                                GetKnifeSelector.priceUnlock);
                            break;
                        case LockTypeKnife.mony:
                            if (GlobalObserver.inst.Scores >= GetKnifeSelector.priceUnlock)
                            {
                                popup.inst.Init(popUpText.buy_item, GetKnifeSelector.priceUnlock);
                                popup.inst.SetUpKnife(this);
                            }
                            else
                            {
                                popup.inst.Init(popUpText.popup_need, GetKnifeSelector.priceUnlock);
                            }
                            break;
                        case LockTypeKnife.nones:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
        }
        else
        {
            // Random.Range with int arguments excludes the upper bound, so it returns 0 or 1 with
            // equal chance, and the ternary keeps that value.
            GlobalObserver.inst.handNumber = UnityEngine.Random.Range(0, 2) == 0 ? 0 : 1;
            SoundController.Instance.Play("click");
            // Loads build index 2. With LoadScene, Unity finishes loading on the next frame, so
            // SceneLoading below runs while the current scene is still active.
            SceneManager.LoadScene(2);
            AdmobController.Instance.SceneLoading();
        }
    }
}
