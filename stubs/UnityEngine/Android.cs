// Stand-in for the Android device behind the Unity engine's Java bridge (AndroidJavaClass,
// AndroidJavaObject): intents, URIs, the current activity and its package manager. The host marks
// packages installed and reads the activities started.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Packages that have a launch intent, as the host marks them.</summary>
        public static readonly HashSet<string> installedPackages = new HashSet<string>();
        /// <summary>Intents given to startActivity, for the host to read.</summary>
        public static readonly List<AndroidJavaObject> startedActivities = new List<AndroidJavaObject>();

        private readonly string className;
        public string action { get; private set; }
        public string type { get; private set; }
        public string data { get; private set; }
        public readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Call<AndroidJavaObject>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            object result = null;
            switch (className + "." + methodName)
            {
                case "android.content.Intent.setAction": action = (string)args[0]; result = this; break;
                case "android.content.Intent.setType": type = (string)args[0]; result = this; break;
                case "android.content.Intent.putExtra": extras[(string)args[0]] = args[1]; result = this; break;
                case "android.app.Activity.getPackageManager": result = new AndroidJavaObject("android.content.pm.PackageManager"); break;
                case "android.app.Activity.startActivity": startedActivities.Add((AndroidJavaObject)args[0]); break;
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    if (installedPackages.Contains((string)args[0]))
                        result = new AndroidJavaObject("android.content.Intent").Call<AndroidJavaObject>("setAction", "android.intent.action.MAIN");
                    break;
                default: throw new System.Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
            }
            return (T)result;
        }

        public T GetStatic<T>(string fieldName)
        {
            object value;
            switch (className + "." + fieldName)
            {
                case "android.content.Intent.ACTION_SEND": value = "android.intent.action.SEND"; break;
                case "android.content.Intent.EXTRA_STREAM": value = "android.intent.extra.STREAM"; break;
                case "android.content.Intent.EXTRA_TEXT": value = "android.intent.extra.TEXT"; break;
                case "com.unity3d.player.UnityPlayer.currentActivity": value = new AndroidJavaObject("android.app.Activity"); break;
                default: throw new System.Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
            }
            return (T)value;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            var result = new AndroidJavaObject(methodName == "parse" ? "android.net.Uri" : "android.content.Intent");
            switch (className + "." + methodName)
            {
                case "android.net.Uri.parse": result.data = (string)args[0]; break;
                case "android.content.Intent.createChooser":
                    result.action = "android.intent.action.CHOOSER";
                    result.extras["android.intent.extra.INTENT"] = args[0];
                    result.extras["android.intent.extra.TITLE"] = args[1];
                    break;
                default: throw new System.Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
            }
            return (T)(object)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
