using UnityEngine;

public class MxUtils 
{
	//==============================================
	// 
	//==============================================
	public static void EndableObject( Transform trans ,bool enable )
	{
		trans.gameObject.SetActive( enable ) ;
	}
}
