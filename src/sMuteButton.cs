/*
 * Turns the attached button into a sound mute toggle. Each click flips SoundController's muteSound
 * flag and swaps the sprite to match it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class sMuteButton : MonoBehaviour {

    public Sprite SoundMute;
    public Sprite SoundNotMute;

    /// <summary>
    /// Polls every 0.05 s until the SoundController singleton exists, so StartThis never reads a
    /// null Instance.
    /// </summary>
    IEnumerator coroStart() {
        while (SoundController.Instance == null) yield return new WaitForSeconds(0.05F);
        StartThis();
    }

    // Use this for initialization
    void Start() {
        StartCoroutine(coroStart());
    }

    void StartThis() {
        
        // Shows the current mute state before any click, so the icon is right on first display.
        GetComponent<Image>().sprite = SoundController.Instance.muteSound ? SoundMute : SoundNotMute;
        GetComponent<Button>().onClick.AddListener(() => {
            setSpSound();
        });

    }

    void setSpSound() {
        // The flag is flipped before the sprite is chosen, so the icon shows the new state.
        SoundController.Instance.muteSound = !SoundController.Instance.muteSound;
        GetComponent<Image>().sprite = SoundController.Instance.muteSound ? SoundMute : SoundNotMute;
    }

    // Update is called once per frame
    void Update() {

    }
}
