/*
 * Shows GAME OVER. After three seconds it adds two buttons: retry, which loads the game scene, or
 * quit, which returns to the menu.
 */
using UnityEngine;

[System.Serializable]
public class HandleLose : MonoBehaviour
{
	private float buffer;
	public GUIStyle titleStyle;
	public GUIStyle buttonStyle;
	
	public virtual void Start()
	{
		buffer = 3;
	}
	
	public virtual void OnGUI()
	{
		// Fonts scale against a 600-pixel-high screen; at 1200 pixels the title is 170.
		titleStyle.fontSize = (int)(85f * (Screen.height / 600f));
		buttonStyle.fontSize = (int)(35f * (Screen.height / 600f));
		GUI.Label(new Rect(0, 0, Screen.width, (Screen.height / 2)), "GAME OVER", titleStyle);
		// The buttons appear only once Update has counted buffer down to zero.
		if (!(buffer > 0))
		{
			// Each button is about a fifth of the screen wide, centred on one third and two thirds
			// of the width, near the bottom.
			if (GUI.Button(new Rect(Screen.width/3-Screen.width*0.104166664f, Screen.height-Screen.height*0.16666667f, Screen.width*0.20833333f, Screen.height*0.083333336f), "TRY AGAIN", buttonStyle)){
				((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
				Application.LoadLevel("game");
			}
			
			if (GUI.Button(new Rect(Screen.width/3*2-Screen.width*0.104166664f, Screen.height-Screen.height*0.16666667f, Screen.width*0.20833333f, Screen.height*0.083333336f), "QUIT", buttonStyle)) {
				((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
				Application.LoadLevel("menu");
			}
		}
	}
	
	public virtual void Update()
	{
		if (!(buffer <= 0)) buffer -= Time.deltaTime;
	}
}
