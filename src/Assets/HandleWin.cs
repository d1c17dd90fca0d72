/*
 * Plays the credits. Every two seconds it copies the next screen's two TextMesh children into the
 * top and bottom labels. When state reaches 10 it shows THANK YOU for five seconds, with state set
 * to -10, and then loads the menu. A click returns to the menu at any time.
 */
using UnityEngine;

[System.Serializable]
public class HandleWin : MonoBehaviour
{
	private float buffer;
	private int	state;
	public GameObject[] screens;
	public GUIStyle topStyle;
	public GUIStyle bottomStyle;
	private string topText = "THE END";
	private string bottomText = "";
	
	public virtual void Start()
	{
		state = 0;
		buffer = 1;
		// Sizes scale against a 600-pixel-high screen.
		topStyle.fontSize = (int)(65f * (Screen.height / 600f));
		bottomStyle.fontSize = (int)(85f * (Screen.height / 600f));
	}
	
	public virtual void OnGUI()
	{
		GUI.Label(new Rect(0, 0, Screen.width, (Screen.height / 2)), topText, topStyle);
		GUI.Label(new Rect(0, (Screen.height / 2), Screen.width, (Screen.height / 2)), bottomText, bottomStyle);
	}
	
	public virtual void Update()
	{
		if (Input.GetMouseButton(0)){
			((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
			Application.LoadLevel("menu");
			}
		// -10 marks the final thank-you countdown.
		if (state == -10)
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else{
			((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
			Application.LoadLevel("menu");
			}
		else
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else
				if (state == 10){
				topText = "THANK";
				bottomText = "YOU";
				state = -10;
				buffer = 5;
				}
				else
					if (state < screens.Length){
					// Child 0 holds the top text and child 1 the bottom text, so each screen needs
					// both.
					topText = ((TextMesh)(screens[state].transform.GetChild(0).GetComponent(typeof(TextMesh)))).text;
					bottomText = ((TextMesh)(screens[state].transform.GetChild(1).GetComponent(typeof(TextMesh)))).text;

					state++;
					buffer = 2;
					}
	}
}
