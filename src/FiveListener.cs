using UnityEngine;

/// <summary>
/// Only logs each Five callback with its slot id. It changes no game state, so ad outcomes never
/// reach MainManager.
/// </summary>
public class FiveListener : FiveAdListener
{
    public void OnFiveAdLoad(FiveAdInterface f) {
        Debug.Log("OnFiveAdLoad: " + f.GetSlotId());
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
