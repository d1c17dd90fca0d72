/*
 * A customer with a random pizza order. Start picks up to six toppings at random, which set its
 * pay and its patience, and gives it a random colour. While the game is not paused, each frame it
 * walks toward movetarget and steps away from other customers that are still walking. Once seated,
 * it counts its waiting time. If it waits past maxwait plus 20 seconds, it sets happy to 1 and
 * calls GoBack, which sends it back to the handler object and settles fame, plus money when happy
 * is 2. Back at the door, it calls CustomerHandler.NewCustomer and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Customer : MonoBehaviour
{
	public bool pineapple = false;
	public bool	salami = false;
	public bool	cheese = false;
	public bool mozzarella = false;
	public bool oregano = false;
	public bool ham = false;
	/// <summary>
	/// 0 while waiting, 1 after giving up; GoBack also pays out when it is 2.
	/// </summary>
	public int	happy;

	private bool showwish = false;
	public bool onposition = false;
	public Vector3 movetarget;

	/// <summary>
	/// Starts at 1 and counts down only once happy is nonzero, so reaching movetarget with it still
	/// positive means arriving at the table, and reaching it at zero or below means leaving.
	/// </summary>
	public float goaway_buffer;
	private int	givemoney;
	private float waiting;
	public GameObject popup;
	
	/// <summary>
	/// Count of chosen toppings, 0 to 6, kept as a float so it feeds straight into pay and
	/// patience.
	/// </summary>
	private float ingredients;
	private float maxwait;

	public bool drunk = false;
	public bool doesntPay = false;
	public Texture drunkSkin;
	public Texture poorSkin;

	private float drunkBuffer;
	private Vector3 drunkDir;

	public Color bubbleColor;
	
	public virtual void Start()
	{
		pineapple = randomBoolean();
		if (pineapple) ingredients += 1;
		salami = randomBoolean();
		if (salami) ingredients += 1;
		cheese = randomBoolean();
		if (cheese) ingredients += 1;
		mozzarella = randomBoolean();
		if (mozzarella) ingredients += 1;
		oregano = randomBoolean();
		if (oregano) ingredients += 1;
		ham = randomBoolean();
		if (ham) ingredients += 1;
		// Two plus four per topping, e.g. three toppings give 14 and six give 26.
		givemoney = (int)(2 + 4 * ingredients);

		// Patience is 3 seconds plus one per topping on difficulty 2, otherwise 5 plus one; three
		// toppings give 6 or 8.
		if (((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).difficulty == 2) maxwait = 3 + ingredients; else maxwait = 5 + ingredients; 
		happy = 0;
		waiting = 0;
		goaway_buffer = 1;
		// The integer Random.Range excludes its max, so each channel falls in 0..254.
		GetComponent<Renderer>().material.color = new Color32(((byte)UnityEngine.Random.Range(0,255)), ((byte)UnityEngine.Random.Range(0,255)), ((byte)UnityEngine.Random.Range(0,255)), 255);
	}

	public virtual void Update()
	{
		// Returning here freezes walking and all timers while paused.
		if (((Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement))).paused) return;
		Move();
		if (onposition) waiting += Time.deltaTime;
		// Gives up only after maxwait + 20 seconds seated, e.g. 28 s for three toppings on easy or
		// medium; happy is set first so GoBack takes its unhappy branch.
		if (happy == 0 && !(waiting <= maxwait + 20)){
			happy = 1;
			GoBack();
			}
		// Runs only once the customer is done, so the arrival test in Move can tell leaving from
		// arriving.
		if (happy != 0) goaway_buffer -= Time.deltaTime;
	}

	public virtual bool randomBoolean()
	{
		// A fair coin flip.
		return ((UnityEngine.Random.value < 0.5f ? 0 : 1)) != 0;
	}

	public virtual void CheckCollisions()
	{
		Vector3 otherPosition;

		var cs = GameObject.FindGameObjectsWithTag("Asiakas");
		foreach(var c in cs){
			otherPosition = c.transform.position;
			// Only customers that are still walking push this one, and a customer at the very same
			// position (itself) is skipped. If the other is within 1 unit on both x and z, the
			// negative distance moves this one away from it at 8 units per second.
			if (c.GetComponent(typeof(Customer)) && ((transform.position != otherPosition) && (!((Customer)c.GetComponent(typeof(Customer))).onposition)))
				if (!(transform.position.x <= (otherPosition.x - 1)))
				if (!(transform.position.x >= (otherPosition.x + 1)))
				if (!(transform.position.z <= (otherPosition.z - 1)))
				if (!(transform.position.z >= (otherPosition.z + 1)))
				transform.position = Vector3.MoveTowards(transform.position, otherPosition, -8 * Time.deltaTime);
		}
	}

	public virtual void Move()
	{
		// The target takes the current height, so the exact equality test below can succeed.
		movetarget.y = transform.position.y;
		Color skinColor;
		// The skin is applied only while no texture is set. A drunk customer keeps its random tint
		// over drunkSkin; a non-paying one turns white, so poorSkin shows in its own colours.
		if (GetComponent<Renderer>().material.mainTexture == null){
			skinColor = GetComponent<Renderer>().material.color;
			if (drunk){
				GetComponent<Renderer>().material.mainTexture = drunkSkin;
				GetComponent<Renderer>().material.color = skinColor;
				}
			if (doesntPay){
				GetComponent<Renderer>().material.mainTexture = poorSkin;
				GetComponent<Renderer>().material.color = Color.white;
				} 
			GetComponent<Renderer>().material.mainTextureScale = new Vector2(2, 2);
			}
		
		GameObject handlerObject;
		if(!onposition){
			showwish = false;
			// Walks 3 units per second; MoveTowards stops exactly on the target, which the
			// equality test relies on.
			transform.position = Vector3.MoveTowards(transform.position, movetarget, 3 * Time.deltaTime);
			if (drunk && happy == 0){
				if (!(drunkBuffer <= 0))
				drunkBuffer -= Time.deltaTime;
				else{
				drunkBuffer = 2;
				// While drunk and waiting, drunkDir is rolled again every 2 seconds.
				drunkDir = new Vector3(((Random.Range((transform.position.x - 100), (transform.position.x + 100)))), transform.position.y, ((Random.Range((transform.position.y - 100), (transform.position.y + 100)))));
				}
				}
			CheckCollisions();
			// A positive goaway_buffer means the first trip to the table; zero or less means this
			// is the return trip to the door.
			if(transform.position == movetarget)
				if (!(goaway_buffer <= 0)){
				onposition = true;
				showwish = true;
				}
				else{
				handlerObject = GameObject.Find("Asiakkaat");
				((CustomerHandler)handlerObject.GetComponent(typeof(CustomerHandler))).NewCustomer();
				// NewCustomer runs before this object is destroyed, so the next arrivals are
				// scheduled.
				Destroy(gameObject);
				}
		}
	}

	public virtual void GoBack()
	{
		// Children are gathered first, then the ones named as the wish bubble are destroyed below.
		var children = gameObject.GetComponentsInChildren(typeof(Transform));

		onposition = false;
		var handlerObject = GameObject.Find("Asiakkaat");
		// The handler's position is also where CustomerHandler spawns customers, so this sends the
		// customer back out the door.
		movetarget = handlerObject.transform.position;
		transform.LookAt(movetarget);

		foreach(var child in children){
			if(child.gameObject.name == "toivekupla")
			Destroy(child.gameObject);
		}

		var fameChange = 0;

		int tip;
		GameObject popupObject;
		// Also taken by a non-paying customer when happy is 2, so that customer never pays money.
		if (happy == 1 || doesntPay){
			// After a timeout, fame drops by 1 except on easy, and by 10 more if drunk, e.g. a
			// drunk customer on medium costs 11. A non-paying customer who was served in time
			// gives 10 fame instead; the popup shows no pay or tip.
			if (!(waiting <= maxwait + 20)){
			if (((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).difficulty != 0) fameChange = -1; 
			if (drunk) fameChange -= 10;}
			else if (doesntPay) fameChange = 10; 
	 		((Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement))).fame = ((Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement))).fame + fameChange;
			popupObject = (GameObject)Instantiate(popup, transform.position, transform.rotation);
			((Popup)popupObject.GetComponent(typeof(Popup))).pay = 0;
			((Popup)popupObject.GetComponent(typeof(Popup))).tip = 0;
			((Popup)popupObject.GetComponent(typeof(Popup))).fame = fameChange;
			((Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement))).audio5.Play();

			}
			
		
		// Tip and fame require waiting < maxwait. For example, with maxwait 6, waiting 5 pays 14 +
		// 10 and gives +10 fame, while waiting 8 pays 14 and gives 0 fame. On hard, waiting 11
		// (over maxwait + 4) sets fame to -1.
		if (happy == 2 && !doesntPay){
			var cameraObject = GameObject.Find("Main Camera");
			tip = 0;
			if (!(waiting >= maxwait)){
				tip = 10;
				fameChange = 10;
				}
			if (!(waiting <= maxwait + 4) && ((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).difficulty == 2) fameChange = -1;
			((Movement)cameraObject.GetComponent(typeof(Movement))).money = ((Movement)cameraObject.GetComponent(typeof(Movement))).money + (givemoney + tip);
			((Movement)cameraObject.GetComponent(typeof(Movement))).fame = ((Movement)cameraObject.GetComponent(typeof(Movement))).fame + fameChange;
			((Movement)cameraObject.GetComponent(typeof(Movement))).audio2.Play();
			
			popupObject = (GameObject)Instantiate(popup, transform.position, transform.rotation);
			((Popup)popupObject.GetComponent(typeof(Popup))).pay = givemoney;
			((Popup)popupObject.GetComponent(typeof(Popup))).tip = tip;
			((Popup)popupObject.GetComponent(typeof(Popup))).fame = fameChange;
			}
	}


}
