/*
 * Slides a tools panel in and out when the attached button is clicked, and pauses the game timer
 * while it is open. Opening hides invisibleObjects and every hand's nodaImages at once, shows
 * VisibleObjects, and moves the panel 300 units left of its starting x. Closing resumes the timer
 * and moves the panel back. Those objects are restored only when the move finishes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class toolsOpenner : MonoBehaviour {

    public RectTransform toolsRect;
    public Sprite openned;
    public Sprite clossed;
    public Sprite opennedIOS;
    public bool isOpen;
    public float firstPosition;
    public List<GameObject> invisibleObjects;
    public List<GameObject> VisibleObjects;
    // Use this for initialization
    void Start () {
        // Stores the panel's resting x so both moves are relative to it; for example, at 500 the
        // open position is 200.
        firstPosition = toolsRect.localPosition.x;
        GetComponent<Button>().onClick.AddListener(()=>{
            SoundController.Instance.Play("click",false);
            if (!isOpen) {
                handToolsHandler.Instance.Openned();
                gameController.inst.PouseTimer(true);
                // Stops any running slide first, so a quick second click doesn't leave two tweens
                // moving the panel at once.
                toolsRect.DOKill();
                isOpen =! isOpen;
                foreach (GameObject g in invisibleObjects) {
                    g.SetActive(false);
                }
                foreach (handhandler h in gameController.inst.handList) {
                    h.nodaImages.SetActive(false);
                }
                foreach (GameObject g in VisibleObjects) {
                    g.SetActive(true);
                }
                toolsRect.DOLocalMoveX(firstPosition-300,.3f);
                GetComponent<Image>().sprite = openned;
            }else {
                gameController.inst.PouseTimer(false);
                toolsRect.DOKill();
                isOpen =! isOpen;
                // Visibility is restored in OnComplete, so objects stay hidden during the 0.3 s
                // return.
                toolsRect.DOLocalMoveX(firstPosition,.3f).OnComplete(()=>{
                    foreach (GameObject g in invisibleObjects) {
                        g.SetActive(true);
                    }
                    foreach (handhandler h in gameController.inst.handList) {
                        h.nodaImages.SetActive(true);
                    }
                    foreach (GameObject g in VisibleObjects) {
                        g.SetActive(false);
                    }
                    
                });
                GetComponent<Image>().sprite = clossed;
            }
        });
    }

    // Update is called once per frame
    void Update () {
		
	}
}
