/*
 * Loading-screen coroutine that shows a sprite chosen by the system language, then loads the Game
 * scene asynchronously and logs progress once per frame until the load completes.
 */
using System.Collections;
using UnityEngine;

public class LoadingScript : MonoBehaviour
{
	private IEnumerator Start()
	{
		Debug.Log("Loading Start");
		string lang = Application.systemLanguage.ToString();
		UISprite loading = GameObject.Find("loading").GetComponent<UISprite>();
		// Uses the full language name, for example "loading_Turkish".
		loading.spriteName = "loading_" + lang;
		AsyncOperation async = Application.LoadLevelAsync("Game");
		while (!async.isDone)
		{
			// Yielding a plain value waits one frame, so progress is logged once per frame until
			// isDone.
			yield return async.isDone;
			Debug.Log("Loading progress: " + async.progress);
		}
		Debug.Log("Loading done");
	}
}
