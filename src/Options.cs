using UnityEngine;

public class Options : MonoBehaviour 
{
	public string gameLevel;
	
	public void ShowOptions(bool show)
	{
		// Hidden options are a disabled script: no OnGUI.
		enabled = show;
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(Screen.width * 0.5f - 128, Screen.height * 0.5f - 25, 256, 50), "Play"))
		{
			ShowOptions(false);
			Application.LoadLevel(gameLevel);
		}
	}
}
