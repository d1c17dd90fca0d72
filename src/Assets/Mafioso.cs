/*
 * Walks the hitman toward a fixed spot at 3 units per second; HandleEvent waits until its position
 * equals target.
 */
using UnityEngine;

[System.Serializable]
public class Mafioso : MonoBehaviour
{
	public Vector3 target;
	
	public virtual void Start()
	{
		target = new Vector3(5, -2, -2.4f);
	}
	
	public virtual void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, target, 3 * Time.deltaTime);
	}
}
