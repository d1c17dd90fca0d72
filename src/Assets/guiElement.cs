/*
 * A serializable holder for a letter, a highlight flag, two textures and a linked GameObject; it
 * has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class guiElement
{
	public string letter;
	public bool highlight;
	
	public Texture texture;
	public Texture fuzzyTexture;
	public GameObject val;
}
