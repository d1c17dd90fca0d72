/*
 * Draws the intro overlay: either a full-screen fade or bars over the top and bottom sixth of the
 * screen. It also shows the text of the GUIText on the "line" object as a subtitle in the lower
 * bar, with the font scaled to screen height.
 */
using UnityEngine;

[System.Serializable]
public class ResponsiveIntroFonts : MonoBehaviour {
	public Texture fade;
	public GUIStyle subtitleStyle;
	public bool drawText;
	public bool fullFade;
	public bool drawBars;
	
	/// <summary>
	/// Defaults show both the text and the bars; fullFade starts false, so the two bars are drawn.
	/// </summary>
	public ResponsiveIntroFonts() {
		drawText = true;
		drawBars = true;
	}
	
	public virtual void Start()
	{
		subtitleStyle.fontSize = (int)(25f * (Screen.height / 600f));
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		if(drawBars) {
		if(fullFade) GUI.DrawTexture(new Rect(0, 0,Screen.width, Screen.height), fade);
		else {
			GUI.DrawTexture(new Rect(0, 0,Screen.width, Screen.height/6), fade);
			GUI.DrawTexture(new Rect(0, Screen.height-Screen.height/6,Screen.width, Screen.height/6), fade);
		}
		}
		
		// Requires an object named "line" with a GUIText whenever drawText is set.
		if(drawText) GUI.Label(new Rect(0, Screen.height-Screen.height/6,Screen.width, Screen.height/6), ((GUIText)GameObject.Find("line").GetComponent(typeof(GUIText))).text, subtitleStyle);
	}
}
