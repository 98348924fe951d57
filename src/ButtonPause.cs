/*
 * Opens a pause popup by fading a sprite to opaque white over 0.2 s and freezing time once that
 * fade has run; closing restores time, hides the popup and fades the sprite to transparent.
 */
using UnityEngine;
using Holoville.HOTween;

public class ButtonPause : MonoBehaviour {

    public GameObject popUp;
	public GameObject fadeImage;
	private UISprite _sprite;

	
	void Awake()
	{
		_sprite = fadeImage.GetComponent<UISprite>();
	}
	
	public void PopupOpen()
	{
		popUp.SetActive(true);
        HOTween.To(_sprite,
				     0.2f,
					new TweenParms()
					.Prop("color",new Color(1.0f,1.0f,1.0f,1.0f))
					);
        Invoke("TimeStop", 0.2f);
	}
	
	private void TimeStop()
	{
		Time.timeScale = 0.0f;
	}

    public void PopupClose()
	{
        // A close before the fade ends cancels the pending freeze.
        CancelInvoke("TimeStop");
        // If TimeStop already ran, this resumes normal speed.
        Time.timeScale = 1.0f;
        popUp.SetActive(false);

        HOTween.To(_sprite,
				     0.2f,
					new TweenParms()
					.Prop("color",new Color(0.0f,0.0f,0.0f,0.0f))
					);
	}
}
