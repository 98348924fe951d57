/*
 * Runs an achievement popup from raw taps: each frame it fetches the popup and panel fade
 * components, and on a mouse press it raycasts at the pointer and branches on the hit collider's
 * name. The heart and coins buttons dim their item and progress bar and count the alarm badge
 * down. The back button fades the popup out and deactivates it a second later, and the menu button
 * cancels that close and fades it back in. The badge swaps its sprite at one remaining item and is
 * destroyed at zero.
 */
using UnityEngine;
using Holoville.HOTween;

public class Achivement : MonoBehaviour
{
	
	public GameObject heartNormal;
	public GameObject heartDim;
	public GameObject coinsNormal;
	public GameObject conisDim;
	public GameObject progress_02;
	public GameObject progress_02_dim;
	public GameObject progress_03;
	public GameObject progress_03_dim; 
	public GameObject Popup;
	public GameObject onoffPaner;
	public GameObject alramImageOut;
	public GameObject scrollBox;
	/// <summary>
	/// Fade controllers, fetched again at the top of every Update so they are set before any tween
	/// below uses them.
	/// </summary>
	private AnimatedAlpha popUpAlpha;
	private AnimatedAlpha panelAlpha;
	/// <summary>
	/// Counts the two items down to zero, each at its first tap.
	/// </summary>
	private int alarmCount = 2; //アイコンを消す
	
	private void Update()
	{
		popUpAlpha = Popup.GetComponent<AnimatedAlpha> ();
		panelAlpha = onoffPaner.GetComponent<AnimatedAlpha> ();
		//ボタンを押したとき
				if(Input.GetMouseButtonDown(0))
				{
						// A ray with zero direction only tests the pointer's point itself, so hit
						// holds the collider under it, or none.
						Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						RaycastHit2D hit = Physics2D.Raycast(touchPosition,Vector2.zero);

						if(hit.collider != null)
						{
							// The else-if chain tries the substrings in order, and the first one
							// contained in the hit name picks the branch.
							if(hit.collider.gameObject.name.Contains("heart_btn"))
							{
						
								// A repeat tap on the same item does not count.
								if(heartNormal.activeSelf)
									alarmCount--;
								// The activeSelf check has to come before this deactivation; in
								// the other order the count would never drop.
								heartNormal.SetActive(false);
								heartDim.SetActive(true);
					            progress_02.SetActive(false);
								progress_02_dim.SetActive(true);
							}
							else if (hit.collider.gameObject.name.Contains("coins_btn"))
							{
				
					            Debug.Log("coins");
								if(coinsNormal.activeSelf)
									alarmCount--;
								conisDim.SetActive(true);
								coinsNormal.SetActive(false);
								progress_03.SetActive(false);
								progress_03_dim.SetActive(true);
							}
							else if (hit.collider.gameObject.name.Contains("Btn_back"))
							{
								scrollBox.SetActive(false);
                                HOTween.To(panelAlpha, 
									1.0f,
										new TweenParms().Prop("alpha", 1.0f)
										.Ease(EaseType.EaseInOutCubic));
								
								HOTween.To(popUpAlpha, 
									0.5f,
										new TweenParms().Prop("alpha", 0.0f)
										.Ease(EaseType.EaseInOutCubic));
								
								// One second outlasts the 0.5 s popup fade, so the popup is
								// switched off only after it has become transparent.
								Invoke ("PopupClose", 1.0f);
                            }
							else if (hit.collider.gameObject.name.Contains("menu04_achivement"))
							{
								// A reopen cancels the pending close of the last back tap.
								CancelInvoke("PopupClose");
								scrollBox.SetActive(true);
								Popup.SetActive(true);
								
								HOTween.To(popUpAlpha, 
									0.8f,
										new TweenParms().Prop("alpha", 1.0f)
										.Ease(EaseType.EaseInOutCubic));
			
								HOTween.To(panelAlpha, 
									0.6f,
										new TweenParms().Prop("alpha", 0.0f)
										.Ease(EaseType.EaseInOutCubic));			
							}
						}

					// At zero each later tap destroys the alarm object again, which is then gone already.
					if (alarmCount == 1)
					{
						alramImageOut.GetComponent<UISprite>().spriteName = "achivement_alram_01@sprite";
					}else if(alarmCount == 0)
						{
							DestroyObject (alramImageOut);
					}
				}
				
	}
		
		
	private void PopupClose()
	{
		Popup.SetActive(false);	
		}
}
