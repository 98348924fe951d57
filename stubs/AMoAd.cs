// Stand-in for the AMoAd plug-in (AMoAdUnityPlugin): no ad service is reached; showing logs.
using UnityEngine;

public static class AMoAdUnityPlugin
{
	public enum BannerSize { SP320x50 }
	public enum HorizontalAlign { Center }
	public enum VerticalAlign { Bottom }
	public enum AdjustMode { PhysicalPixelsAllDevices }
	public enum RotateTransition { None }
	public enum ClickTransition { None }
	public enum AndroidRotateTransition { None }
	public enum AndroidClickTransition { None }

	static bool s_loaded;

	public static void Register(string sid, BannerSize size, HorizontalAlign hAlign, VerticalAlign vAlign, AdjustMode adjustMode,
		RotateTransition rotate, ClickTransition click, string imageName, int x, int y,
		AndroidRotateTransition androidRotate, AndroidClickTransition androidClick, int timeout) { }

	public static void Show(string sid) => Debug.Log("AMoAd banner shown");
	public static void Hide(string sid) => Debug.Log("AMoAd banner hidden");
	public static void RegisterInterstitialAd(string sid, int timeout) { }
	/// <summary>
	/// Here a load counts as finished at once, while the real plug-in waits for the ad service's
	/// answer.
	/// </summary>
	public static void LoadInterstitialAd(string sid) => s_loaded = true;
	public static bool IsLoadedInterstitialAd(string sid) => s_loaded;

	public static void ShowInterstitialAd(string sid)
	{
		Debug.Log("AMoAd interstitial shown");
		s_loaded = false;
	}
}
