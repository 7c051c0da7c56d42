/*
 * Hit-tests screen points against a hand and its zones. IsRaycastLocationValid maps a point onto a
 * RectTransform's plane and checks it against a Collider2D. getvalidezone picks a mode: in static
 * mode a zone reports a hit only on the first test after the point enters it, tracked in isLast;
 * in image mode only the zone whose image is shown counts, and a hit moves the image to another
 * random zone. OnEnable resets game state and destroys the images under two shared parents. Start
 * scales the hand to fit and follows gameController.inst.ZoneImageEvent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class handhandler : MonoBehaviour
{
	private void Awake()
	{
		Instance = this;
		// Cached as the defaults IsRaycastLocationValid uses when no zone collider is passed.
		_myCollider = GetComponent<Collider2D>();
		_rectTransform = GetComponent<RectTransform>();
	}

	private void OnEnable()
	{
		if (gameController.inst != null && gameController.inst.isZoneImage)
		{
			SetNewImage();
		}
		// Runs each time handInvise activates this hand, so switching hands resets the game state.
		MoveHandHandler.Instance.resetBludi();
		foreach (Image image in gameController.inst.PerentTransformBlood.GetComponentsInChildren<Image>())
		{
			Destroy(image.gameObject);
		}
		foreach (Image image in gameController.inst.PerentTransform.GetComponentsInChildren<Image>())
		{
			Destroy(image.gameObject);
		}
		gameController.inst.ResetGameStats();
	}

	private void OnDisable()
	{
		foreach (colliderClassificationFromHandZones item in listHandZones)
		{
			item.SEtActiveZone(false);
		}
	}

	public void SetNewImage()
	{
		// Candidates are zones whose image is hidden, taken before all zones are hidden, so the
		// image always moves away from the zone that showed it.
		colliderClassificationFromHandZones newZone = MyUtils.RandomElement(listHandZones.Where((colliderClassificationFromHandZones t) => !t.zoneImage.gameObject.activeSelf).ToList());
		foreach (colliderClassificationFromHandZones item in listHandZones)
		{
			item.SEtActiveZone(false);
		}
		newZone.SEtActiveZone(true);
	}

	private bool getValideImageZone(Vector2 screenPos, Camera eventCamera)
	{
		bool result = false;
		foreach (colliderClassificationFromHandZones listHandZone in listHandZones)
		{
			var inZone = IsRaycastLocationValid(screenPos, eventCamera, listHandZone.collider);
			if (!inZone)
			{
				// isLast is cleared for zones outside the point; in this mode a hit depends only
				// on isActual.
				listHandZone.isLast = false;
			}
			else if (listHandZone.isActual)
			{
				listHandZone.isLast = true;
				result = true;
				// Moving the image inside the loop means zones after this one are tested against
				// the new isActual flags.
				SetNewImage();
			}
		}
		return result;
	}

	private void Start()
	{
		CalculateOrientation();
		gameController.inst.ZoneImageEvent += delegate
		{
			if (gameController.inst.isZoneImage)
			{
				SetNewImage();
			}
			else
			{
				foreach (colliderClassificationFromHandZones listHandZone in listHandZones)
				{
					listHandZone.SEtActiveZone(false);
				}
			}
		};
		if (gameController.inst.isZoneImage)
		{
			SetNewImage();
		}
	}

	public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera, Collider2D mCollider = null)
	{
		RectTransform rectTransform;
		if (mCollider == null)
		{
			mCollider = _myCollider;
			rectTransform = _rectTransform;
		}
		else
		{
			rectTransform = mCollider.GetComponent<RectTransform>();
		}
		// Returns false when the screen ray misses the rectangle's plane; only then is the
		// collider test skipped.
		bool hit = RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, screenPos, eventCamera, out var worldPoint);
		if (hit)
		{
			hit = mCollider.OverlapPoint(worldPoint);
		}
		return hit;
	}

	public bool getvalidezone(Vector2 screenPos, Camera eventCamera)
	{
		if (!gameController.inst.isZoneImage)
		{
			return getValideStaticZones(screenPos, eventCamera);
		}
		return getValideImageZone(screenPos, eventCamera);
	}

	/// <summary>
	/// Returns the index of the first zone in list order that contains the point, or -1 when none
	/// does.
	/// </summary>
	public int getvalidezonename(Vector2 screenPos, Camera eventCamera)
	{
		var zoneIndex = -1;
		for (var i = 0; i < listHandZones.Count; i++)
		{
			var inZone = IsRaycastLocationValid(screenPos, eventCamera, listHandZones[i].collider);
			if (!inZone)
			{
				continue;
			}
			zoneIndex = i;
			break;
		}
		return zoneIndex;
	}

	private bool getValideStaticZones(Vector2 screenPos, Camera eventCamera)
	{
		bool result = false;
		foreach (colliderClassificationFromHandZones listHandZone in listHandZones)
		{
			var inZone = IsRaycastLocationValid(screenPos, eventCamera, listHandZone.collider);
			if (!inZone)
			{
				listHandZone.isLast = false;
			}
			else if (!listHandZone.isLast)
			{
				// For example, a drag that stays in one zone gives true on the first test and
				// false after that until it leaves and comes back.
				listHandZone.isLast = true;
				result = true;
			}
		}
		return result;
	}

	public void CalculateOrientation()
	{
		if (_rectTransform != null && checkrect != null)
		{
			float height = _rectTransform.rect.height;
			float parentHeight = checkrect.rect.height;
			// Fits the hand to 80% of its height within the parent. For example, a parent of 800
			// and a hand of 1200 give 800/960 ≈ 0.83, so the hand shrinks; a value above 1 is
			// ignored, so it never grows.
			float scale = parentHeight / (height * 0.8f);
			if (scale <= 1f)
			{
				_rectTransform.localScale = new Vector3(scale, scale);
			}
		}
	}

	private Collider2D _myCollider;
	[SerializeField]
	public List<colliderClassificationFromHandZones> listHandZones;
	public GameObject nodaImages;
	private RectTransform _rectTransform;
	public static handhandler Instance;
	public Hands.handTypes thisHandType;

	/// <summary>
	/// The same parent whose child images OnEnable destroys.
	/// </summary>
	public RectTransform checkrect => gameController.inst.PerentTransform;
}
