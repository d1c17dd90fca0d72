/*
 * Ends a round in steps. First it waits for Movement.time to reach zero and spawns the mafioso at
 * the customer door, then it waits for it to reach its target. After a two-second pause it loads
 * the win or lose scene by comparing money with target_money. GetState and SetState let other
 * scripts read or force the step.
 */
using UnityEngine;

[System.Serializable]
public class HandleEvent : MonoBehaviour
{
	private int	state;

	private float buffer;
	public GameObject mafioso;
	private bool win;
	private bool truwin;
	public bool eventOn;

	public virtual void Start()
	{
		state = 0;
		buffer = 0;
		win = false;
		truwin = false;
	}
	
	// the round is over: the hitman walks in to collect, then the round is won or lost
	public virtual void Update()
	{
		var movement = (Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement));
		if (state == 0 && movement.time <= 0){
			state = 1;
			Instantiate(mafioso, GameObject.Find("Asiakkaat").transform.position, mafioso.transform.rotation);
			}
		if (state == 1){
			// Instantiate names the copy "mafioso(Clone)", which is the name looked up here.
			var mafiosoObject = GameObject.Find("mafioso(Clone)");
			// Exact equality works because MoveTowards lands exactly on the target.
			if (mafiosoObject.transform.position == ((Mafioso)mafiosoObject.GetComponent(typeof(Mafioso))).target){
				state = 2;
				buffer = 2;
				}
			}
		if (state == 2)
			if (!(buffer <= 0))
			buffer -= Time.deltaTime;
			else{
			state = 3;
			// A tie counts as a win.
			win = movement.money >= movement.target_money;
			((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
			if (win) Application.LoadLevel("win");
			else Application.LoadLevel("lose");
			}
	}

	public virtual int GetState()
	{
		return state;
	}

	public virtual void SetState(int newstate)
	{
		state = newstate;
	}
}
