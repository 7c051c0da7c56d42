// Stand-in for Android reached through Unity's Java bridge (AndroidJavaClass, AndroidJavaObject): a device
// that prints one line for each call that reaches it (a toast, the dialog, notification and camera calls,
// an activity started with its intent). Intent builder calls return the intent; java.io.File.exists checks
// the file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;
        string action, type;
        readonly List<string> extras = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction":
                    action = (string) args[0];
                    return (T) (object) this;
                case "setType":
                    type = (string) args[0];
                    return (T) (object) this;
                case "putExtra":
                    extras.Add(args[0] + "=" + args[1]);
                    return (T) (object) this;
                case "exists":
                    return (T) (object) File.Exists((string) this.args[0]);
                case "startActivity":
                    Player.Print("activity started: " + args[0]);
                    return default;
            }

            // An unlisted method throws NotSupportedException here, whereas Unity forwards every
            // call to Java through JNI.
            throw new NotSupportedException(className + "." + methodName);
        }

        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "createChooser":
                    var chooser = new AndroidJavaObject("android.content.Intent") { action = "android.intent.action.CHOOSER" };
                    chooser.extras.Add("android.intent.extra.INTENT=" + args[0]);
                    chooser.extras.Add("android.intent.extra.TITLE=" + args[1]);
                    return (T) (object) chooser;
                case "fromFile":
                    return (T) (object) new AndroidJavaObject("android.net.Uri", "file://" + ((AndroidJavaObject) args[0]).args[0]);
                case "SetContext":
                    return default;
                case "ShowToast":
                    Player.Print(((bool) args[1] ? "long" : "short") + " toast: " + args[0]);
                    return default;
                case "ShowAlertDialog":
                    Player.Print($"alert dialog: {args[0]} / {args[1]} [{args[2]}]");
                    return default;
                case "Share":
                    Player.Print($"share sheet: {args[0]} ({args[1]})");
                    return default;
                case "OpenCamera":
                    Player.Print("camera opened");
                    return default;
                case "SendNotification":
                    Player.Print($"notification: {args[0]}: {args[1]}");
                    return default;
            }

            throw new NotSupportedException(className + "." + methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            switch (fieldName)
            {
                case "ACTION_SEND": return (T) (object) "android.intent.action.SEND";
                case "EXTRA_TEXT": return (T) (object) "android.intent.extra.TEXT";
                case "EXTRA_STREAM": return (T) (object) "android.intent.extra.STREAM";
                case "currentActivity": return (T) (object) new AndroidJavaObject("android.app.Activity");
            }

            throw new NotSupportedException(className + "." + fieldName);
        }

        public override string ToString() => className == "android.content.Intent"
            ? $"(action {action}{(type == null ? "" : ", type " + type)}, extras {string.Join(", ", extras)})"
            : className == "android.net.Uri" ? (string) args[0] : className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
