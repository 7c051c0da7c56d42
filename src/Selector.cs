/*
 * A pressable item for a hand or knife choice that remembers its lock state in PlayerPrefs under
 * the object's name. Awake reads or seeds that state. A press tints the image and, if the item is
 * unlocked, passes itself to TooglesHandler.inst.Selected. SetSelect shows the selection mark and
 * saves numberBag as the chosen hand or knife.
 */
using System;
using GlobalStats;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Selector : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    public bool isLock;
    public int numberBag;

    /// <summary>
    /// A copy of isLock taken in Unlocker; presses check this copy.
    /// </summary>
    public bool lockObserv;

    Image img;

    public GameObject lockImage;
    public GameObject selectedImage;

    public bool selected = false;

    public typeB MainType;

    private void Awake()
    {
        img = GetComponent<Image>();
        Unlocker();
    }



    public void Unlocker()
    {
        //если ключ для данного элемента уже сузествует берем его
        if (PlayerPrefs.HasKey(gameObject.name))
        {
            int lockSettings = PlayerPrefs.GetInt(gameObject.name);
            
            //делаем заключение его из 0-блок 1-разблок
            isLock = lockSettings == 0 ? true : false;
        }
        else
        {
            // With no saved key, the Inspector value of isLock is written, so a locked item stores
            // 0 and an unlocked one stores 1.
            PlayerPrefs.SetInt(gameObject.name, isLock ? 0 : 1);
        }


        lockObserv = isLock;
        lockImage.SetActive(isLock);

    }

    public void SetSelect(bool isSelected)
    {
        // A locked item ignores both selecting and deselecting.
        if (isLock)
            return;

        if (isSelected)
        {
            selectedImage.SetActive(true);

            switch (MainType)
            {
                case typeB.hand:
                    GlobalObserver.inst.handNumber = numberBag;
                    break;
                case typeB.knife:
                    // The knife choice is saved under "knifeNumber".
                    GlobalObserver.inst.knifeNumber = numberBag;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            selectedImage.SetActive(false);
        }
            
    }


    void Update()
    {
      
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The image stays mostly gray while held: 80% gray, 20% white.
        img.color = Color.Lerp(Color.gray, Color.white, 0.2f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SoundController.Instance.Play("click");
        img.color = Color.Lerp(Color.white, Color.gray, 0.2f);

        if(lockObserv)
            return;

       
        TooglesHandler.inst.Selected(this);

    }
}
