/*
 * Static pass-throughs to PlayerPrefs, where an absent key reads as 0 for an int and as false for
 * a bool. Save asks PlayerPrefs to write out every value set so far.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs under the option keys. A bool is stored as 1 or 0.
/// </summary>
public class MxPlayerPrefs 
{
	//==============================================
	// 
	//==============================================
	public static int GetInt( string key )
	{
		return PlayerPrefs.GetInt( key ,0 ) ;
	}

	//==============================================
	// 
	//==============================================
	public static void SetInt( string key ,int value )
	{
		PlayerPrefs.SetInt( key ,value ) ;
	}

	//==============================================
	// 
	//==============================================
	public static bool GetBool( string key )
	{
		// Only a stored 1 reads as true; any other value, such as 2 or -1, reads as false.
		return PlayerPrefs.GetInt( key ,0 ) == 1 ;
	}

	//==============================================
	// 
	//==============================================
	public static void SetBool( string key ,bool value )
	{
		PlayerPrefs.SetInt( key ,value ? 1 : 0 ) ;
	}

	//==============================================
	// 
	//==============================================
	public static void Save()
	{
		PlayerPrefs.Save() ;
	}
}
