/*
 * Switches between the ready and play screens by turning on and off objects held by
 * MainManager.Instance, which must be set before any call. The object records itself in Awake as
 * the instance GetInstance returns. The score calls pass straight to MainManager. Entering play
 * also restarts time and, when allowed, the music.
 */
using UnityEngine;

/// <summary>
/// Shows the ready and play screens with the objects GameScript handed to MainManager.
/// </summary>
public class MxUIMgr : MonoBehaviour 
{
	private static MxUIMgr s_instance ;

	public GameObject 		screenShot ;//preview of the last capture
	/// <summary>
	/// Turned on by ShowBestLine, which ShowPlay calls, and turned off by HideBestLine.
	/// </summary>
	public GameObject 		bestLine ;

	//==============================================
	// 
	//==============================================
	public static MxUIMgr GetInstance()
	{
		// Null until this object's Awake has run.
		return s_instance ;
	}

	//==============================================
	// 
	//==============================================
	void Awake()
	{
		s_instance = this ;
	}

	//==============================================
	// 
	//==============================================
	public void ShowReady()
	{
		MainManager mainManager = MainManager.Instance ;
		mainManager.m_Title.SetActive( true ) ;
		mainManager.btnStart.SetActive( true ) ;
		mainManager.m_ScoreObject.SetActive( false ) ;
		mainManager.btnPause.SetActive( false ) ;
		mainManager.m_Infopopup.SetActive( false ) ;
	}

	//==============================================
	// 
	//==============================================
	public void ShowReadyFirst()
	{
		// ShowReady hides the info popup, so it must run first; the popup is then turned back on.
		ShowReady() ;
		MainManager.Instance.m_Infopopup.SetActive( true ) ;
	}

	//==============================================
	// 
	//==============================================
	public void ShowPlay()
	{
		MainManager mainManager = MainManager.Instance ;
		// The end popup's ads give way to the banner again.
		if( mainManager.m_Endpopup.activeSelf ) {
			mainManager.HideRectAd() ;
			mainManager.ShowBanner() ;
		}

		mainManager.m_Endpopup.SetActive( false ) ;
		mainManager.m_Black.SetActive( false ) ;
		mainManager.m_HighscoreObject.SetActive( false ) ;
		mainManager.m_BestscoreObject.SetActive( false ) ;
		mainManager.m_EndEffectObject.SetActive( false ) ;
		mainManager.m_Title.SetActive( false ) ;
		mainManager.btnStart.SetActive( false ) ;
		mainManager.m_Infopopup.SetActive( false ) ;
		HideScreenShot() ;

		mainManager.m_ScoreObject.SetActive( true ) ;
		mainManager.btnPause.SetActive( true ) ;
		mainManager.m_Core.SetActive( true ) ;
		mainManager.m_Land.SetActive( true ) ;
		ShowBestLine() ;

		mainManager.bStarted = true ;
		// GameScript stops time on the ready screen.
		Time.timeScale = 1.0f ;
		// The music starts only if music is on, a source exists and the track is not already
		// playing, so calling ShowPlay again does not restart it.
		if( mainManager.bMusic && mainManager.m_MusicSource && !mainManager.m_MusicSource.isPlaying ) {
			mainManager.m_MusicSource.Play() ;
		}
	}

	//==============================================
	// 
	//==============================================
	public void SetScore( int score )
	{
		MainManager.Instance.SetScore( score ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SetHighScore( int score )
	{
		// Keeps the larger value: with a high score of 10, a score of 7 leaves it at 10. Nothing
		// is stored to preferences here.
		if( score > MainManager.Instance.iHighScore ) {
			MainManager.Instance.iHighScore = score ;
		}
	}

	//==============================================
	// 
	//==============================================
	public void HideScreenShot()
	{
		screenShot.SetActive( false ) ;
	}

	//==============================================
	// 
	//==============================================
	public void ShowScreenShot()
	{
		screenShot.SetActive( true ) ;
	}

	//==============================================
	// 
	//==============================================
	public void HideBestLine()
	{
		bestLine.SetActive( false ) ;
	}

	//==============================================
	// 
	//==============================================
	public void ShowBestLine()
	{
		bestLine.SetActive( true ) ;
	}
}
