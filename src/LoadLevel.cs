/*
 * Each private method loads one scene by name; only the title loader first sets Time.timeScale
 * back to 1, undoing a pause freeze.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	private void LoadPlay()
	{
		Application.LoadLevel ("02_Play");
	}
	
	private void LoadStage()
	{
		Application.LoadLevel ("03_Stage");
	}
	
	private void LoadTitle()
	{
        Time.timeScale = 1.0f;
		Application.LoadLevel ("01_Title");	
	}
	
	private void LoadEndpopup()
	{
		Application.LoadLevel ("04_Endpopup");
	}
	
	private void LoadAnimation()
	{
		Application.LoadLevel ("05_Animation");
	}
	
}
