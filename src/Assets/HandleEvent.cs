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
	
	public virtual int GetState()
	{
		return state;
	}

	public virtual void SetState(int newstate)
	{
		state = newstate;
	}
}
