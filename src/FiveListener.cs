using UnityEngine;

/// <summary>
/// Logs each Five callback with its slot id. A load ends after LoadAd has returned, so the
/// caller's action that shows the ad runs on load; no other callback changes game state.
/// </summary>
public class FiveListener : FiveAdListener
{
    private System.Action onLoad;

    public FiveListener(System.Action onLoad) {
        this.onLoad = onLoad;
    }

    public void OnFiveAdLoad(FiveAdInterface f) {
        Debug.Log("OnFiveAdLoad: " + f.GetSlotId());
        onLoad();
    }

    public void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode) {
        Debug.Log("OnFiveAdError: " + f.GetSlotId() + ", errorCode = " + errorCode);
    }

    public void OnFiveAdClick(FiveAdInterface f) {
        Debug.Log("OnFiveAdClick: " + f.GetSlotId());
    }

    public void OnFiveAdClose(FiveAdInterface f)   {
        Debug.Log("OnFiveAdClose: " + f.GetSlotId());
    }

    public void OnFiveAdStart(FiveAdInterface f) {
        Debug.Log("OnFiveAdStart: " + f.GetSlotId());
    }

    public void OnFiveAdPause(FiveAdInterface f) {
        Debug.Log("OnFiveAdPause: " + f.GetSlotId());
    }

    public void OnFiveAdResume(FiveAdInterface f) {
        Debug.Log("OnFiveAdResume: " + f.GetSlotId());
    }

    public void OnFiveAdViewThrough(FiveAdInterface f) {
        Debug.Log("OnFiveAdViewThrough: " + f.GetSlotId());
    }

    public void OnFiveAdReplay(FiveAdInterface f) {
        Debug.Log("OnFiveAdReplay: " + f.GetSlotId());
    }
}
