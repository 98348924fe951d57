// Stand-in for the Chartboost plug-in (ChartboostSDK): no ad service is reached; showing logs.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static bool s_cached;

		public static void cacheInterstitial(CBLocation location) => s_cached = true;
		public static bool hasInterstitial(CBLocation location) => s_cached;

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost interstitial shown");
			s_cached = false;
		}
	}
}
