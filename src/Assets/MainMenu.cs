/*
 * Draws the main menu with immediate-mode GUI, driven by state. State 0 shows the main buttons, 1
 * the difficulty choice and 2 the help pages; 3 loads the intro and 4 loads the credits scene. The
 * chosen difficulty is stored on the sceneShifter object's SceneShifter, where Customer reads it
 * later. Only helpPagesMobile is shown.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	public GUIStyle titleStyle;
	public GUIStyle textStyle;
	public GUIStyle buttonStyle;
	public GUIStyle pageStyle;
	
	public Texture logo;
	public Texture leftIcon;
	public Texture rightIcon;

	public int state = 0;
	public int page = 0;
	public HelpPage[] helpPagesMobile;
	public HelpPage[] helpPagesWeb;

	
	public virtual void Start()
	{
		titleStyle.fontSize = (int)(50f * (Screen.height / 600f));
		buttonStyle.fontSize = (int)(30f * (Screen.height / 600f));
		textStyle.fontSize = (int)(35f * (Screen.height / 600f));
		((AudioSource)(GetComponent(typeof(AudioSource)))).Play();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		// States 3 and 4 are set by buttons, and the scene loads on the next OnGUI pass.
		if (state == 3){
			((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
			Application.LoadLevel("intro");
			}
		if (state == 4){
			((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
			Application.LoadLevel("win");
			}
		// The logo fills the top half, except on the help pages and while loading.
		if (state != 2 && state != 3 && state != 4) GUI.DrawTexture(new Rect(0, 0, Screen.width, (Screen.height / 2)), logo);
		Rect menuRect;
		if(state == 0){
			// Buttons are centred, 31.25% of the width, stacked 12.5% of the height apart,
			// starting at height / 2.2.
			menuRect = new Rect(Screen.width/2-Screen.width*0.15625f, Screen.height/2.2f, Screen.width*0.15625f*2, Screen.height*0.11666667f);


			if (GUI.Button(menuRect, "PLAY", buttonStyle)) state = 1;
			menuRect.y = menuRect.y + Screen.height*0.125f;
			if (GUI.Button(menuRect, "HOW TO", buttonStyle)){
				page = 0;
				state = 2;
			}
			menuRect.y = menuRect.y + Screen.height*0.125f;

			if (GUI.Button(menuRect, "CREDITS", buttonStyle)) state = 4;

			menuRect.y = menuRect.y + Screen.height*0.125f;

			if (GUI.Button(menuRect, "QUIT", buttonStyle))
				Application.Quit();
		}
		Rect buttonRect;
		if(state == 2){
			// Caption reads like "2/5: title"; the bounds check stops a bad page index.
			if (page < helpPagesMobile.Length && page >= 0) GUI.Label(new Rect(0, 0, Screen.width, (Screen.height / 5)), (page + 1) + "/" + helpPagesMobile.Length + ": " + helpPagesMobile[page].title, textStyle);
			if (page < helpPagesMobile.Length && page >= 0) GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpPagesMobile[page].picture);
			buttonRect = new Rect((Screen.width / 5), (Screen.height / 1.3f), Screen.width*0.072916664f, Screen.height*0.11666667f);
			if (page > 0){
				// The arrow is an empty button in pageStyle with the icon drawn over it; left
				// shows only after page 0, right only before the last page.
				if (GUI.Button(buttonRect, string.Empty, pageStyle)) page--;
				GUI.DrawTexture(buttonRect, leftIcon);
			}
			if (page < (helpPagesMobile.Length - 1)){
				// The right arrow sits at four fifths of the width.
				buttonRect.x = (Screen.width / 5) * 4;
				if (GUI.Button(buttonRect, string.Empty, pageStyle)) page++;
				GUI.DrawTexture(buttonRect, rightIcon);
			}
			if (GUI.Button(new Rect(Screen.width/2-Screen.width*0.15625f, Screen.height/1.3f, Screen.width*0.15625f*2, Screen.height*0.11666667f), "BACK", buttonStyle)){
			state = 0;
			}
		}
		if(state == 1){
			buttonRect = new Rect(Screen.width/2-Screen.width*0.15625f, Screen.height/2.2f, Screen.width*0.15625f*2, Screen.height*0.11666667f); 

			// Difficulty is 0, 1 or 2; Customer shortens patience on 2 and skips the timeout fame
			// penalty on 0.
			if (GUI.Button(buttonRect, "EASY", buttonStyle)){
				state = 3;
				((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).difficulty = 0;
			}
			buttonRect.y = buttonRect.y + Screen.height*0.125f;
			if (GUI.Button(buttonRect, "MEDIUM", buttonStyle)){
				state = 3;
				((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).difficulty = 1;
			}
			buttonRect.y = buttonRect.y + Screen.height*0.125f;
			if (GUI.Button(buttonRect, "HARD", buttonStyle)){
				state = 3;
				((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).difficulty = 2;
			}
			buttonRect.y = buttonRect.y + Screen.height*0.125f;
			if (GUI.Button(buttonRect, "BACK", buttonStyle)) state = 0;
		}
	}
}
