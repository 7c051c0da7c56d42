/*
 * Runs the one shared confirmation dialog, reached through inst. Init or InitializeHand sets
 * TypePopUp, fills the localized texts and button sprites, and shows StatObj. The do button's
 * listener then acts on TypePopUp: it buys a knife through MainSelector, buys a hand item through
 * Hand_Call, or shows an ad. So SetUpKnife or SetUpHandCall has to be called before the player
 * confirms a purchase; handcall calls Init and then SetUpHandCall. Scores are checked again on
 * confirm, and on a shortfall the same dialog is reused as popup_need.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class popup : MonoBehaviour
{
	private void Awake()
	{
		inst = this;
	}

	private void Start()
	{
		do_.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			if (TypePopUp == popUpText.buy_item)
			{
				// Scores may have changed since the dialog opened, so the price is checked again
				// here.
				if (GlobalStats.GlobalObserver.inst.Scores >= MainSelector.GetKnifeSelector.priceUnlock)
				{
					// The price is taken off before the unlock is applied.
					GlobalStats.GlobalObserver.inst.Scores -= MainSelector.GetKnifeSelector.priceUnlock;
					MainSelector.unlockingObject();
					StatObj.SetActive(false);
				}
				else
				{
					// Keeps the dialog open but switches it to the not-enough-scores message.
					inst.Init(popUpText.popup_need, 0.0);
				}
			}
			else if (TypePopUp == popUpText.but_item_game)
			{
				if (GlobalStats.GlobalObserver.inst.Scores >= Hand_Call.callInfo.price)
				{
					SoundController.Instance.Play("click", false);
					GlobalStats.GlobalObserver.inst.Scores -= Hand_Call.callInfo.price;
					// Writes the unlocked flag to PlayerPrefs and refreshes that button's lock
					// display.
					Hand_Call.UnlockedRes();
					StatObj.SetActive(false);
				}
				else
				{
					inst.Init(popUpText.popup_need, 0.0);
				}
			}
			else if (TypePopUp == popUpText.openElementAtSelector)
			{
				ShowUnityAd.inst.ShowAd(true);
				StatObj.SetActive(false);
			}
			else if (TypePopUp == popUpText.hand)
			{
				// Passes the hand button object stored by InitializeHand.
				ShowUnityAd.inst.ShowAdHand(handObj);
				StatObj.SetActive(false);
			}
			else
			{
				// popup_need and popup_add end up here, offering an ad.
				ShowUnityAd.inst.ShowAd(false);
				StatObj.SetActive(false);
			}
		});
		// Closing only hides the dialog; TypePopUp and any stored selector or hand button stay
		// set.
		close_.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			StatObj.SetActive(false);
		});
	}

	public void SetUpKnife(SelectorKnife selector)
	{
		MainSelector = selector;
	}

	public void SetUpHandCall(handcall hand_call)
	{
		Hand_Call = hand_call;
	}

	/// <summary>
	/// The price is joined between two localized strings; for example, 25 gives the buy_item1 text,
	/// then 25, then the buy_item2 text.
	/// </summary>
	public void Init(popUpText typePopUpText, double priceToDescriptin = 0.0)
	{
		SoundController.Instance.Play("click", false);
		TypePopUp = typePopUpText;
		tempName = name;
		switch (typePopUpText)
		{
			case popUpText.popup_add:
				DescriptionText.text = Localization.inst.GetString("popup_add");
				doText.text = Localization.inst.GetString("do_w");
				closeText.text = Localization.inst.GetString("close_w");
				do_.GetComponent<Image>().sprite = needCoinDo;
				close_.GetComponent<Image>().sprite = needCoinClose;
				break;
			case popUpText.popup_need:
				DescriptionText.text = Localization.inst.GetString("popup_need");
				doText.text = Localization.inst.GetString("do_w");
				closeText.text = Localization.inst.GetString("close_w");
				do_.GetComponent<Image>().sprite = needCoinDo;
				close_.GetComponent<Image>().sprite = needCoinClose;
				break;
			case popUpText.buy_item:
				DescriptionText.text = Localization.inst.GetString("buy_item1") + priceToDescriptin + Localization.inst.GetString("buy_item2");
				doText.text = Localization.inst.GetString("do");
				closeText.text = Localization.inst.GetString("close");
				do_.GetComponent<Image>().sprite = addCoinDo;
				close_.GetComponent<Image>().sprite = addCoinClose;
				break;
			case popUpText.but_item_game:
				DescriptionText.text = Localization.inst.GetString("buy_item1") + priceToDescriptin + Localization.inst.GetString("buy_item2");
				doText.text = Localization.inst.GetString("do");
				closeText.text = Localization.inst.GetString("close");
				do_.GetComponent<Image>().sprite = addCoinDo;
				close_.GetComponent<Image>().sprite = addCoinClose;
				break;
			case popUpText.openElementAtSelector:
				DescriptionText.text = Localization.inst.GetString("ShowAdDesc");
				doText.text = Localization.inst.GetString("do");
				closeText.text = Localization.inst.GetString("close");
				do_.GetComponent<Image>().sprite = addCoinDo;
				close_.GetComponent<Image>().sprite = addCoinClose;
				break;
			// Leaves the texts as they are; InitializeHand fills them for this type.
			case popUpText.hand:
				break;
			default:
				throw new ArgumentOutOfRangeException("typePopUpText", typePopUpText, null);
		}
		// Shown only after a valid type, since unknown values throw first.
		StatObj.SetActive(true);
	}

	/// <summary>
	/// Sets up the ad offer for a locked hand and keeps its button object for the do button's ad
	/// call.
	/// </summary>
	public void InitializeHand(GameObject handCall)
	{
		TypePopUp = popUpText.hand;
		DescriptionText.text = Localization.inst.GetString("ShowAdDesc");
		doText.text = Localization.inst.GetString("do");
		closeText.text = Localization.inst.GetString("close");
		do_.GetComponent<Image>().sprite = addCoinDo;
		close_.GetComponent<Image>().sprite = addCoinClose;
		handObj = handCall;
		StatObj.SetActive(true);
	}

	/// <summary>
	/// Opens the dialog in its popup_add form.
	/// </summary>
	public void InitUI()
	{
		Init(popUpText.popup_add);
	}

	private void Update()
	{
	}

	public Button do_;
	public Button close_;
	public static popup inst;
	public string tempName;
	public GameObject StatObj;
	public Text DescriptionText;
	public Text doText;
	public Text closeText;
	public Sprite needCoinDo;
	public Sprite needCoinClose;
	public Sprite addCoinDo;
	public Sprite addCoinClose;
	/// <summary>
	/// Set by SetUpKnife and read only for buy_item.
	/// </summary>
	private SelectorKnife MainSelector;
	/// <summary>
	/// Set by SetUpHandCall and read only for but_item_game.
	/// </summary>
	private handcall Hand_Call;
	public popUpText TypePopUp;
	/// <summary>
	/// Set only by InitializeHand and read for the hand type.
	/// </summary>
	public GameObject handObj;
}
