/*
 * Watches one falling piece and plays sounds through the shared MainManager sound source. Once the
 * piece sinks below y -3.5 it plays one of two cat sounds, and below y -7 it destroys itself and
 * ends a round that is in play. On its first contact it plays a drop sound, and a balloon piece
 * also gets one upward push.
 */
using UnityEngine;

public class MxBox : MonoBehaviour 
{
	public BoxType boxType ;

	private bool wasVibrate ;
	private bool wasPlaySound ;
	private bool isFallWater ;
	private bool isBounce ;

	MainManager m_MainManager ;

	//==============================================
	// 
	//==============================================
	void Start()
	{
		m_MainManager = MainManager.Instance ;
	}
	
	//==============================================
	// 
	//==============================================
	void Update() 
	{
		if( transform.position.y < -7.0f ) {
			// Destroy takes effect at the end of the frame, so the mode check below still runs. In
			// play, any piece reaching y -7 ends the round, and the -3.5 check after it also
			// passes in the same frame.
			Destroy( gameObject ) ;

			if( MxGameMgr.GetInstance().GetGameMode() == GameMode.GM_PLAY ) {
				//drop
				MxGameMgr.GetInstance().SetGameMode( GameMode.GM_END ) ;						
			}
		}

		if( transform.position.y < -3.5f ) {
			if( isFallWater == false ) {
				isFallWater = true ;

				if( m_MainManager.m_SoundSource ) {
					if( m_MainManager.bCatSound == false ) {
						// Random.Range with int arguments excludes the top, so iRand is 0 or 1 and
						// each clip has even odds.
						int iRand = Random.Range( 0 ,2 ) ;
						if( iRand == 0 ) {
							m_MainManager.m_SoundSource.PlayOneShot( m_MainManager.m_CatSound2  );
						} else if( iRand == 1 ) {
							m_MainManager.m_SoundSource.PlayOneShot( m_MainManager.m_CatSound4  );
						}
						
						// bCatSound lives on the shared MainManager, so while it stays set no
						// other piece plays a cat sound either.
						m_MainManager.bCatSound = true ;
					}
				}
			}
		}
	}

	//==============================================
	// 
	//==============================================
	void OnCollisionEnter2D( Collision2D p_collision ) 
	{
		// Only the first contact of this piece plays the drop sound; later hits are silent.
		if( wasPlaySound == false ) {
			wasPlaySound = true ;
			if( m_MainManager.m_SoundSource ) {
				m_MainManager.m_SoundSource.PlayOneShot( m_MainManager.m_DropSound );
			}
		}

		if( isBounce == false ) {
			if( boxType == BoxType.BT_BALLOON ) {
				isBounce  = true ;
				// The isBounce flag keeps the 55-unit upward force to a single push per balloon
				// piece.
				GetComponent<Rigidbody2D>().AddForce(  new Vector2( 0.0f ,55.0f  )) ;
			}
		}
	}

}
