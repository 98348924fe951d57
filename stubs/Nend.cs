// Stand-in for the Nend plug-in (NendUnityPlugin): no ad service is reached; banners log what
// they show or remove, and an interstitial load succeeds at once.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public void Show() => Debug.Log("Nend " + gameObject.name + " shown");
		public void Hide() => Debug.Log("Nend " + gameObject.name + " hidden");
		public void Destroy() => Debug.Log("Nend " + gameObject.name + " removed");
	}

	public enum NendAdInterstitialStatusCode { SUCCESS }

	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
		public NendAdInterstitialStatusCode StatusCode;
	}

	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();

		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;

		public void Load(string apiKey, string spotId) =>
			AdLoaded?.Invoke(this, new NendAdInterstitialLoadEventArgs { StatusCode = NendAdInterstitialStatusCode.SUCCESS });

		public void Show() => Debug.Log("Nend interstitial shown");
	}
}

namespace NendUnityPlugin.Common
{
	public static class NendUtils
	{
		public static NendUnityPlugin.AD.NendAdBanner GetBannerComponent(string name) =>
			GameObject.Find(name).GetComponent<NendUnityPlugin.AD.NendAdBanner>();
	}
}
