/*
 * A component that records itself in Awake as the instance GetInstance returns, and writes screen
 * captures to PNG files named by the current time.
 */
using UnityEngine;

public class MxScreenshot : MonoBehaviour 
{
	private static MxScreenshot s_instance ;

	//==============================================
	// 
	//==============================================
	public static MxScreenshot GetInstance()
	{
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
	public void CaptureScreenshot()
	{
		// The stamp runs down to milliseconds, so two captures get the same name only within one
		// millisecond.
		string fileName = "screenshot_" + System.DateTime.Now.ToString( "yyyyMMddHHmmssfff" ) + ".png" ;
		Application.CaptureScreenshot( fileName ) ;
		Debug.Log( "Screenshot saved: " + fileName ) ;
	}
}
