// Stand-in for the Unity engine's Android java bridge (AndroidJavaObject, AndroidJavaClass). Only
// the java calls of a share intent are known: android.content.Intent, android.net.Uri and the
// player's current activity. Starting an activity is reported with the shared type and file.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string IntentClass = "android.content.Intent";
        const string UriClass = "android.net.Uri";
        const string PlayerClass = "com.unity3d.player.UnityPlayer";
        const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";

        const string ActionSend = "android.intent.action.SEND";
        const string ExtraStream = "android.intent.extra.STREAM";
        const string ExtraIntent = "android.intent.extra.INTENT";
        const string ExtraTitle = "android.intent.extra.TITLE";

        readonly string className;

        // An intent's type and extras (by key); a uri's text.
        string type;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        string text;

        /// <summary>
        /// The constructor arguments are ignored, unlike Unity, which passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case IntentClass + ".createChooser":
                    AndroidJavaObject chooser = new AndroidJavaObject(IntentClass);
                    chooser.extras[ExtraIntent] = args[0];
                    chooser.extras[ExtraTitle] = args[1];
                    return (T)(object)chooser;
                case UriClass + ".parse":
                    AndroidJavaObject uri = new AndroidJavaObject(UriClass);
                    uri.text = (string)args[0];
                    return (T)(object)uri;
            }
            throw Unknown(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case IntentClass + ".ACTION_SEND":
                    return (T)(object)ActionSend;
                case IntentClass + ".EXTRA_STREAM":
                    return (T)(object)ExtraStream;
                case PlayerClass + ".currentActivity":
                    return (T)(object)new AndroidJavaObject(ActivityClass);
            }
            throw Unknown(fieldName);
        }

        object Invoke(string methodName, object[] args)
        {
            switch (className + "." + methodName)
            {
                case IntentClass + ".setAction":
                    return this;
                case IntentClass + ".putExtra":
                    extras[(string)args[0]] = args[1];
                    return this;
                case IntentClass + ".setType":
                    type = (string)args[0];
                    return this;
                case ActivityClass + ".startActivity":
                    StartActivity((AndroidJavaObject)args[0]);
                    return null;
            }
            throw Unknown(methodName);
        }

        static void StartActivity(AndroidJavaObject intent)
        {
            AndroidJavaObject target = (AndroidJavaObject)intent.extras[ExtraIntent];
            string file = string.Empty;
            object stream;
            if (target.extras.TryGetValue(ExtraStream, out stream))
            {
                file = ((AndroidJavaObject)stream).text;
                if (file.StartsWith("file://")) file = file.Substring("file://".Length);
            }
            StandIn.Report("[Android] share chooser '" + intent.extras[ExtraTitle] + "' started: type "
                + target.type + ", file " + file);
        }

        Exception Unknown(string member)
        {
            return new NotSupportedException("The java bridge stand-in does not know " + className + "." + member + ".");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
