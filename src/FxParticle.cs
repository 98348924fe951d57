/*
 * On start, grows the effect over 3 s and the end popup over 0.4 s with overshoot to unit scale,
 * then spins the effect about z at 50 degrees per second.
 */
using UnityEngine;

public class FxParticle : MonoBehaviour {

	public GameObject endPopup;
	public GameObject fxEffect;
	private float fxSpeed = 50.0f;
	
	void Start ()
	{   

	iTween.ScaleTo(fxEffect.gameObject, iTween.Hash("x",1.0f,"y",1.0f,"z",1.0f,"time",3.0f));
		
	iTween.ScaleTo(endPopup, iTween.Hash("x",1.0f,"y",1.0f,"z",1.0f,"time",0.4f, "easetype", iTween.EaseType.easeOutBack));
	}
	
	void Update ()	
	{
    fxEffect.transform.Rotate(0f,0f,-1 * Time.deltaTime * fxSpeed);
	}
}
