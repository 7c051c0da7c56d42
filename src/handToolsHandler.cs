/*
 * Drives the hand customization toolbar. On Start it copies each hand's handTypes from
 * gameController.inst.handList, picks the first hand to show, and wires five buttons. Each button
 * rebuilds the item list under noda through Generic, which destroys the previous buttons and
 * instantiates one handcall prefab per callHand entry; UpdateSelected then marks the pressed
 * button, or clears the list when the same button is pressed twice. handInvise shows one hand,
 * hides the rest and, through setHandInGame, reactivates that hand's accessories whose isActive
 * flag is set. Instance is set in Awake and handcall uses it to send selections back here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Hands;
using UnityEngine;
using UnityEngine.UI;

public class handToolsHandler : MonoBehaviour
{
	/// <summary>
	/// Creates the list of spawned buttons up front so Generic can add to it and Clear can run
	/// before any list has been built.
	/// </summary>
	public handToolsHandler()
	{
		actulaListButton = new List<GameObject>();
	}

	private void Awake()
	{
		Instance = this;
	}

	private void SetUpHand()
	{
		// When no hand is flagged isActive, the first entry is shown by default, so handList needs
		// at least one entry; this branch turns on only the hand object and not its accessories.
		int activeCount = handList.Count((handTypes h) => h.isActive);
		if (activeCount == 0)
		{
			gameController.inst.actualHand = handList[0].HandGameObject.GetComponent<handhandler>();
			handList[0].HandGameObject.SetActive(true);
			// The nails button is shown only when the current hand has at least one nail entry.
			nailsButton.gameObject.SetActive(gameController.inst.actualHand.thisHandType.nails.Count > 0);
		}
		else
		{
			// Otherwise the first hand flagged isActive is shown together with its active
			// accessories.
			handTypes activeHand = handList.FirstOrDefault((handTypes h) => h.isActive);
			if (activeHand == null)
			{
				return;
			}
			setHandInGame(activeHand.HandGameObject);
			nailsButton.gameObject.SetActive(gameController.inst.actualHand.thisHandType.nails.Count > 0);
		}
	}

	/// <summary>
	/// Makes the hand current in gameController, refreshes the nails button, then turns on every
	/// ring, bracelet and tattoo object whose isActive flag is set. It never switches accessories
	/// off, and if the object isn't in handList only the hand itself is shown.
	/// </summary>
	private void setHandInGame(GameObject hand)
	{
		gameController.inst.actualHand = hand.GetComponent<handhandler>();
		nailsButton.gameObject.SetActive(gameController.inst.actualHand.thisHandType.nails.Count > 0);
		hand.SetActive(true);
		handTypes handType = handList.FirstOrDefault((handTypes h) => h.HandGameObject == hand);
		if (handType == null)
		{
			return;
		}
		foreach (callHand ring in handType.ring.Where((callHand b) => b.isActive))
		{
			ring.handObj.SetActive(true);
		}
		foreach (callHand braslet in handType.braslet.Where((callHand b) => b.isActive))
		{
			braslet.handObj.SetActive(true);
		}
		foreach (callHand tatoo in handType.tatoo.Where((callHand b) => b.isActive))
		{
			tatoo.handObj.SetActive(true);
		}
	}

	public void Openned()
	{
		nailsButton.gameObject.SetActive(gameController.inst.actualHand.thisHandType.nails.Count > 0);
		// Builds a fresh set of hand entries from handList, so lock states changed since Start
		// show up, then opens the list with the hand button marked.
		List<callHand> hands = new List<callHand>();
		foreach (handTypes h in handList)
		{
			callHand call = new callHand();
			call.handObj = h.HandGameObject;
			call.nameUnlock = h.nameUnlock;
			call.isLock = h.isLock;
			call.PriceType = h.PriceType;
			call.spIcon = h.spHand;
			call.HandHType = h.HandHType;
			hands.Add(call);
		}
		Generic(hands, false, true);
		UpdateSelected(buttonStatus.hand);
	}

	private void Start()
	{
		// Entries are appended, so any handTypes already in the serialized handList stay ahead of
		// the ones copied here.
		foreach (handhandler h in gameController.inst.handList)
		{
			handList.Add(h.thisHandType);
		}
		// These hand entries are built once and captured by the hand button's listener, so that
		// button always shows the values copied at this point.
		List<callHand> listhand_in_callhand_type = new List<callHand>();
		foreach (handTypes t in handList)
		{
			callHand call = new callHand();
			call.handObj = t.HandGameObject;
			call.nameUnlock = t.nameUnlock;
			call.isLock = t.isLock;
			call.PriceType = t.PriceType;
			call.spIcon = t.spHand;
			call.HandHType = t.HandHType;
			listhand_in_callhand_type.Add(call);
		}
		SetUpHand();
		handButton.onClick.AddListener(delegate
		{
			Generic(listhand_in_callhand_type, false, true);
			SoundController.Instance.Play("click", false);
			// Toggle rule: if the hand list is already the current one, the status becomes none
			// and UpdateSelected destroys the buttons Generic just built. For example, pressing
			// the hand button twice opens the list and then closes it.
			UpdateSelected(actualStatus != buttonStatus.hand ? buttonStatus.hand : buttonStatus.none);
		});
		ringButton.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			// The current hand's entry is found by matching actualHand's GameObject; only the ring
			// list passes _isRing true, which turns on handcall's needClear rule for rings.
			Generic(handList.FirstOrDefault((handTypes s) => s.HandGameObject == gameController.inst.actualHand.gameObject).ring, true, false);
			UpdateSelected(actualStatus != buttonStatus.ring ? buttonStatus.ring : buttonStatus.none);
		});
		brasletButton.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			Generic(handList.FirstOrDefault((handTypes s) => s.HandGameObject == gameController.inst.actualHand.gameObject).braslet, false, false);
			UpdateSelected(actualStatus != buttonStatus.braslets ? buttonStatus.braslets : buttonStatus.none);
		});
		TatouButton.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			Generic(handList.FirstOrDefault((handTypes s) => s.HandGameObject == gameController.inst.actualHand.gameObject).tatoo, false, false);
			UpdateSelected(actualStatus != buttonStatus.tatou ? buttonStatus.tatou : buttonStatus.none);
		});
		nailsButton.onClick.AddListener(delegate
		{
			SoundController.Instance.Play("click", false);
			Generic(handList.FirstOrDefault((handTypes s) => s.HandGameObject == gameController.inst.actualHand.gameObject).nails, false, false);
			UpdateSelected(actualStatus != buttonStatus.nail ? buttonStatus.nail : buttonStatus.none);
		});
	}

	/// <summary>
	/// Exactly one hand object stays active and flagged isActive, and actualHand is set to its
	/// handhandler, before its accessories are reapplied.
	/// </summary>
	public void handInvise(GameObject hand)
	{
		foreach (handTypes h in handList)
		{
			h.HandGameObject.SetActive(h.HandGameObject == hand);
			if (h.HandGameObject == hand)
			{
				gameController.inst.actualHand = hand.GetComponent<handhandler>();
				h.isActive = true;
			}
			else
			{
				h.isActive = false;
			}
		}
		setHandInGame(hand);
	}

	/// <summary>
	/// Replaces the list contents: old buttons are destroyed first, then each callHand gets a new
	/// button that receives the ring and hand flags.
	/// </summary>
	public void Generic(List<callHand> listCall, bool _isRing, bool isHand = false)
	{
		Clear();
		foreach (callHand call in listCall)
		{
			GameObject button = Instantiate(prefabCall, noda);
			button.GetComponent<handcall>().init(call, _isRing, isHand);
			actulaListButton.Add(button);
		}
		// Moves the list container back to its start position through a near-instant DOTween
		// tween.
		noda.DOLocalMoveY(-410f, 0.001f);
	}

	public void Clear()
	{
		if (actulaListButton != null)
		{
			// Skips entries that Unity already destroyed, then empties the list so it holds only
			// live buttons.
			foreach (GameObject button in actulaListButton.Where((GameObject el) => el != null))
			{
				Destroy(button);
			}
			actulaListButton.Clear();
		}
	}

	/// <summary>
	/// Stores the status for the toggle check in the button listeners and turns on the marker of
	/// the matching button only; none turns off all five and destroys the list.
	/// </summary>
	public void UpdateSelected(buttonStatus stat)
	{
		actualStatus = stat;
		switch (stat)
		{
			case buttonStatus.tatou:
				handButton.GetComponent<selection>().UpdateSelection(false);
				nailsButton.GetComponent<selection>().UpdateSelection(false);
				ringButton.GetComponent<selection>().UpdateSelection(false);
				brasletButton.GetComponent<selection>().UpdateSelection(false);
				TatouButton.GetComponent<selection>().UpdateSelection(true);
				break;
			case buttonStatus.ring:
				handButton.GetComponent<selection>().UpdateSelection(false);
				ringButton.GetComponent<selection>().UpdateSelection(true);
				brasletButton.GetComponent<selection>().UpdateSelection(false);
				TatouButton.GetComponent<selection>().UpdateSelection(false);
				nailsButton.GetComponent<selection>().UpdateSelection(false);
				break;
			case buttonStatus.braslets:
				handButton.GetComponent<selection>().UpdateSelection(false);
				ringButton.GetComponent<selection>().UpdateSelection(false);
				brasletButton.GetComponent<selection>().UpdateSelection(true);
				TatouButton.GetComponent<selection>().UpdateSelection(false);
				nailsButton.GetComponent<selection>().UpdateSelection(false);
				break;
			case buttonStatus.hand:
				handButton.GetComponent<selection>().UpdateSelection(true);
				ringButton.GetComponent<selection>().UpdateSelection(false);
				brasletButton.GetComponent<selection>().UpdateSelection(false);
				TatouButton.GetComponent<selection>().UpdateSelection(false);
				nailsButton.GetComponent<selection>().UpdateSelection(false);
				break;
			case buttonStatus.none:
				handButton.GetComponent<selection>().UpdateSelection(false);
				ringButton.GetComponent<selection>().UpdateSelection(false);
				brasletButton.GetComponent<selection>().UpdateSelection(false);
				TatouButton.GetComponent<selection>().UpdateSelection(false);
				nailsButton.GetComponent<selection>().UpdateSelection(false);
				Clear();
				break;
			case buttonStatus.nail:
				handButton.GetComponent<selection>().UpdateSelection(false);
				ringButton.GetComponent<selection>().UpdateSelection(false);
				brasletButton.GetComponent<selection>().UpdateSelection(false);
				TatouButton.GetComponent<selection>().UpdateSelection(false);
				nailsButton.GetComponent<selection>().UpdateSelection(true);
				break;
			default:
				// Any value outside the six handled statuses throws.
				throw new ArgumentOutOfRangeException("stat", stat, null);
		}
	}

	/// <summary>
	/// Set in Awake; the last enabled instance wins.
	/// </summary>
	public static handToolsHandler Instance;
	public List<handTypes> handList;
	public handTypes ActualHandTypes;
	public List<callHand> CallHands;
	public RectTransform noda;
	public Button handButton;
	public Button ringButton;
	public Button brasletButton;
	public Button TatouButton;
	public Button nailsButton;
	/// <summary>
	/// Last pressed toolbar button, compared in each listener to decide between opening and
	/// closing.
	/// </summary>
	public buttonStatus actualStatus;
	/// <summary>
	/// Buttons currently instantiated under noda, owned here and destroyed by Clear.
	/// </summary>
	private List<GameObject> actulaListButton;
	/// <summary>
	/// Must carry a handcall component, since Generic calls init on it.
	/// </summary>
	public GameObject prefabCall;
}
