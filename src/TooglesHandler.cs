/*
 * The chosen game mode is kept in PlayerPrefs under "bGameType", shown on the mode buttons and
 * passed to GlobalObserver. The score label is also refreshed every frame. Start restores the
 * stored mode, defaulting to GametypeEnum.Limited when none is saved.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalStats;
using UnityEngine;
using UnityEngine.UI;

public class TooglesHandler : MonoBehaviour
{
    public static TooglesHandler inst;
    public Text ScoresText;
    public List<SelectorGameType> listGameTypeButtons;
    [SerializeField] public TypeGame actualType;

    public GametypeEnum getSerailizedType
    {
        get
        {
            if (PlayerPrefs.HasKey("bGameType"))
            {
                // Enum.Parse throws if the stored string is not a GametypeEnum member name.
                return (GametypeEnum) System.Enum.Parse(typeof(GametypeEnum), PlayerPrefs.GetString("bGameType"));
            }

            return GametypeEnum.Limited;
        }
        set { PlayerPrefs.SetString("bGameType", value.ToString()); }
    }

    void Awake()
    {
        inst = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        SetUpType(getSerailizedType);
    }


    public void SetUpType(GametypeEnum _type)
    {
        actualType.type = _type;

        // Only the first button matching _type is selected, and only the first non-matching button
        // is deselected.
        var elSel = listGameTypeButtons.FirstOrDefault(t => t.thisSelectorType == _type);
        if (elSel != null) elSel.SetSelectionParams(true);

        var elUnSel = listGameTypeButtons.FirstOrDefault(t => t.thisSelectorType != _type);
        if (elUnSel != null) elUnSel.SetSelectionParams(false);


        // actualType is passed on after its type is set, and the mode is then persisted for the
        // next start.
        GlobalObserver.inst.actualType = actualType;
        getSerailizedType = _type;
    }

    public void Selected(Selector sSelected)
    {
        // Every Selector in the scene with the same MainType is updated, and only sSelected ends
        // up selected.
        foreach (var s in FindObjectsOfType<Selector>().Where(t => t.MainType == sSelected.MainType))
            s.SetSelect(s == sSelected);
    }

    // Update is called once per frame
    void Update()
    {
        ScoresText.text = GlobalObserver.inst.Scores.ToString();
    }
}
