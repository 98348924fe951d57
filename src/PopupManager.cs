/*
 * Opening activates the box, fades its sprite to opaque white over 0.2 s and springs the popup to
 * full scale with an elastic ease. Closing starts the reverse fade, snaps the popup to scale 0 in
 * 0.01 s and deactivates the box at once.
 */
using UnityEngine;
using Holoville.HOTween;

public class PopupManager : MonoBehaviour
{
	public GameObject popUp;
	public GameObject containBox;
	private UISprite _sprite;
	
	void Awake()
	{
		_sprite = containBox.GetComponent<UISprite>();
	}

	public void PopupOpen()
	{
        containBox.SetActive(true);
        HOTween.To(_sprite,
				     0.2f,
					new TweenParms()
					.Prop("color",new Color(1.0f,1.0f,1.0f,1.0f))
					);

        iTween.ScaleTo(popUp, iTween.Hash("x",1f,"y",1f,"z",1f,"time",0.2f,"easetype", iTween.EaseType.easeInElastic));
	}
	
	public void PopupClose()
	{
        HOTween.To(_sprite,
				     0.2f,
					new TweenParms()
					.Prop("color",new Color(0.0f,0.0f,0.0f,0.0f))
					);

        iTween.ScaleTo(popUp, iTween.Hash("x",0f,"y",0f,"z",0f,"time",0.01f,"easetype", iTween.EaseType.linear));
        containBox.SetActive(false);
	}

}
