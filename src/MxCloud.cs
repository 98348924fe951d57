/*
 * Scrolls a cloud sprite left each frame and respawns it to the right once it passes x -10. The
 * respawn picks a random height near the camera and a random size. Size sets speed, tint and sort
 * order together, so larger clouds pass faster, brighter and in front of smaller ones.
 */
using UnityEngine;

public class MxCloud : MonoBehaviour 
{
	Vector3 vecMove ;
	Color newColor ;
	float newX ;
	/// <summary>
	/// These starting values apply until the first respawn, and scale is not written to the
	/// transform before then.
	/// </summary>
	float speed = 2.0f;
	int scale = 5;

	//==============================================
	// 
	//==============================================
	void Start()
	{

	}

	//==============================================
	// 
	//==============================================
	void Update()
	{
		Move();
		CheckEnd();
	}

	//==============================================
	// 
	//==============================================
	void Move()
	{
		// Speed is in units per second, so Time.deltaTime keeps the drift independent of frame
		// rate.
		newX = transform.position.x - Time.deltaTime * speed ;
		vecMove = transform.position ;
		vecMove.x = newX ;
		transform.position = vecMove ;
	}

	//==============================================
	// 
	//==============================================
	void CheckEnd()
	{
		if( transform.position.x < -10f) {
			Respawn();
		}
	}

	//==============================================
	// 
	//==============================================
	void Respawn()
	{
		// Int arguments pick the int overload, so x is a whole number from 10 to 19. y uses the
		// float overload and lands from 3 below to 5 above the camera.
		float x = Random.Range( 10 ,20) ;
		float y = Random.Range( Camera.main.transform.position.y - 3.0f ,Camera.main.transform.position.y+5.0f ) ;
		
		// The upper bound is excluded, so scale is 1, 2 or 3 and exactly one branch below applies.
		scale = Random.Range(1 , 4);
		
		if( scale == 1) {
			speed = 1.5f ;
			SpriteRenderer spRenderer = GetComponent<SpriteRenderer>();
			if( spRenderer ) {
				spRenderer.sortingOrder = -8 ;
				spRenderer.color = new Color(0.9f, 0.9f, 0.9f, 1f);
			}
		} else if( scale == 2) {
			speed = 2.0f ;
			SpriteRenderer spRenderer = GetComponent<SpriteRenderer>();
			if( spRenderer ) {
				spRenderer.sortingOrder = -7 ;
				spRenderer.color = new Color(0.95f, 0.95f, 0.95f, 1f);
			}
		} else if( scale == 3) {
			speed = 3.0f ;
			SpriteRenderer spRenderer = GetComponent<SpriteRenderer>();
			if( spRenderer ) {
				spRenderer.color = new Color(1f, 1f, 1f, 1f);
				spRenderer.sortingOrder = -6 ;
			}
		}
		transform.localScale = new Vector3( scale ,scale ,scale ) ;				
		
		vecMove = transform.position ;
		vecMove.x = x ;
		vecMove.y = y ;
		transform.position = vecMove ;	
	}

}
