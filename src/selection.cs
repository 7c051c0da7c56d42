/*
 * Shows or hides a toolbar button's selection marker for handToolsHandler.UpdateSelected.
 */
using UnityEngine;

public class selection : MonoBehaviour
{
	public void UpdateSelection(bool isSelected)
	{
		selectionObject.SetActive(isSelected);
	}

	public GameObject selectionObject;
}
