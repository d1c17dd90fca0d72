/*
 * Keeps one instance across scene loads to hold the chosen difficulty that Movement reads. Between
 * Loading() and the next level load, it covers the screen with the fade texture, shows
 * "LOADING..." and mutes all audio.
 */
using UnityEngine;


// persistent between scenes
[System.Serializable]
public class SceneShifter : MonoBehaviour {
	[System.NonSerialized]
	public static bool created = false;
	public int difficulty;

	public Texture fade;
	private bool fullFade;
	private bool loading;
	public GUIStyle loadStyle;
	
	public virtual void Awake() {
        // The static flag keeps only the first instance; copies that come back when a scene
        // reloads destroy themselves.
        if (!created) {
			DontDestroyOnLoad(this.gameObject);		//in unityscript, usually 'gameObject'
			created = true;
		}
		else Destroy(this.gameObject);
		loadStyle.fontSize = (int)(loadStyle.fontSize * (Screen.height / 600f));
    }

    public virtual void Loading()
    {
		fullFade = true;
		loading = true;
		AudioListener.volume = 0;
	}

    /// <summary>
    /// Runs after the new scene loads and undoes Loading: the fade and label are removed and the
    /// volume is restored.
    /// </summary>
    public virtual void OnLevelWasLoaded(int i)
    {
		fullFade = false;
		loading = false;
		AudioListener.volume = 1;
	}

    public virtual void Update()
    {
	}
	
	
	
	public virtual void OnGUI()
	{
		if(fullFade)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fade);
		if(loading) {
			GUI.Label(new Rect(0,0, Screen.width, Screen.height), "LOADING...", loadStyle);
		}
	}
}
