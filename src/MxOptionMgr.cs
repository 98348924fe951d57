/*
 * Keeps player settings and progress in a lazily created singleton over MxPlayerPrefs. Each getter
 * reads one key, and each setter writes one key and saves at once, so every change is stored as
 * soon as it is set. The game manager writes the play count, best score and unlock flags at round
 * end, and reads them when the ready and play screens start.
 */
using UnityEngine;

public class MxOptionMgr 
{
	private static MxOptionMgr s_instance ;

	//==============================================
	//
	//==============================================
	public static MxOptionMgr GetInstance()
	{
		// Created on first use. It is not a MonoBehaviour, so it lives in the static field rather
		// than in a scene.
		if( s_instance == null ) {
			s_instance = new MxOptionMgr() ;
		}

		return s_instance ;
	}

	//==============================================
	// 
	//==============================================
	public void ClearAll()
	{
		// Resets progress and unlocks; the OFF_BGM and OFF_VIBRATE settings are kept.
		SetGooglePlay( false ) ;
		SetPlayCount( 0 ) ;
		SetBestScore( 0 ) ;
		SetPaperBox( false ) ;
		SetStoneBox( false ) ;
		SetSteelBox( false ) ;
		SetBalloonBox( false ) ;

	}

	//==============================================
	// 
	//==============================================
	public bool IsGooglePlay()
	{
		return MxPlayerPrefs.GetBool( "GOOGLE_PLAY" ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SetGooglePlay( bool enable )
	{
		MxPlayerPrefs.SetBool( "GOOGLE_PLAY" ,enable ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	// 
	//==============================================
	public int GetPlayCount()
	{
		return MxPlayerPrefs.GetInt( "PLAY_COUNT" ) ;
	}

	//==============================================
	// 
	//==============================================
	void SetPlayCount( int count )
	{
		// Private, so outside code changes the count only through AddPlayCount or ClearAll.
		MxPlayerPrefs.SetInt( "PLAY_COUNT" ,count ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	//
	//==============================================
	public void AddPlayCount()
	{
		// Reads the count, adds one and writes it back, which saves on every call.
		int count = GetPlayCount() ;
		count ++ ;
		SetPlayCount( count ) ;
	}

	//==============================================
	// 
	//==============================================
	public int GetBestScore()
	{
		return MxPlayerPrefs.GetInt( "BEST" ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SetBestScore( int best )
	{
		MxPlayerPrefs.SetInt( "BEST" ,best ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	// 
	//==============================================
	public bool IsPaperBox()
	{
		return MxPlayerPrefs.GetBool( "BOX_PAPER" ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SetPaperBox( bool enable )
	{
		MxPlayerPrefs.SetBool( "BOX_PAPER" ,enable ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	// 
	//==============================================
	public bool IsStoneBox()
	{
		return MxPlayerPrefs.GetBool( "BOX_STONE" ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SetStoneBox( bool enable )
	{
		MxPlayerPrefs.SetBool( "BOX_STONE" ,enable ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	// 
	//==============================================
	public bool IsSteelBox()
	{
		return MxPlayerPrefs.GetBool( "BOX_STEEL" ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SetSteelBox( bool enable )
	{
		MxPlayerPrefs.SetBool( "BOX_STEEL" ,enable ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	// 
	//==============================================
	public bool IsBalloonBox()
	{
		return MxPlayerPrefs.GetBool( "BOX_BALLOON" ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SetBalloonBox( bool enable )
	{
		MxPlayerPrefs.SetBool( "BOX_BALLOON" ,enable ) ;
		MxPlayerPrefs.Save() ;
	}


	//==============================================
	// 
	//==============================================
	public void OffBGM( bool enable )
	{
		// Stores enable under OFF_BGM as given; GetOffBGM returns the same flag.
		MxPlayerPrefs.SetBool( "OFF_BGM" ,enable ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	// 
	//==============================================
	public bool GetOffBGM()
	{
		return MxPlayerPrefs.GetBool( "OFF_BGM" ) ;
	}


	//==============================================
	// 
	//==============================================
	public void OffVibrate( bool enable )
	{
		// Stores enable under OFF_VIBRATE as given; GetOffVibrate returns the same flag.
		MxPlayerPrefs.SetBool( "OFF_VIBRATE" ,enable ) ;
		MxPlayerPrefs.Save() ;
	}

	//==============================================
	// 
	//==============================================
	public bool GetOffVibrate()
	{
		return MxPlayerPrefs.GetBool( "OFF_VIBRATE" ) ;
	}
}
