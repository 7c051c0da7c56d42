/*
 * Text, a PNG image or an audio file is handed to Android's share mechanism by building
 * ACTION_SEND intents through Unity's Java bridge. A single Share component survives scene loads
 * and is reached through inst. Each of the three public On... methods only logs in the editor; on
 * a device it starts a coroutine. That coroutine waits for the end of the frame, builds the intent
 * and starts it from UnityPlayer's current activity. The image route first writes the texture to
 * persistentDataPath, and it is the only route that wraps its intent in a system chooser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Share : MonoBehaviour
{
    public static Share inst;
    
    /// <summary>
    /// The first instance becomes inst and persists across scenes. Any later copy destroys its
    /// whole GameObject, which removes every other component on that object as well.
    /// </summary>
    private void Awake()
    {
        if(inst == null)
        {
            inst = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    IEnumerator ShareAndroidText(string text)
    {
        yield return new WaitForEndOfFrame();
        // Builds an ACTION_SEND intent whose type is text/plain and whose EXTRA_TEXT is the given
        // string. It is started directly, with no chooser.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);

    }

    IEnumerator SaveAndShare(string text, Texture2D texture,string filename)
    {
        // Encoding runs after the frame has finished. The texture must be CPU-readable, or
        // EncodeToPNG fails.
        yield return new WaitForEndOfFrame();
        byte[] bytes = texture.EncodeToPNG();
        // For example, filename "result" gives persistentDataPath + "/result.png". An existing
        // file with that name is overwritten by WriteAllBytes.
        string path =  Application.persistentDataPath + "/" + filename+  ".png";
        File.WriteAllBytes(path, bytes);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);

        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist);

        if (fileExist)
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        }

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // The chooser lets the user pick the target app; "Share" is its title.
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
        currentActivity.Call("startActivity", jChooser);
    }
   /// <summary>
   /// Unlike the image route, the audio file at path is not written here: it must already exist.
   /// When it is missing, only the text is sent.
   /// </summary>
   IEnumerator ShareTextAudio(string text,string path)
   {
       yield return new WaitForEndOfFrame();
       AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
       AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
       intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
       intentObject.Call<AndroidJavaObject>("setType", "audio/*");
       intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
       AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
       AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
       AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);

       bool fileExist = fileObject.Call<bool>("exists");
       Debug.Log("File exist : " + fileExist);

       if (fileExist)
       {
           intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
       }

       AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
       AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

       // The intent is started without a chooser, as in the text-only route.
       currentActivity.Call("startActivity", intentObject);
   }
   
   public void OnShareSimpleText(string text)
   {
      // Editor builds have no Android Java classes, so the coroutine runs only on a device.
      if (Application.isEditor)
      {
         Debug.Log("Share with image");
      }
      else
      {
          StartCoroutine(ShareAndroidText(text));
      }
   }

   public void OnShareTextWithImage(string text,Texture2D texture,string filename)
   {
       if (Application.isEditor)
       {
           Debug.Log("Share with image");
       }
       else
       {
           StartCoroutine(SaveAndShare(text, texture, filename ));
       }
   }

   public void OnShareTextWithAudio(string text,string path)
   {
       if (Application.isEditor)
       {
           Debug.Log("Share with audio");
       }
       else
       {
           StartCoroutine(ShareTextAudio(text, path));
       }
   }
}
