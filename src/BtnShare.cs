/*
 * Shares a screenshot together with a score message. Either button hides every object in listobj
 * and starts a coroutine. The coroutine waits for the end of the frame, copies the whole screen
 * into a texture, shows the objects again and hands the text and image to Share.inst.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GlobalStats;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class BtnShare : MonoBehaviour
{
    public Texture2D tex;

    public List<GameObject> listobj;

    public Button ShareButton;
    public Button gameEndedShareButton;

    private void Start()
    {
        ShareButton.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            foreach (var ls in listobj)
            {
                ls.SetActive(false);
            }
            StartCoroutine(CreateTexture());
        });



        gameEndedShareButton.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            foreach (var ls in listobj)
            {
                ls.SetActive(false);
            }
            StartCoroutine(CreateTexture());
        });

    }



    IEnumerator CreateTexture()
    {
        // Waiting for the end of the frame lets the frame render with listobj hidden before
        // ReadPixels reads it.
        yield return new WaitForEndOfFrame();

        // The texture of an earlier press is released before the new one replaces it.
        if (tex != null)
        {
            Destroy(tex);
        }
        tex = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        foreach (var ls in listobj)
        {
            ls.SetActive(true);
        }

        string Url = "#seltemex https://app.example/share";
        // The name comes from game time in milliseconds with dots removed: Time.time 12.3456 gives
        // 12345.6 and the name "img_123456".
        string filename = "img_" + (Time.time * 1000).ToString().Replace(".",String.Empty);


        // The score is read from GlobalObserver at the moment of sharing.
        string fullText = Localization.inst.GetString("share") +" "+Localization.inst.GetString("appName") +" " + Localization.inst.GetString("share_score") + GlobalObserver.inst.Scores + " " + Url;
        Share.inst.OnShareTextWithImage(fullText, tex, filename);
    }
}
