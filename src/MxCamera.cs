/*
 * Animates Camera.main's orthographic size and vertical position with coroutines that move a fixed
 * step each frame. Zoom and move each keep one coroutine slot, so a new request cancels the one
 * still running. Callers reach it through the static instance, which is set in Awake and must
 * exist before any call.
 */
using UnityEngine;
using System.Collections;


public class MxCamera : MonoBehaviour 
{
	public static MxCamera	instance;

	private Coroutine		m_zoomCo ;
	private Coroutine		m_moveCo ;

	//==============================================
	// 
	//==============================================
	private void Awake()
	{
		instance = this;
	}

	//==============================================
	// 
	//==============================================
	void Start()
	{
	
	}

	//==============================================
	// 
	//==============================================
	public void ZoomCamera( float p_zoom ,bool p_animated ,float p_frame )
	{
		// A new zoom replaces the running one.
		if( m_zoomCo != null ) StopCoroutine( m_zoomCo ) ;
		if( p_animated == false ) {
			Camera.main.orthographicSize = p_zoom ;
		} else {
			m_zoomCo = StartCoroutine( ZoomCameraCo( p_zoom ,p_frame )) ;
		}
	}

	//==============================================
	// 
	//==============================================
	IEnumerator ZoomCameraCo( float p_zoom ,float p_frame )
	{

		// This is a fixed step per frame. For example, going from 7 to 10 over 10 frames adds 0.3
		// each frame. The loop stops within one step and then snaps to the target.
		float zoomPer = (p_zoom - Camera.main.orthographicSize ) / p_frame ;
		while( Mathf.Abs( Camera.main.orthographicSize - p_zoom )  > Mathf.Abs( zoomPer ) ) {
			Camera.main.orthographicSize += zoomPer ;
			yield return null ;
		}
		Camera.main.orthographicSize = p_zoom ;
	}

	//==============================================
	// 
	//==============================================
	public void MoveCamera( Vector3 p_moveTo ,bool p_animated ,float p_frame )
	{
		// A new move replaces the running one.
		if( m_moveCo != null ) StopCoroutine( m_moveCo ) ;
		if( p_animated == false ) {
			Camera.main.transform.position = p_moveTo ;
		} else {
			m_moveCo = StartCoroutine( MoveCameraCo( p_moveTo ,p_frame )) ;
		}
	}

	//==============================================
	// 
	//==============================================
	IEnumerator MoveCameraCo( Vector3 p_moveTo ,float p_frame )
	{
		// Only y is animated. z is kept from the camera so depth never changes, and x jumps
		// straight to the target in the final assignment.
		p_moveTo.z = Camera.main.transform.position.z ;
		Vector3 vecCam = Camera.main.transform.position ;

		// Each frame moves a fixed step: y 0 to 5 over 10 frames moves 0.5 a frame. The loop exits
		// once within one step and the last assignment snaps the rest.
		float perY = (p_moveTo.y - vecCam.y ) / p_frame ;

		while( Mathf.Abs( vecCam.y - p_moveTo.y )  > Mathf.Abs( perY ) ) {
			vecCam.y += perY ;
			Camera.main.transform.position = vecCam ;
			yield return null ;
		}

		Camera.main.transform.position = p_moveTo ;
	}
}
