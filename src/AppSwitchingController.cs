/*
 * When OnAppSwitch is called, it uses JNI to get the current Unity activity's package manager,
 * asks it for a launch intent for the configured bundle id, and starts that activity. If the
 * lookup throws, or finds no app (Android answers a package that isn't installed with a null
 * intent), it opens the fallback page URL instead.
 */
using System;
using UnityEngine;

public class AppSwitchingController : MonoBehaviour
{
	[SerializeField]
	private string _androidBundleId;

	[SerializeField]
	private string _androidPageFallback;

	[SerializeField]
	private string _iosUrlScheme;

	[SerializeField]
	private string _iosPageFallback;

	public void OnAppSwitch()
	{
		bool lookupFailed = false;
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager"))
				{
					AndroidJavaObject launchIntent = null;
					// Any Java or JNI error from the lookup sets lookupFailed, which, like a null intent,
					// sends control to the fallback page instead of startActivity.
					try
					{
						launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", _androidBundleId);
					}
					catch (Exception)
					{
						lookupFailed = true;
					}
					if (lookupFailed || launchIntent == null)
					{
						Application.OpenURL(_androidPageFallback);
					}
					else
					{
						currentActivity.Call("startActivity", launchIntent);
					}
					// The intent wrapper is not in a using block, so it is released here.
					if (launchIntent != null)
					{
						launchIntent.Dispose();
					}
				}
			}
		}
	}
}
