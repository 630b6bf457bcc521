// Stand-in for Unity's Android bridge: a phone with the packages the host says are installed.
// UnityPlayer.currentActivity, getPackageManager, getLaunchIntentForPackage (null for a package
// that isn't installed, as Android answers) and startActivity (reports the launch; a null intent
// throws, as on Android).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Stand-in only: the packages installed on the phone.</summary>
        public static readonly HashSet<string> InstalledPackages = new HashSet<string>();

        private readonly string _kind;
        private readonly string _package;

        protected AndroidJavaObject(string kind, string package = null)
        {
            _kind = kind;
            _package = package;
        }

        /// <summary>
        /// Only UnityPlayer.currentActivity is answered in this stub and every other static field
        /// throws, whereas Unity reads any static Java field.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            if (_kind == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)new AndroidJavaObject("activity");
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
        }

        public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            if (_kind == "activity" && methodName == "getPackageManager")
            {
                return (T)new AndroidJavaObject("packageManager");
            }
            if (_kind == "packageManager" && methodName == "getLaunchIntentForPackage")
            {
                string package = (string)args[0];
                return InstalledPackages.Contains(package) ? (T)new AndroidJavaObject("intent", package) : null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
        }

        public void Call(string methodName, params object[] args)
        {
            if (_kind == "activity" && methodName == "startActivity")
            {
                var intent = args == null ? null : args[0] as AndroidJavaObject;
                if (intent == null)
                {
                    throw new AndroidJavaException("java.lang.NullPointerException: intent is null");
                }
                Engine.Report("launch app: " + intent._package);
                return;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
        }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where it releases the reference to the
        /// Java object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
