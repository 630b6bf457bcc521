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
		bool flag = false;
		bool flag2 = false;
		string androidPageFallback = _androidPageFallback;
		string androidBundleId = _androidBundleId;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (AndroidJavaObject androidJavaObject2 = androidJavaObject.Call<AndroidJavaObject>("getPackageManager"))
				{
					AndroidJavaObject androidJavaObject3 = null;
					// Any Java or JNI error from the lookup sets flag2, which, like a null intent,
					// sends control to the fallback page instead of startActivity.
					try
					{
						androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>("getLaunchIntentForPackage", new object[1] { _androidBundleId });
					}
					catch (Exception)
					{
						flag2 = true;
					}
					if (flag2 || androidJavaObject3 == null)
					{
						Application.OpenURL(androidPageFallback);
					}
					else
					{
						androidJavaObject.Call("startActivity", androidJavaObject3);
					}
					// The intent wrapper is not in a using block, so it is released here.
					if (androidJavaObject3 != null)
					{
						androidJavaObject3.Dispose();
					}
				}
			}
		}
	}
}
