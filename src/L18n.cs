/*
 * Sets the sibling Text once, at Start, to the localized string for key.
 */
using UnityEngine;
using UnityEngine.UI;

public class L18n : MonoBehaviour
{
    public string key;
    private void Start()
    {
        GetComponent<Text>().text = Localization.inst.GetString(key);
    }


    private void Update()
    {
    }
}
