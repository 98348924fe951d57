// Stand-in for the AppLovin plug-in: no ad service is reached; showing logs.
using UnityEngine;

public static class AppLovin
{
	static bool s_preloaded;

	public static void SetSdkKey(string key) { }
	public static void InitializeSdk() { }
	public static void PreloadInterstitial() => s_preloaded = true;
	public static bool HasPreloadedInterstitial() => s_preloaded;

	public static void ShowInterstitial()
	{
		Debug.Log("AppLovin interstitial shown");
		s_preloaded = false;
	}
}
