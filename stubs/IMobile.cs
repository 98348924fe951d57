// Stand-in for the i-mobile plug-in (IMobileSdkAdsUnityPlugin): no ad service is reached; each
// ad shown logs and gets a new ad view id.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Banner320, MediumRectangle }
	public enum AdAlignPosition { CENTER }
	public enum AdValignPosition { BOTTOM }

	static int s_lastId;

	public static void registerFullScreen(string partnerId, string mediaId, string spotId) { }
	public static void registerInline(string partnerId, string mediaId, string spotId) { }
	public static void start(string spotId) { }

	public static int show(string spotId)
	{
		Debug.Log("i-mobile interstitial " + ++s_lastId + " shown");
		return s_lastId;
	}

	public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust)
	{
		Debug.Log("i-mobile " + adType + " " + ++s_lastId + " shown");
		return s_lastId;
	}

	public static void setVisibility(int adViewId, bool visible) => Debug.Log("i-mobile " + adViewId + (visible ? " shown" : " hidden"));
}
