/*
 * Shows or hides the object that a transform belongs to.
 */
using UnityEngine;

public class MxUtils 
{
	//==============================================
	// 
	//==============================================
	public static void EnableObject( Transform trans ,bool enable )
	{
		trans.gameObject.SetActive( enable ) ;
	}
}
