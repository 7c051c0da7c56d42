/*
 * Couples one hand zone's collider with its highlight image, and switches the image and the
 * isActual flag together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class colliderClassificationFromHandZones
{
	/// <summary>
	/// Shows or hides the zone image and sets isActual to match, so handhandler's image mode only
	/// counts the zone that is on screen.
	/// </summary>
	public void SEtActiveZone(bool activeStatus)
	{
		zoneImage.gameObject.SetActive(activeStatus);
		isActual = activeStatus;
	}

	public Collider2D collider;
	/// <summary>
	/// Set when the last tested point was inside this zone, so static mode reports only the first
	/// frame of entering it.
	/// </summary>
	public bool isLast;
	public Image zoneImage;
	public bool isActual;
}
