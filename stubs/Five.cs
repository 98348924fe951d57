// Stand-in for the Five ad plug-in: no ad service is reached. After FiveAd.Initialize a load ends
// in a later update, after LoadAd has returned, as the service's answer would; then the ad is
// playable and the listener is called. Before it, a load fails at once. Showing and placing log.
using System.Collections.Generic;
using UnityEngine;

public enum FiveAdFormat { video, notice_manga }
public enum FiveAdState { NOT_LOADED, ERROR, PLAYABLE }
public enum FiveAdErrorCode { NOT_INITIALIZED }

public interface FiveAdInterface
{
	string GetSlotId();
}

public interface FiveAdListener
{
	void OnFiveAdLoad(FiveAdInterface f);
	void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode);
	void OnFiveAdClick(FiveAdInterface f);
	void OnFiveAdClose(FiveAdInterface f);
	void OnFiveAdStart(FiveAdInterface f);
	void OnFiveAdPause(FiveAdInterface f);
	void OnFiveAdResume(FiveAdInterface f);
	void OnFiveAdViewThrough(FiveAdInterface f);
	void OnFiveAdReplay(FiveAdInterface f);
}

public class FiveAdConfig
{
	public HashSet<FiveAdFormat> formats;
	public bool isTest;

	public FiveAdConfig(string appId) { }
}

public static class FiveAd
{
	internal static FiveAdLoader s_loader;

	public static void Initialize(FiveAdConfig config, GameObject listenerObject) => s_loader = listenerObject.AddComponent<FiveAdLoader>();
	public static void EnableLoading(bool enable) { }
	public static void EnableSound(bool enable) { }
}

public class FiveAdInterstitial : FiveAdInterface
{
	readonly string m_slotId;
	protected FiveAdListener m_listener;
	FiveAdState m_state = FiveAdState.NOT_LOADED;

	public FiveAdInterstitial(string slotId) => m_slotId = slotId;

	public string GetSlotId() => m_slotId;
	public FiveAdState GetState() => m_state;
	public void SetListener(FiveAdListener listener) => m_listener = listener;

	public void LoadAd()
	{
		m_state = FiveAd.s_loader ? FiveAdState.NOT_LOADED : FiveAdState.ERROR;
		if (FiveAd.s_loader)
			FiveAd.s_loader.m_loading.Add(this);
		else
			m_listener?.OnFiveAdError(this, FiveAdErrorCode.NOT_INITIALIZED);
	}

	internal void Loaded()
	{
		m_state = FiveAdState.PLAYABLE;
		m_listener?.OnFiveAdLoad(this);
	}

	public bool Show()
	{
		if (m_state == FiveAdState.PLAYABLE)
			m_listener?.OnFiveAdStart(this);
		return m_state == FiveAdState.PLAYABLE;
	}
}

public class FiveAdW320H180 : FiveAdInterstitial
{
	public FiveAdW320H180(string slotId, int width) : base(slotId) { }

	public int GetWidth() => 320;
	public int GetHeight() => 180;
	public void Add(int x, int y) => Debug.Log("Five " + GetSlotId() + " placed at " + x + ", " + y);

	public void Remove()
	{
		Debug.Log("Five " + GetSlotId() + " removed");
		m_listener?.OnFiveAdClose(this);
	}
}

// Ends the loads asked for since its last update.
public class FiveAdLoader : MonoBehaviour
{
	internal readonly List<FiveAdInterstitial> m_loading = new List<FiveAdInterstitial>();

	void Update()
	{
		var loading = m_loading.ToArray();
		m_loading.Clear();
		foreach (var ad in loading)
			ad.Loaded();
	}
}
