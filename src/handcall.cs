/*
 * One entry button in the tool list. init stores the callHand, shows its price and icon, and reads
 * its lock state from PlayerPrefs through Unlocker. A click on a locked entry opens the shared
 * popup, either the ad offer for hands or a purchase or not-enough-scores dialog for other items;
 * an unlocked entry is toggled by ClickCall. ClickCall hides other items by the ring rules and
 * then has handToolsHandler reapply the current hand. popup calls UnlockedRes after a paid
 * purchase.
 */
using System.Linq;
using GlobalStats;
using Hands;
using UnityEngine;
using UnityEngine.UI;

public class handcall : MonoBehaviour
{
	public void init(callHand newInfo, bool _isRing, bool _isHand = false)
	{
		callInfo = newInfo;
		isRing = _isRing;
		isHand = _isHand;
		price.text = callInfo.price.ToString();
		Unlocker(callInfo.nameUnlock);
		GetComponent<Button>().onClick.AddListener(delegate
		{
			OnPointerUp();
		});
		callImage.sprite = callInfo.spIcon;
	}

	public void OnPointerUp()
	{
		if (callInfo.isLock)
		{
			if (isHand)
			{
				popup.inst.InitializeHand(gameObject);
			}
			else
			{
				// The scores check happens here and again in popup when the purchase is confirmed.
				if (GlobalObserver.inst.Scores >= callInfo.price)
				{
					popup.inst.Init(popUpText.but_item_game, callInfo.price);
					popup.inst.SetUpHandCall(this);
				}
				else
				{
					popup.inst.Init(popUpText.popup_need);
				}
			}
		}
		else
		{
			SoundController.Instance.Play("click", false);
			ClickCall();
		}
	}

	public void UnlockedRes()
	{
		PlayerPrefs.SetInt(callInfo.nameUnlock, 1);
		Unlocker(callInfo.nameUnlock);
	}

	public void ClickCall()
	{
		if (!isHand)
		{
			callInfo.handObj.SetActive(!callInfo.handObj.activeSelf);
			callInfo.isActive = callInfo.handObj.activeSelf;
			handcall[] source = Object.FindObjectsOfType<handcall>();
			// Non-ring items, and rings with needClear, switch off every other listed item. A ring
			// without needClear switches off only listed items that have needClear, so several
			// plain rings can be worn at once.
			if (!isRing || (isRing && callInfo.needClear))
			{
				foreach (handcall item in from s in source
					where s != this
					select s)
				{
					item.callInfo.handObj.SetActive(false);
					item.callInfo.isActive = false;
				}
			}
			else if (source.FirstOrDefault((handcall t) => t.callInfo.needClear) != null)
			{
				foreach (handcall item in from t in source
					where t.callInfo.needClear
					select t)
				{
					item.callInfo.handObj.SetActive(false);
					item.callInfo.isActive = false;
				}
			}

			// Re-running handInvise on the current hand turns its flagged accessories back on.
			handToolsHandler.Instance.handInvise(gameController.inst.actualHand.gameObject);
		}

		if (isHand)
		{
			// Hand entries switch the shown hand instead of toggling an object.
			handToolsHandler.Instance.handInvise(callInfo.handObj);
		}
	}

	public void Unlocker(string name)
	{
		// PlayerPrefs holds 1 for unlocked and 0 for locked; the first time a key is seen, the
		// serialized isLock value is written as its default.
		if (PlayerPrefs.HasKey(name))
		{
			int lockSettings = PlayerPrefs.GetInt(name);
			callInfo.isLock = lockSettings == 0;
		}
		else
		{
			PlayerPrefs.SetInt(name, callInfo.isLock ? 0 : 1);
		}

		if (callInfo.nameUnlock == name)
		{
			lockObject.SetActive(callInfo.isLock);
			// A locked hand shows a lock sprite instead of a price, because it is unlocked by an
			// ad rather than by scores.
			if (callInfo.isLock && isHand)
			{
				price.text = string.Empty;
				spIco.sprite = spLock;
				spIco.GetComponent<RectTransform>().localPosition = new Vector3(12f, -37f, 0f);
			}
			else
			{
				spIco.sprite = SPCoin;
			}
		}
	}

	private void Update()
	{
		// Keeps the selected marker in step with whether the item's object is currently active.
		if (callInfo != null && callInfo.handObj != null)
		{
			selectedobject.SetActive(callInfo.handObj.activeSelf);
		}
	}

	public callHand callInfo;
	public Text price;
	public Image callImage;
	public bool isHand;
	public bool isRing;
	public Sprite spLock;
	public Sprite SPCoin;
	public Image spIco;
	public GameObject lockObject;
	public GameObject selectedobject;
}
