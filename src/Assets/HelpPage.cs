/*
 * One help page: a caption and a picture, shown by MainMenu.
 */
using UnityEngine;

[System.Serializable]
public class HelpPage
{
	public string title;
	
	public Texture picture;
}
