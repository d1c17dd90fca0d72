/*
 * Spawns customers at this object's position and sends each one to a free table. NewCustomer is
 * called on start and by each departing Customer; it sets a short random delay. Update counts that
 * delay down while the game is not paused, then spawns a batch sized by fame, now and then a rush
 * of five, and waits for the next call. A table counts as taken when any tagged customer's
 * movetarget matches it in x and z.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CustomerHandler : MonoBehaviour
{
	public GameObject original;
	/// <summary>
	/// Five fixed seats, all at height -2.
	/// </summary>
	private Vector3[] tables = new Vector3[5];

	public float customer_buffer;
	private bool adding = false;

	private int rushCounter = 0;
	
	public virtual void Start()
	{
		tables[0] = new Vector3(3, -2, -4.2f);
		tables[1] = new Vector3(4, -2, -2.5f);
		tables[2] = new Vector3(5, -2, -2.5f);
		tables[3] = new Vector3(6, -2, -2.5f);
		tables[4] = new Vector3(7, -2, -4.2f);
		NewCustomer();
	}
	
	public virtual void Update()
	{
		var cameraObject = GameObject.Find("Main Camera");

		// Once Movement.time falls below 1, batches stop.
		if (!(((Movement)cameraObject.GetComponent(typeof(Movement))).time >= 1))
			adding = false;

		if (adding && !((Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement))).paused)
		if (!(customer_buffer <= 0)){
			customer_buffer -= Time.deltaTime;
			}
		else{
			// The batch cap scales fame against 100 across the five tables, then is floored.
			float maxCount = ((((Movement)cameraObject.GetComponent(typeof(Movement))).fame / 100) * tables.Length);
			maxCount = Mathf.Floor(maxCount);
			// The float Range can give a fraction; the loop keeps going while count is above 0, so
			// 2.3 makes three attempts.
			var count = UnityEngine.Random.Range(1f, maxCount);
			// A 1-in-20 rush. Setting rushCounter to 3, with one step off per batch including this
			// one, blocks rushes for the next two batches.
			if (UnityEngine.Random.Range(0,20) == 0 && rushCounter == 0){
				rushCounter = 3;
				count = 5;
				((Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement))).rushHourBuffer = 4; 
				}
			if(rushCounter > 0) rushCounter--;
			// Free tables are found again on each attempt, so a customer just spawned blocks its
			// table; when every table is taken, the attempt spawns nobody.
			for(;count > 0;count -= 1){
				var freeTables = new List<Vector3>();
				for(var i = 0;i < tables.Length;i++){
					var free = true;
					var cs = GameObject.FindGameObjectsWithTag("Asiakas");

					foreach(var c in cs){
						if (c.GetComponent(typeof(Customer)) && ((Customer)c.GetComponent(typeof(Customer))).movetarget != null)
						{
							var target = ((Customer)c.GetComponent(typeof(Customer))).movetarget;
							var table = tables[i];
							if (((target.x == table.x) && (target.z == table.z)))
							{
								free = false;
								break;
							}
							free = true;
						}
					}
					if (free){
						freeTables.Add(tables[i]);
					}
				}
				if (freeTables.Count > 0){
					var chosenTable = freeTables[UnityEngine.Random.Range(0,freeTables.Count)];
					var customerObject = (GameObject)Instantiate(original, transform.position, transform.rotation);
					((Customer)customerObject.GetComponent(typeof(Customer))).movetarget = chosenTable;
					// 1 in 20 is drunk; non-paying is rolled only for sober customers, so a
					// customer gets at most one of the two.
					if (UnityEngine.Random.Range(0,20) == 0) ((Customer)customerObject.GetComponent(typeof(Customer))).drunk = true;
					if (UnityEngine.Random.Range(0,20) == 0 && !((Customer)customerObject.GetComponent(typeof(Customer))).drunk) ((Customer)customerObject.GetComponent(typeof(Customer))).doesntPay = true;
				}
			}
			adding = false;
		}
	}

	virtual public void NewCustomer()
	{
		adding = true;
		float num = ((Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement))).fame;
		num = 100 - num;
		num *= 2;
		num *= 1.5f;
		num *= Time.deltaTime;
		// The delay cap is (100 - fame) * 3 * deltaTime, at most 5; fame 50 at deltaTime 0.02
		// gives 3, so the buffer is drawn from 0 to 3.
		if (!(num <= 5)) num = 5;
		customer_buffer = UnityEngine.Random.Range(0f, num);
	}
}
