/*
 * A game-mode button. A click plays "click" and passes thisSelectorType to
 * TooglesHandler.inst.SetUpType. SetSelectionParams swaps the sprite and text color between the
 * selected and idle looks.
 */
using GlobalStats;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectorGameType : MonoBehaviour
{
    public GametypeEnum thisSelectorType;

    public Sprite idle;
    public Sprite selected;

    public bool isSelected;

    public Text textMode;
	
	public Color staticalColor;
	public Color selectedColor;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
			SoundController.Instance.Play("click");
            TooglesHandler.inst.SetUpType(thisSelectorType);
        });
    }

    public void SetSelectionParams(bool selectStatus)
    {
        // true picks selected and selectedColor; false picks idle and staticalColor.
        GetComponent<Image>().sprite =selectStatus? selected : idle;
        
		textMode.color = selectStatus? selectedColor : staticalColor;
    }

    void Update()
    {

    }
}
