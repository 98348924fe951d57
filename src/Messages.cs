/*
 * Runs a message popup from raw taps in the same way as the achievement popup: each frame it
 * fetches the fade components, and on a mouse press it raycasts at the pointer and branches on the
 * hit name. Tapping either message dims it and its list row and counts two alarm badges down. The
 * badges swap their sprites at one unread message, and both are destroyed at zero. The back button
 * fades the popup out and deactivates it a second later, and the menu button cancels that close
 * and fades it in.
 */
using UnityEngine;
using Holoville.HOTween;

public class Messages : MonoBehaviour
{
	public GameObject heartDim;
	public GameObject conisDim;
	public GameObject heartNormal;
	public GameObject coinsNormal;
	public GameObject list01Dim;
	public GameObject list01Normal;
	public GameObject list02Dim;
	public GameObject list02Normal;
	public GameObject Popup;
	public GameObject onoffPaner;
	public GameObject alramImageIn;
	public GameObject alramImageOut;
	public GameObject scrollBox;

	/// <summary>
	/// Fetched again at the top of every Update so the tweens below always get a current component.
	/// </summary>
	private AnimatedAlpha popUpAlpha;
	private AnimatedAlpha panelAlpha;
	
	/// <summary>
	/// Counts the two messages down to zero, each at its first tap.
	/// </summary>
	private int alarmCount = 2;
	private void Update()
	{
		popUpAlpha = Popup.GetComponent<AnimatedAlpha> ();
		panelAlpha = onoffPaner.GetComponent<AnimatedAlpha> ();
		if(Input.GetMouseButtonDown(0))
		{
		Vector3 touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// With zero direction the ray only tests the pointer's point, so hit holds the collider
		// there, or none.
		RaycastHit2D hit = Physics2D.Raycast(touchPosition,Vector2.zero);
		
		if(hit.collider != null)
		{
			// The else-if chain tries the substrings in order, and the first one contained in the
			// hit name wins.
			if(hit.collider.gameObject.name.Contains("heart_normal"))
			{
						
					// A repeat tap on the same message does not count.
					if(heartNormal.activeSelf)
						alarmCount--;
					// The deactivation follows the activeSelf check; in the other order the count
					// would never drop.
					heartNormal.SetActive(false);
					heartDim.SetActive(true);
					list01Normal.SetActive(false);
					list01Dim.SetActive(true);
			}else
					if (hit.collider.gameObject.name.Contains("conis_normal"))
					{
							if(coinsNormal.activeSelf)
								alarmCount--;
							conisDim.SetActive(true);
							coinsNormal.SetActive(false);
							list02Dim.SetActive(true);
							list02Normal.SetActive(false);

					}else
						if (hit.collider.gameObject.name.Contains("button_back"))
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
								// switched off once it is transparent.
								Invoke ("PopupClose", 1.0f);
						}else
							if (hit.collider.gameObject.name.Contains("menu03_message"))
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

					// At zero each later tap destroys both alarm objects again, which are then gone already.
					if (alarmCount == 1)
					{
						alramImageIn.GetComponent<UISprite>().spriteName = "count_01@sprite";
						alramImageOut.GetComponent<UISprite>().spriteName = "message_alram_01@sprite";
					}else if(alarmCount == 0)
						{
								DestroyObject (alramImageIn);
						DestroyObject (alramImageOut);
						}
				}
				
	}
		
		
	private void PopupClose()
	{
		Popup.SetActive(false);	
		}

}
