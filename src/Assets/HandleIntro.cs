/*
 * Plays the intro as timed shots. Each step sets the caption, moves "Main Camera 0" to one of the
 * preset cameras and waits three or four seconds, and the last step loads the game scene. Holding
 * the mouse button skips straight to the game.
 */
using UnityEngine;

[System.Serializable]
public class HandleIntro : MonoBehaviour
{
	public GameObject[] cameras;
	
	
	private float buffer;
	private int	state;
	
	/// <summary>
	/// Copies position, rotation and field of view from a preset camera object; cameras needs at
	/// least five entries, each with a Camera.
	/// </summary>
	public virtual void ActivateCamera(int cam)
	{
		var shot = cameras[cam];
		GameObject.Find("Main Camera 0").transform.position = shot.transform.position;
		GameObject.Find("Main Camera 0").transform.rotation = shot.transform.rotation;
		((Camera)(GameObject.Find("Main Camera 0").GetComponent(typeof(Camera)))).fieldOfView = ((Camera)(shot.GetComponent(typeof(Camera)))).fieldOfView;
	}
	
	public virtual void Start()
	{
		ActivateCamera(0);
		buffer = 0;
		state = 0;
	}
	
	public virtual void Update()
	{
		// The rest of Update still runs this frame after the load request.
		if (Input.GetMouseButton(0)){
			((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
			Application.LoadLevel("game");
		}
		// Runs once, on the first frame: first caption, 3-second wait and the audio.
		if (state == 0){
			state = 1;
			((GUIText)(GameObject.Find("line").GetComponent(typeof(GUIText)))).text = "In a fierce and desperate competition with your rival...";
			buffer = 3;
			GetComponent<AudioSource>().Play();
		}
		if (state == 1)
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else{
			state = 2;
			ActivateCamera(1);
			((GUIText)(GameObject.Find("line").GetComponent(typeof(GUIText)))).text = "You hired a hitman to deal with him.";
			buffer = 4;
			// The mafioso in this scene is found by its exact name so its sound can play.
			var mafiosoObject = GameObject.Find("mafioso");
			((AudioSource)(mafiosoObject.GetComponent(typeof(AudioSource)))).Play();
			}
		if (state == 2)
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else{
			state = 4;
			ActivateCamera(2);
			((GUIText)(GameObject.Find("line").GetComponent(typeof(GUIText)))).text = "However, you have no money to pay for the hit.";
			buffer = 4;
			}
		if (state == 3)
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else{
			state = 4;
			ActivateCamera(3);
			((GUIText)(GameObject.Find("line").GetComponent(typeof(GUIText)))).text = "But you have your pizzeria.";
			buffer = 4;
			}
		if (state == 4)
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else{
			state = 5;
			ActivateCamera(4);
			// Removes the customer figure before the final shot.
			Destroy(GameObject.Find("asiakas1"));
			((GUIText)(GameObject.Find("line").GetComponent(typeof(GUIText)))).text = "Earn the money before it's too late.";
			buffer = 4;
			}
		if (state == 5)
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else{
			((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
			Application.LoadLevel("game");
			}
	}
}
