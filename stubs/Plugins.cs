// Stand-ins for the Google Analytics plug-in (reports each screen and event hit), the screenshot
// plug-in (at the frame's end makes a blank screen-sized texture, reports the album and file and
// raises OnScreenshotTaken) and SeaMonsterEngine's easing curves (computed for real).
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;

    private void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title)
    {
        Engine.Report("analytics screen: " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Engine.Report("analytics event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}

public class ScreenshotManager : MonoBehaviour
{
    public static event Action<Texture2D> OnScreenshotTaken;

    /// <summary>Stand-in only: forgets the listeners, for a new start.</summary>
    internal static void ClearListeners() { OnScreenshotTaken = null; }

    public static void SaveScreenshot(string fileName, string albumName = "MyScreenshots", string fileType = "jpg")
    {
        Engine.AtEndOfFrame(() =>
        {
            var screenshot = new Texture2D(Screen.width, Screen.height) { name = fileName };
            Engine.Report("screenshot saved: " + albumName + "/" + fileName + "." + fileType);
            if (OnScreenshotTaken != null)
            {
                OnScreenshotTaken(screenshot);
            }
        });
    }
}

namespace SeaMonsterEngine.Animation
{
    public enum EasingType
    {
        Linear,
        QuadraticIn,
        QuadraticOut,
        QuadraticInOut,
        CubicIn,
        CubicOut,
        CubicInOut,
        SineIn,
        SineOut,
        SineInOut
    }

    public static class Easing
    {
        /// <summary>The eased fraction of the way from 0 to 1 at time t (0 to 1).</summary>
        public static float Ease(float t, EasingType type)
        {
            t = Mathf.Clamp01(t);
            switch (type)
            {
                case EasingType.QuadraticIn: return t * t;
                case EasingType.QuadraticOut: return t * (2f - t);
                case EasingType.QuadraticInOut: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case EasingType.CubicIn: return t * t * t;
                case EasingType.CubicOut: return 1f + (t - 1f) * (t - 1f) * (t - 1f);
                case EasingType.CubicInOut: return t < 0.5f ? 4f * t * t * t : 1f + (t - 1f) * (2f * t - 2f) * (2f * t - 2f);
                case EasingType.SineIn: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case EasingType.SineOut: return (float)Math.Sin(t * Math.PI / 2);
                case EasingType.SineInOut: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                default: return t;
            }
        }

        public static float Ease(float from, float to, float t, EasingType type)
        {
            return from + (to - from) * Ease(t, type);
        }

        public static Vector3 Ease(Vector3 from, Vector3 to, float t, EasingType type)
        {
            return from + (to - from) * Ease(t, type);
        }
    }
}
