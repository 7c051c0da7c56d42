/*
 * Wraps an Android Java class as a singleton that survives scene loads. The first instance builds
 * the class and hands it the current Unity activity through SetContext, and later instances
 * destroy their own object. Every call method checks that the class exists before calling a static
 * Java method.
 */
using UnityEngine;

public class NativeFeatues : MonoBehaviour
{
    /// <summary>
    /// The field is static, so the first instance's handle is shared; it stays null until Awake
    /// runs.
    /// </summary>
    private static AndroidJavaClass nativeJavaClass = null;

    public static NativeFeatues inst = null;
    void Awake()
    {
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(this.gameObject);

            nativeJavaClass = new AndroidJavaClass("ozgurgorgulu.unitydeviceinfoplugin.Native");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            nativeJavaClass.CallStatic("SetContext", unity.GetStatic<AndroidJavaObject>("currentActivity"));
        }
        else
        {
            // Destroys the whole duplicate object, not only this component.
            Destroy(this.gameObject);
        }
    }

    public void ShowShortToast(string mes)
    {
        if (nativeJavaClass != null)
        { 
            // The last argument picks the toast length: false here, true in ShowLongToast.
            nativeJavaClass.CallStatic("ShowToast", mes,false);
        }
    }

    public void ShowLongToast(string mes)
    {
        if (nativeJavaClass != null)
        {
            nativeJavaClass.CallStatic("ShowToast", mes, true);
        }
    }

    public void ShowAlertDialog()
    {
        if (nativeJavaClass != null)
            nativeJavaClass.CallStatic("ShowAlertDialog", "This is alert dialog title.", "Sample message", "Dismiss", true);
    }

    public void Share()
    {
        if (nativeJavaClass != null)
            nativeJavaClass.CallStatic("Share", "This is shared text.", "Example share intent");
    }

    public void OpenCamera()
    {
        if (nativeJavaClass != null)
            nativeJavaClass.CallStatic("OpenCamera");
    }

    public void SendNotification()
    {
        if (nativeJavaClass != null)
            nativeJavaClass.CallStatic("SendNotification", "Notification title", "Notification content");
    }
}
