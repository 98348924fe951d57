/*
 * Runs the stacking round as a mode machine. READY scatters leftover pieces, PLAY loops spawn,
 * swing, drop and settle, and END records results before falling straight back to READY. In play,
 * MakeBox loads the next piece and starts SwingBox, which carries it side to side until DropBox
 * hands it to physics. Update then calls GameProcess, which polls IsStopBox and, once the piece
 * rests, frames the tallest piece, scores, freezes low pieces and spawns the next one. The fields
 * lastBox, curHighBox, arrBox and the dropping and screenshot flags link these steps, and scores
 * and unlocks persist through MxOptionMgr.
 */
using UnityEngine;
using System.Collections;

public class MxGameMgr : MonoBehaviour 
{
	public  static int 		OPEN_COUNT_STEELBOX 	= 10 ;	

	public  static int 		OPEN_PAPERBOX 	= 20 ;	
	public  static int 		OPEN_STEELBOX 	= 30 ;	


	/// <summary>
	/// Kinematic freezes pieces lying more than a set depth below the newest one. That depth starts
	/// at STOP_BOX_HEIGHT, grows by STOP_BOX_LEVEL for each point past half the best score, and is
	/// capped at STOP_BOX_HEIGHT_MAX.
	/// </summary>
	public  static float 	STOP_BOX_HEIGHT 		= 10.0f ;
	public  static float 	STOP_BOX_HEIGHT_MAX 	= 20.0f ;
	public  static float 	STOP_BOX_LEVEL 			= 0.2f ;

	public  static float 	CHECK_GAMEOVER_DISTANCE	= 10.0f ;
	/// <summary>
	/// Swing speed is in units per second; SwingBox raises it per piece and stops raising it once
	/// it is above SWING_SPEED_END.
	/// </summary>
	public  static float 	SWING_SPEED_START		= 5.0f ;
	public  static float 	SWING_SPEED_END			= 10.0f ;
	/// <summary>
	/// After this many seconds in total, IsStopBox treats a piece as settled even if it is still
	/// moving.
	/// </summary>
	public  static float 	STOP_TIMER				= 5.0f ;
	public  static float 	LAND_MASS				= 0.2f ;//땅의 무게
	public  static float 	ZOOM_MIN				= 7.0f ;//초기줌수치
	public  static float 	ZOOM_MAX				= 10.0f ;//최대줌 수치
	public  static float 	ZOOM_PER				= 0.2f ;//줌변화 수치



	private static MxGameMgr s_instance ;

	public GameObject 		srcBoxWood ;
	public GameObject 		srcBoxPaper ;
	public GameObject 		srcBoxStone ;
	public GameObject 		srcBoxSteel ;
	public GameObject 		srcBoxBalloon ;
	public GameObject 		srcWaterDrop ;

	public GameObject 		land ;

	public Transform 		line ;

	private GameObject 		srcBox ;
	private GameObject 		lastBox ;
	private GameObject 		curHighBox ;

	/// <summary>
	/// Holds every piece spawned this round in spawn order. Entries may be destroyed objects, which
	/// Unity's == treats as null.
	/// </summary>
	private ArrayList	  	arrBox 		= new ArrayList() ;
	private bool 			m_isDropping ;//드롭여부
	private float 			m_boxDropY ;//드롭시작 y축 위치
	private int 			m_count ;//점수
	private int 			m_bestScore ;//최고점수
	private int         	m_swingDir = 1 ;
	private Vector3 		m_vecLand = Vector3.zero ;
	private float 			m_timerCreate ;
	private float 			m_timerTotal ;
	private float       	m_swingSpeed ;
	private float 			m_swingSpeedUnit = 1.0f ;
	private GameMode 		m_gameMode ;
	private Vector3 		m_vecCreate ;//생성 위치
	private float 			m_oldY ;
	private BoxType 		m_boxType ;
	private Vector3 		m_vecCreateBox ;
	private Vector3 		m_vecCenter = new Vector3() ;
	private Vector3 		m_vecSwing ;//스윙 포지션 캐쉬
	private bool 			m_isScreenshot ;//현재 스크린샷 중인지 여부
	private Coroutine 		m_coCapture ;//the capture started last
	private bool 			m_isSkillLine ;//비계 여부
	private MainManager 	m_MainManager ;
	/// <summary>
	/// Alternates between 0 and 1 so MakeBox swaps between the two resource name series. It and the
	/// two counters below are not reset between rounds.
	/// </summary>
	int 					iType = 0 ;

	int iDirek = 1;
	int iCat = 1;

	//==============================================
	// 
	//==============================================
	public static MxGameMgr GetInstance()
	{
		return s_instance ;
	}

	//==============================================
	// 
	//==============================================
	void Awake()
	{
		s_instance = this ;
		// Camera animations step per frame, so at 60 frames per second a count of 10 lasts about a
		// sixth of a second.
		Application.targetFrameRate = 60;
	}

	//==============================================
	// 
	//==============================================
	void Start()
	{
		m_MainManager = MainManager.Instance ;
		MxCamera.instance.ZoomCamera( ZOOM_MIN ,true ,10.0f ) ;
		SetGameMode( GameMode.GM_READY ) ;
	}

	//==============================================
	// 
	//==============================================
	void OnApplicationQuit()
	{

	}

	//==============================================
	// 
	//==============================================
	void Update()
	{
		if( GameMode.GM_READY == m_gameMode ) {
		} else if( GameMode.GM_PLAY == m_gameMode ) {
			// GameProcess only acts while a dropped piece is settling; the swing itself is driven
			// by the SwingBox coroutine.
			GameProcess() ;
			CheckGameOver() ;
		} else if( GameMode.GM_END == m_gameMode ) {
		}
	}

	//==============================================
	// 
	//==============================================
	public int GetScore()
	{
		return m_count ;
	}

	//==============================================
	// 
	//==============================================
	public int GetBestScore()
	{
		// Reads the persisted value, not the m_bestScore copy taken when play starts.
		return MxOptionMgr.GetInstance().GetBestScore() ;
	}

	//==============================================
	// 
	//==============================================
	public GameMode GetGameMode()
	{
		return m_gameMode ;
	}

	//==============================================
	// 
	//==============================================
	public void MakeWaterDrop( Vector3 vec )
	{
	}

	//==============================================
	// 
	//==============================================
	private void FlyBox()
	{
		bool isSound = false ;
		//날리기
		if( m_gameMode == GameMode.GM_READY ) {
			// Reached only from SetGameMode(GM_READY), so the pieces still alive from the last
			// round are released and thrown.
			for( int i = 0 ; i < arrBox.Count ; i ++ ) {
				GameObject obj = (GameObject)arrBox[i] ;
				if( obj ) {
					obj.GetComponent<Rigidbody2D>().isKinematic = false ;
					// With the int overload, dir runs from -100 to 99, giving a random sideways
					// kick.
					int dir = Random.Range(-100 ,100 ) ;
					float mass = obj.GetComponent<Rigidbody2D>().mass * 500f ;//관성 값 때문에 한계단 위까지 튀어 오른다.

					obj.GetComponent<Rigidbody2D>().AddForce(  new Vector2( dir ,mass   )) ;
					isSound = true ;
				}
			}

			if( isSound ) {
				// The land is pushed up only if at least one piece was still alive.
				float mass = land.GetComponent<Rigidbody2D>().mass  * 100f ;
				land.GetComponent<Rigidbody2D>().AddForce(  new Vector2( 0.0f ,mass  )) ;
			}
		}
	}

	//==============================================
	// 
	//==============================================
	public void SetGameMode( GameMode gameMode )
	{
		// The mode is stored first because FlyBox, called from the READY branch, checks it.
		m_gameMode = gameMode ;
		if( gameMode == GameMode.GM_READY ) {
			MxUtils.EnableObject( line ,false ) ;
			// Before any round has ended the play count is 0, so the first-run ready screen shows.
			if( MxOptionMgr.GetInstance().GetPlayCount() < 1 ) {
				MxUIMgr.GetInstance().ShowReadyFirst() ;
			} else {
				MxUIMgr.GetInstance().ShowReady() ;
			}

			FlyBox() ;
		} else if( gameMode == GameMode.GM_PLAY ) {
			if( m_isSkillLine ) {
				MxUtils.EnableObject( line ,true ) ;
			} else {
				MxUtils.EnableObject( line ,false ) ;
			}
			// ClearStage must run before MakeBox. It empties arrBox and clears lastBox, so the
			// first piece spawns at m_vecCreateBox rather than above the old stack.
			ClearStage() ;
			MxUIMgr.GetInstance().ShowPlay() ;
			// Cached for Kinematic, so the freeze depth follows the best score as it stood when
			// this round began.
			m_bestScore = MxOptionMgr.GetInstance().GetBestScore() ;
			MakeBox() ;
		} else if( gameMode == GameMode.GM_END ) {
			// The play count rises first, so the ready screen after the first round is no longer
			// the first-run one.
			MxOptionMgr.GetInstance().AddPlayCount() ;
			// This nested call switches to READY and scatters the pieces before the bookkeeping
			// below. From here on m_gameMode is already GM_READY, so Update idles and MxBox cannot
			// end the round a second time.
			SetGameMode( GameMode.GM_READY ) ;
			int playCount = MxOptionMgr.GetInstance().GetPlayCount() ;
			if( playCount % 3 == 0 ) {
			}

			// A capture stopped midway no longer holds the swing.
			if( m_coCapture != null ) {
				StopCoroutine( m_coCapture ) ;
				m_isScreenshot = false ;
			}
			for( int i = 0 ; i < arrBox.Count ; i ++ ) {
				GameObject obj = (GameObject)arrBox[i] ;
				if( obj ) {
					obj.GetComponent<Rigidbody2D>().isKinematic = false ;
				}
			}

			MxUtils.EnableObject( line ,false ) ;
			// Unlocks use the final count: 20 points open paper, and 30 open steel as well.
			if( m_count >= OPEN_PAPERBOX ) {
				MxOptionMgr.GetInstance().SetPaperBox( true ) ;
			}

			if( m_count >= OPEN_STEELBOX ) {
				MxOptionMgr.GetInstance().SetSteelBox( true ) ;
			}

			MxUIMgr.GetInstance().SetHighScore( m_count ) ;
			int bestScore = MxOptionMgr.GetInstance().GetBestScore() ;

			// The stored best is only replaced when this round beat it.
			if( m_count > bestScore ) {
				bestScore = m_count ;
				MxOptionMgr.GetInstance().SetBestScore( bestScore ) ;
			}



			m_MainManager.GameOver() ;
			//boxID making
			if( lastBox ) {
				// The removed swinging piece leaves its x as the next round's first spawn point,
				// at y 0.
				m_vecCreateBox = lastBox.transform.position ;
				m_vecCreateBox.y = 0 ;
				Destroy( lastBox ) ;
				lastBox = null ;
			}

			//camera and zoom
			MoveCameraAndZoom( m_vecCenter ,m_count*3 ) ;
		}
	}

	//==============================================
	// 
	//==============================================
	public void ClearStage()
	{
		//Game Speed
		int _min = 20 ;
		// The swing growth unit spreads the 5-to-10 speed range over best score + 20 pieces, and
		// never over fewer than 20. A best of 30 gives 5 / 50 = 0.1 per piece.
		int _bestScore = MxOptionMgr.GetInstance().GetBestScore()  + 20;//게임 스피드 조절

		if( _bestScore < _min ) _bestScore = _min ;

		m_swingSpeedUnit = (SWING_SPEED_END - SWING_SPEED_START ) / _bestScore ;

		m_count = 0 ;
		MxUIMgr.GetInstance().SetScore( m_count ) ;

		lastBox = null ;
		m_swingSpeed = SWING_SPEED_START ;
		for( int i = 0 ; i < arrBox.Count ; i ++ ) {
			Destroy( (GameObject)arrBox[ i ] ) ;
		}
		arrBox.Clear() ;
		m_isDropping = false ;
		m_timerCreate = 0.0f ;
		m_timerTotal = 0.0f ;

		m_boxDropY = 0.0f ;

		// The first call caches the land's start position, and later calls put the land back
		// there. While the cached y is 0, the position is read again instead.
		if( m_vecLand.y == 0 ) {			
			m_vecLand = land.transform.position ;//optimization
		} else {
			land.transform.position = m_vecLand ;
		}
	}

	//==============================================
	// 
	//==============================================
	private void GameProcess()
	{
		if( m_isDropping ) {
			if( IsStopBox() == true ) {
				m_isDropping = false ;

				// Unity's == reports a destroyed object as null, so a high piece that is unset or
				// gone is replaced by the piece that just settled.
				if( curHighBox == null ) {
					curHighBox = lastBox ;
				} else {
					// Otherwise the highest piece takes over; a piece of equal height leaves the
					// current one in place.
					foreach( var obj in arrBox ) {
						if( ((GameObject)obj).transform.position.y > curHighBox.transform.position.y ) {
							curHighBox = ((GameObject)obj) ;
						}
					}
				}

				// The camera follows the tallest piece over 10 frames, then the score rises and
				// the next piece spawns above that piece.
				Vector3 vecCenter = curHighBox.transform.position ;
				MoveCameraAndZoom( vecCenter ,10.0f ) ;
				CountUp();
				MakeBox() ;				
			}
		}
	}

	//==============================================
	// 
	//==============================================
	private void CheckGameOver()
	{

	}

	//==============================================
	// 
	//==============================================
	private bool IsStopBox()
	{
		// With no piece yet, nothing can settle.
		if( lastBox == null ) {
			return false ;
		}
		m_timerCreate += Time.deltaTime ;
		m_timerTotal += Time.deltaTime ;

		// The piece is sampled every half second. It counts as stopped if it moved under 0.01
		// since the last sample, or once STOP_TIMER seconds have passed in total. For example, y
		// 3.20 and then 3.205 half a second later differ by 0.005, so it stops.
		if( m_timerCreate > 0.5f ) {
			m_timerCreate = 0.0f ;

			if( Mathf.Abs( lastBox.transform.position.y - m_oldY ) < 0.01f || m_timerTotal > STOP_TIMER ) {
				m_timerTotal = 0.0f ;
				// The stored sample is cleared, so the next piece's first check compares against y
				// 0.
				m_oldY = 0.0f ;
				return true ;
			}

			m_oldY = lastBox.transform.position.y ;
		}
		return false ;
	}

	//==============================================
	// 
	//==============================================
	public BoxType GetBoxType()
	{
		return m_boxType ;
	}

	//==============================================
	// 
	//==============================================
	public void SetBoxType( BoxType boxType ,Vector3 pos )
	{
		m_boxType = boxType ;

		if( boxType == BoxType.BT_STEEL ) {
			srcBox = srcBoxSteel ;
		} else if( boxType == BoxType.BT_PAPER ) {
			srcBox = srcBoxPaper ;
		} else if( boxType == BoxType.BT_STONE ) {
			srcBox = srcBoxStone ;
		} else if( boxType == BoxType.BT_BALLOON ) {
			srcBox = srcBoxBalloon ;
		} else {
			srcBox = srcBoxWood ;
		}

		m_vecCreateBox = pos ;
		// Land mass tracks the chosen prefab, so a piece of mass 5 makes the land's mass 1.
		land.GetComponent<Rigidbody2D>().mass = srcBox.GetComponent<Rigidbody2D>().mass * LAND_MASS ;
	}

	//==============================================
	// 
	//==============================================
	private void MakeBox()
	{
		if( lastBox != null ) {
			// From the second piece on, the spawn point sits 5 above the tallest piece, at that
			// piece's x. The first piece uses m_vecCreateBox as set by SetBoxType or by the last
			// round's end.
			m_boxDropY = curHighBox.transform.position.y + 5.0f ;			
			m_vecCreateBox = curHighBox.transform.position ;//collsion filter
			m_vecCreateBox.y = m_boxDropY ;
		}

		string str = "" ;
		// Names alternate between the two series, with direk cycling 1 to 3 and cat cycling 1 to
		// 10: direk1, cat1, direk2, cat2, direk3, cat3, direk1, cat4, and so on.
		if( iType == 0 ) {
			iType = 1 ;
			str = "direk"+ iDirek;
			iDirek++;
			if( iDirek > 3 ) {
				iDirek = 1 ;
			}
		} else {
			iType = 0 ;
			str = "cat" + iCat ;
			iCat++;
			if( iCat > 10) {
				iCat = 1 ;
			}
		}

		lastBox = Instantiate( Resources.Load( str , typeof(GameObject) ) , m_vecCreateBox , transform.rotation ) as GameObject ;		
		// The collider stays off while swinging so the held piece cannot touch the stack; DropBox
		// turns it back on.
		lastBox.GetComponent<Collider2D>().enabled = false ;

		if ( m_isSkillLine ) {
			line.transform.position = m_vecCreateBox ;
		}

		arrBox.Add( lastBox ) ;
		// The piece sleeps until DropBox wakes it, while SwingBox makes it kinematic and moves it
		// by its transform.
		lastBox.GetComponent<Rigidbody2D>().Sleep() ;
		StartCoroutine( SwingBox() ) ;
	}

	//==============================================
	// 
	//==============================================
	public void AddForceToLastBox()
	{
		Vector2 vec = new Vector2( 50 ,50 ) ;
		// A press on the left half of the screen pushes the piece right, and one on the right half
		// pushes it left, always with 50 upward.
		if( Input.mousePosition.x < Screen.width / 2 ) {
			vec.x = 50 ;
		} else {
			vec.x = -50 ;
		}
		lastBox.GetComponent<Rigidbody2D>().AddForce( vec ) ;
	}

	//==============================================
	// 
	//==============================================
	IEnumerator SwingBox()
	{
		if( m_swingSpeed <= SWING_SPEED_END ) {
			// Speed rises per piece by the unit plus 0.1 per point while at or under
			// SWING_SPEED_END, so it can overshoot by one step. For example, 9.9 + 0.3 gives 10.2,
			// which then stays fixed.
			m_swingSpeed += m_swingSpeedUnit + m_count * 0.1f ;
		}

		//swing 크기는 박스생성 되는 위치에 따라 변함.
		float swing = 3.0f + lastBox.transform.position.y * 0.1f ;
		// The swing limits grow with spawn height, so a piece held at y 20 turns just beyond ±5.
		float swingLeft = -swing ;
		float swingRight = swing ;
		m_vecSwing = lastBox.transform.position ;

		lastBox.GetComponent<Rigidbody2D>().isKinematic = true ;
		// The loop ends when DropBox sets m_isDropping or the piece is destroyed. While a capture
		// runs, the piece holds still.
		while( m_isDropping == false && lastBox != null ) {
			if( m_isScreenshot == false ) {
				// Direction flips only after an edge is passed, so the piece can stand one step
				// beyond it.
				if( m_vecSwing.x < swingLeft ) {
					m_swingDir = 1 ;
				} else if( m_vecSwing.x > swingRight ) {
					m_swingDir = -1 ;
				}
				m_vecSwing.x += Time.deltaTime * m_swingSpeed * m_swingDir;						

				if( m_isSkillLine ) {
					line.transform.position = m_vecSwing ;
				}

				lastBox.transform.position = m_vecSwing ;
			}

			yield return null ;
		}	
	}

	//==============================================
	// 
	//==============================================
	public void DropBox()
	{
		// Extra taps during one fall do nothing. lastBox must already exist, as it does in play
		// once MakeBox has run.
		if( m_isDropping == false ) {
			MxUIMgr.GetInstance().HideScreenShot() ;
			lastBox.GetComponent<Rigidbody2D>().isKinematic = false ;
			lastBox.GetComponent<Rigidbody2D>().WakeUp() ;
			lastBox.GetComponent<Collider2D>().enabled = true ;
			m_isDropping = true ;
		}
	}

	//==============================================
	// 
	//==============================================
	private void CountUp()
	{
		m_count++ ;
		MxUIMgr.GetInstance().SetScore( m_count ) ;

		Kinematic() ;
	}

	//==============================================
	// 
	//==============================================
	private void Kinematic()
	{
		// Sets the freeze depth. With 30 points and a best of 20, (30 - 10) * 0.2 = 4, so pieces
		// more than 14 below the newest are frozen in place. best/2 uses integer division.
		float stopBox = (m_count - m_bestScore/2) * STOP_BOX_LEVEL ;

		if( stopBox < 0.0f ) {
			stopBox = 0.0f ;
		}

		float stopHeight = STOP_BOX_HEIGHT + stopBox ;

		if( stopHeight > STOP_BOX_HEIGHT_MAX ) {
			stopHeight = STOP_BOX_HEIGHT_MAX ;
		}

		float _y = lastBox.transform.position.y - stopHeight ;

		for( int i = 0 ; i < arrBox.Count ; i ++ ) {
			GameObject obj = (GameObject)arrBox[i] ;
			if( obj.transform.position.y < _y ) {
				obj.transform.GetComponent<Rigidbody2D>().isKinematic = true ;
			}
		}
	}

	//==============================================
	// 
	//==============================================
	public bool IsScreenshot()
	{
		return m_isScreenshot ;
	}

	//==============================================
	// 
	//==============================================
	public void ZoomOutAndCapture()
	{
		if( m_gameMode == GameMode.GM_PLAY ) {
			// A capture needs play mode, no capture already running, and a piece still swinging.
			if( m_isScreenshot == true ) {
				return ;
			}

			if( lastBox == null ) {
				return ;
			}

			if( m_isDropping == true ) {
				return ;
			}

			// The shot frames the view from y -2.8 up to the swinging piece.
			m_coCapture = StartCoroutine( ZoomOutAndCaptureCo( -2.8f  ,lastBox.transform.position.y ) ) ;
		}
	}

	//==============================================
	// 
	//==============================================
	IEnumerator ZoomOutAndCaptureCo( float min ,float max )
	{
		m_isScreenshot = true ;
		MxUIMgr.GetInstance().HideScreenShot() ;
		MxUIMgr.GetInstance().HideBestLine() ;

		float zoomOld = Camera.main.orthographicSize;
		float zoom = zoomOld ;
		Vector3 vecOld = Camera.main.transform.position ;
		Vector3 vecMove = vecOld ;




		// A piece at y 20 gives a centre of 8.6 and a size of 11.4 + 1.5 = 12.9. At or under
		// ZOOM_MIN, the camera is left as it is.
		vecMove.y = (min + max  )/2.0f ;
		zoom = ((max - min  )/2.0f) + 1.5f;


		if( zoom > ZOOM_MIN ) {
			MxCamera.instance.MoveCamera( vecMove ,true ,10f) ;
			MxCamera.instance.ZoomCamera( zoom ,true ,10.0f ) ;
		}

		yield return new WaitForSeconds( 0.5f ) ;//zoom이 끝나길 기다림.

		if( MxScreenshot.GetInstance() != null ) {
			MxScreenshot.GetInstance().CaptureScreenshot() ;
		}
		// After the capture the camera eases back to where it stood, and the swing resumes when
		// the flag clears at the end.
		yield return new WaitForSeconds( 0.5f ) ;

		if( zoom > ZOOM_MIN ) {
			MxCamera.instance.MoveCamera( vecOld , true ,10f) ;
			MxCamera.instance.ZoomCamera( zoomOld ,true ,10.0f ) ;			
		}

		MxUIMgr.GetInstance().ShowScreenShot() ;

		MxUIMgr.GetInstance().ShowBestLine() ;
		m_isScreenshot = false ;
	}


	//==============================================
	//
	//==============================================
	public float GetZoomForHeight( float height ) 
	{
		// Height 5 gives a zoom of 8; from height 15 on, zoom stays at ZOOM_MAX, 10.
		float zoom = ZOOM_MIN + (height*ZOOM_PER) ;
		if( zoom > ZOOM_MAX ) zoom = ZOOM_MAX ;
		return zoom ;
	}

	//==============================================
	// 
	//==============================================
	public float GetAddYForHeight( float height )
	{
		// maxY is the height at which zoom reaches its cap: (10 - 7) / 0.2 = 15.
		float maxY = (ZOOM_MAX - ZOOM_MIN )/ ZOOM_PER ;


		float addY = 0.0f ;
		if( maxY > height && height > 0 ) {
			// The offset falls from +0.75 near 0 through 0 at 7.5 to -0.75 near 15. Height 5 gives
			// 0.25 and height 10 gives -0.25; outside 0 to 15 it is 0.
			addY = ( maxY-(height*2) ) /20.0f ;
		}
		return addY ;
	}

	//==============================================
	//
	//==============================================
	public void MoveCameraAndZoom( Vector3 vecMoveTo ,float frame )
	{
		// Target height is floored at 0 and x is kept, so only height and zoom change, both over
		// the same frame count.
		if( vecMoveTo.y < 0.0f ) {
			vecMoveTo.y = 0.0f ;
		}

		vecMoveTo.x = Camera.main.transform.position.x ;
		float zoom = GetZoomForHeight(vecMoveTo.y) ;

		//높이에 따라서 y 위치 변환
		float addY = GetAddYForHeight( vecMoveTo.y ) ;

		vecMoveTo.y += addY ;


		MxCamera.instance.MoveCamera(  vecMoveTo ,true ,frame) ;			
		MxCamera.instance.ZoomCamera(  zoom      ,true ,frame ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SkillLine()
	{
		// Toggles the guide line, which SwingBox and MakeBox then keep at the held piece.
		m_isSkillLine = !m_isSkillLine ;
		MxUtils.EnableObject( line ,m_isSkillLine ) ;
	}

	//==============================================
	// 
	//==============================================
	public void SkillSlow()
	{
		// This slows only the current swing; the next MakeBox raises the speed again from here.
		m_swingSpeed = SWING_SPEED_START ;
	}
}
