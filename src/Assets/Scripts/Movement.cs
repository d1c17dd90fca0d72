/*
 * Runs the player's pizza station: the player steps between table positions 3 to 7, toggles six
 * ingredients by key or on-screen button, holds the POWER bar to charge, and releases the mouse to
 * throw a pizza that carries the chosen ingredients. Update gates all input on the round clock and
 * the pause flag. OnGUI draws the HUD and also routes button presses into the same ingredient,
 * move and charge methods. The customer helpers scan every object tagged "Asiakas" and pick the
 * one whose x exactly equals a table number, ignoring customers without a movetarget. The
 * ingredient flags are cleared after each throw.
 */
using UnityEngine;

[System.Serializable]
public class Movement : MonoBehaviour {
	private int state;
	public GameObject bullet;
	/// <summary>
	/// Throw speed handed to each pizza; starts at min_strength, grows while POWER is held and
	/// returns to min_strength after every Launch.
	/// </summary>
	public float strength;
	public float min_strength;
	public float max_strength;
	
	public int money;
	/// <summary>
	/// Overwritten every Update from the scene shifter's difficulty; once money reaches it,
	/// HandleKeys zeroes the clock and the round ends.
	/// </summary>
	public int target_money;
    private int spent;
	/// <summary>
	/// Seconds left in the round, starting at 150; counts down in HandleKeys and is shown both on
	/// the "time" TextMesh and in OnGUI.
	/// </summary>
	public float time;
	public float fame;
	private bool pineapple;
	private bool salami;
	private bool cheese;
	private bool mozzarella;
	private bool oregano;
	private bool ham;

    public AudioSource audio1;
    public AudioSource audio2;
    public AudioSource audio3;
    public AudioSource audio4;
    public AudioSource audio5;

    /// <summary>
    /// While positive, OnGUI shows "RUSH HOUR"; it only counts down while the game is not paused.
    /// </summary>
    public float rushHourBuffer;

    public bool paused;

    // GUI
    public guiElement[] incredientGui;
    
    public GUIStyle guiIconFont;
    public GUIStyle guiIconHoverFont;
    public GUIStyle guiTextFont;
    
    public Texture barBg;
    public Texture barBg2;
    public Texture barIncFame;
    public Texture barIncPower;
    public GUIStyle guiBtnActiveStyle;
    public GUIStyle guiBtnHoverStyle;
    public GUIStyle guiBarActiveStyle;
    public GUIStyle pauseStyle;
    public GUIStyle pauseSubStyle;

    public Texture playIcon;
    public Texture pauseIcon;
	public Texture quitIcon;
	public Texture leftIcon;
	public Texture rightIcon;
	public Texture buttonHighlight;
	public Texture wishBubble;
	/// <summary>
	/// pressed is armed by holding the POWER button; launched stops one release from throwing twice
	/// until POWER is held again.
	/// </summary>
	bool pressed;
	bool launched;


	/// <summary>
	/// Maps an ingredient letter to its toggle, so the letters in incredientGui must be among Z, X,
	/// C, V, S and D; any other letter does nothing.
	/// </summary>
	public virtual void EnableIngredient(string l)
	{
		if (l == "Z") 		EnablePineapple();
		if (l == "X") 		EnableSalami();
		if (l == "C") 		EnableMozzarella();
		if (l == "V") 		EnableHam();
		if (l == "S") 		EnableCheese();
		if (l == "D") 		EnableOregano();
	}
	
	// ovatko kohta i alueen paikoilla sijaitsevat asiakkaat
	public virtual bool ThereIsCustomer(int i)
	{
		// True when a customer with a move target stands exactly at x == i.
		GameObject[] customerArr = GameObject.FindGameObjectsWithTag("Asiakas");
		foreach(GameObject customer_obj in customerArr) 
		{
			Customer customer = customer_obj.GetComponent(typeof(Customer)) as Customer;
			if (customer && customer.movetarget != null) 
				if (customer_obj.transform.position.x == i) return true;
		}
		return false;
	}
	
	// palauttaa asiakkaan kuplan värin
	public virtual Color GetCustomerBubble(int i)
	{
		// Gives Color.clear when no customer stands at table i; OnGUI only asks after
		// ThereIsCustomer has returned true.
		GameObject[] customerArr = GameObject.FindGameObjectsWithTag("Asiakas");
		foreach(GameObject customer_obj in customerArr) 
		{
			Customer customer = customer_obj.GetComponent(typeof(Customer)) as Customer;
			if (customer && customer.movetarget != null)
				if (customer_obj.transform.position.x == i) return customer.bubbleColor;
		}
		return Color.clear;
	}
	
	/// <summary>
	/// Checks the customer at the player's own x, which lets OnGUI highlight the buttons for
	/// ingredients that customer wants.
	/// </summary>
	public virtual bool GetCompatibility(string l)
	{
		GameObject[] customerArr = GameObject.FindGameObjectsWithTag("Asiakas");
		foreach(GameObject customer_obj in customerArr)
		{
			Customer customer = customer_obj.GetComponent(typeof(Customer)) as Customer;
			if (customer && customer.movetarget != null) {
				if (customer_obj.transform.position.x == transform.position.x) {
					if ((l == "Z" && customer.pineapple)
    				|| (l == "X" && customer.salami)
    				|| (l == "C" && customer.mozzarella)
    				|| (l == "V" && customer.ham)
    				|| (l == "S" && customer.cheese)
    				|| (l == "D" && customer.oregano)) return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same test as GetCompatibility but for table o; OnGUI uses it to fill each customer's wish
	/// bubble.
	/// </summary>
	public virtual bool GetCompatibilityPos(string l, int o)
	{
		GameObject[] customerArr = GameObject.FindGameObjectsWithTag("Asiakas");
		foreach(GameObject customer_obj in customerArr)
		{
			Customer customer = customer_obj.GetComponent(typeof(Customer)) as Customer;		
			if (customer && customer.movetarget != null) 
				if (customer_obj.transform.position.x == o) {
				    if ((l == "Z" && customer.pineapple)
    				|| (l == "X" && customer.salami)
    				|| (l == "C" && customer.mozzarella)
    				|| (l == "V" && customer.ham)
    				|| (l == "S" && customer.cheese)
    				|| (l == "D" && customer.oregano)) return true;
				}
		}
		return false;
	}

    /// <summary>
    /// Returns the drunk flag of the first customer found at table o, or false if there is none.
    /// </summary>
    public virtual bool IsDrunk(int o)
    {
        GameObject[] customerArr = GameObject.FindGameObjectsWithTag("Asiakas");
        foreach (GameObject customer_obj in customerArr)
        {
            Customer customer = customer_obj.GetComponent(typeof(Customer)) as Customer;
            if (customer && customer.movetarget != null)
                if (customer_obj.transform.position.x == o)
                    return customer.drunk;
        }
        return false;
    }
	
	public virtual void Start()
    {
        // set start parameters
        state = 0;
        money = 0;
        fame = 20;
        strength = min_strength;

        pineapple = false;
        salami = false;
        cheese = false;
        mozzarella = false;
        oregano = false;
        ham = false;

        time = 150;
        

        //FIND THE CORRECT AUDIO SOURCES
        AudioSource[] audios = this.GetComponents<AudioSource>();
        // Needs at least five AudioSource components on this object, or indexing fails; audio1
        // sounds on ingredient toggles and audio3 on steps.
        audio1 = audios[0];
        audio2 = audios[1];
        audio3 = audios[2];
        audio4 = audios[3];
        audio5 = audios[4];

        // set pause
        paused = false;

        // SET ALL GUI STYLES ACCORDINGLY TO SCREEN SIZE
        guiTextFont.fontSize = (int)(30f * (Screen.height / 600f));
        // Font sizes are tuned for a 600-pixel-high screen and scale with height; at 1200 pixels
        // the 20 here becomes 40.
        guiIconFont.fontSize = (int)(20f * (Screen.height / 600f));
        guiIconHoverFont.fontSize = (int)(21f * (Screen.height / 600f));
        guiBtnActiveStyle.fontSize = (int)(30f * (Screen.height / 600f));
        guiBarActiveStyle.fontSize = (int)(30f * (Screen.height / 600f));
        guiBtnHoverStyle.fontSize = (int)(21f * (Screen.height / 600f));
        pauseStyle.fontSize = (int)(45f * (Screen.height / 600f));
        pauseSubStyle.fontSize = (int)(25f * (Screen.height / 600f));

    }
	
	public virtual void DisablePizza()
	{
		pineapple = false;
		salami = false;
		cheese = false;
		mozzarella = false;
		oregano = false;
		ham = false;
	}
    
    /// <summary>
    /// Left stops at table 3 and right at 7, the same range that OnGUI draws bubbles for; the step
    /// sound plays only when the player actually moves.
    /// </summary>
    public virtual void MoveLeft()
    {
        if (transform.position.x <= 3) return;
        transform.Translate(-1,0,0);
        audio3.Play();
    }

    public virtual void MoveRight()
    {
        if (transform.position.x >= 7) return;
        transform.Translate(1,0,0);
        audio3.Play();
    }

    public virtual void Charge()
    {
        // Adds 20 per second, scaled by frame time, on each call while below max_strength.
        if (strength < max_strength) strength += 20 * Time.deltaTime;
		else strength = max_strength;
    }

    /// <summary>
    /// Spawns the bullet prefab at the player's pose and copies the speed and ingredient flags onto
    /// its Pizza; a positive speed is what makes the Pizza look for a customer.
    /// </summary>
    public virtual void Launch()
    {
		GameObject clone = (GameObject)Instantiate(bullet,transform.position, transform.rotation);
		// Velocity follows the player's local forward axis, so the throw direction comes from the
		// player's rotation.
		clone.GetComponent<Rigidbody>().velocity = transform.TransformDirection(Vector3.forward*strength);
		((Pizza)clone.GetComponent(typeof(Pizza))).speed = strength;
		((Pizza)clone.GetComponent(typeof(Pizza))).pineapple = pineapple;
		((Pizza)clone.GetComponent(typeof(Pizza))).salami = salami;
		((Pizza)clone.GetComponent(typeof(Pizza))).cheese = cheese;
		((Pizza)clone.GetComponent(typeof(Pizza))).mozzarella = mozzarella;
		((Pizza)clone.GetComponent(typeof(Pizza))).oregano = oregano;
		((Pizza)clone.GetComponent(typeof(Pizza))).ham = ham;
		// Clearing the flags makes every pizza start empty, so ingredients must be chosen again
		// for each throw.
		pineapple = false;
		salami = false;
		cheese = false;
		mozzarella = false;
		oregano = false;
		ham = false;
		
		spent = 0; //reset the incredient count
        strength = min_strength;
    }
			
	public virtual void EnablePineapple()
	{
        audio1.Play();
        // Each ingredient method flips its flag, so a second press removes the ingredient; the
        // click sound plays either way.
        if (!pineapple) pineapple = true;
        else pineapple = false;	
	}
	
	public virtual void EnableSalami()
	{
        audio1.Play();
        if (!salami) salami = true;
        else salami = false;	
	}
	
	public virtual void EnableMozzarella()
	{
        audio1.Play();
        if (!mozzarella) mozzarella = true;
        else mozzarella = false;	
	}
	
	public virtual void EnableOregano()
	{
        audio1.Play();
        if (!oregano) oregano = true;
        else oregano = false;	
	}
	
	public virtual void EnableHam()
	{
        audio1.Play();
        if (!ham) ham = true;
        else ham = false;	
	}
	
	public virtual void EnableCheese()
	{
        audio1.Play();
        if (!cheese) cheese = true;
        else cheese = false;	
	}

    public virtual void HandleKeys()
    {
		if (Input.GetKeyDown("left")) MoveLeft();
		if (Input.GetKeyDown("right")) MoveRight();
		foreach (guiElement e in incredientGui)
			if (Input.GetKeyDown(e.letter.ToLower())) EnableIngredient(e.letter);
		// A scene object named "Pizza" gets the current selection each frame while the player
		// builds the order.
		GameObject obj = GameObject.Find("Pizza");
		if (obj) {
			((Pizza)obj.GetComponent(typeof(Pizza))).pineapple = pineapple;
			((Pizza)obj.GetComponent(typeof(Pizza))).salami = salami;
			((Pizza)obj.GetComponent(typeof(Pizza))).mozzarella = mozzarella;
			((Pizza)obj.GetComponent(typeof(Pizza))).ham = ham;
			((Pizza)obj.GetComponent(typeof(Pizza))).oregano = oregano;
			((Pizza)obj.GetComponent(typeof(Pizza))).cheese = cheese;
		}
 		
		// Base of 2 plus 4 for each selected ingredient; two ingredients give 10, and Launch sets
		// it back to 0.
		spent = 2;
		if (pineapple) spent += 4;
		if (salami) spent += 4;
		if (mozzarella) spent += 4;
		if (ham) spent += 4;
		if (oregano) spent += 4;
		if (cheese) spent += 4;

        GameObject timeText = GameObject.Find("time");
        if(timeText) ((TextMesh)timeText.GetComponent(typeof(TextMesh))).text = "Time: " + Mathf.Round(time);
        // The clock stops while a "mafioso(Clone)" object exists; reaching target_money sets time
        // to 0.
        if(!GameObject.Find("mafioso(Clone)")) {
			time -= Time.deltaTime;
            if (money >= target_money) time = 0;    
        }
        
    }
    
    public virtual void Pause()
    {
		if(!paused) {
			paused = true;	// state variable
			AudioListener.pause = true;		// pause all music
		}
		else {
			paused = false; 
			AudioListener.pause = false;
		}
    }

    public virtual void Update () 
    {
		// Difficulty 1 sets a target of 1500 and any other value 1000; this needs the
		// "sceneShifter" object to exist.
		if(((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).difficulty == 1) target_money = 1500;
		else target_money = 1000;
		// The throw happens on mouse release after POWER was held; the pause flag does not block
		// this.
		if(Input.GetMouseButtonUp(0) && pressed) {
			if(!launched) {
			pressed = false;
			launched = true;
			Launch();
			}
		}
		if (Input.GetKeyDown("escape")) Pause();
		if (!paused) rushHourBuffer -= Time.deltaTime;
		//is on the rush hour, update event handler
		bool show = (((HandleEvent)GameObject.Find("cutscenebars").GetComponent(typeof(HandleEvent))).GetState() == 7);
		// Play goes on after time runs out only while the cutscene bars' event state is 7.
		if(!(time <= 0) || show) {	// if not the rush hour, handle the moving
			if(!paused) {
				HandleKeys();
				// The negated comparisons also turn a NaN fame into 0 before the upper clamp.
				if(!(fame >= 0)) fame = 0;
				if(!(fame <= 100)) fame = 100;
			}
		} else {
			// When the clock is out and no event is running, the player is snapped to the middle
			// table, x = 5, and no input is read.
			Vector3 v = transform.position;
			v.x = 5;
			transform.position = v;
		}
    }

    public virtual void OnGUI()
    {
		// The screen is split into a 10 by 10 grid of cells w wide and h high, and all HUD
		// rectangles are placed in those units.
		float w = Screen.width / 10f;
		float h = Screen.height / 10f;
		GUI.Label(new Rect(w / 4, h / 4, w * 4, h), "$" + money + " / $" + target_money, guiTextFont);
		GUI.Label(new Rect(w * 6, h / 4, w * 3, h), "Time: " + Mathf.Round(time), guiTextFont);
		GUI.DrawTexture(new Rect(w / 4, h * 1.25f, w * 3, h / 3), barBg);
		// The fame fill is three cells at 100; at fame 50 it is 1.5w wide.
		GUI.DrawTexture(new Rect(w / 4, h * 1.25f, w * 3 * fame / 100, h / 3), barIncFame);

		// held to charge; letting go throws in Update
		Rect r = new Rect(w * 3, h * 7.5f, w * 4, h / 2);
		// RepeatButton stays true while held, so each call charges and re-arms the release throw
		// in Update.
		if (!paused && GUI.RepeatButton(r, "POWER", guiBarActiveStyle)) {
			pressed = true;
			launched = false;
			Charge();
		}
		GUI.DrawTexture(r, barBg2);
		// The fill grows with charge over the configured range; with min 10, max 30 and strength
		// 20 it covers half the bar.
		r.width = r.width * (strength - min_strength) / (max_strength - min_strength);
		GUI.DrawTexture(r, barIncPower);

		// Button row: the left arrow sits at x = w, and each ingredient moves one cell right, so
		// six entries fill 2w to 7w with the right arrow at 8w.
		r = new Rect(w, h * 8.5f, w, h);
		GUI.DrawTexture(r, leftIcon);
		if (!paused && GUI.Button(r, string.Empty, guiIconFont)) MoveLeft();
		foreach (guiElement e in incredientGui) {
			r.x = r.x + w;
			// on selects the active button style when this ingredient is currently chosen.
			bool on = (e.letter == "Z" && pineapple) || (e.letter == "X" && salami) || (e.letter == "C" && mozzarella)
				|| (e.letter == "V" && ham) || (e.letter == "S" && cheese) || (e.letter == "D" && oregano);
			if (GetCompatibility(e.letter)) GUI.DrawTexture(r, buttonHighlight);
			GUI.DrawTexture(r, e.texture);
			if (!paused && GUI.Button(r, e.letter, on ? guiBtnActiveStyle : guiIconFont)) EnableIngredient(e.letter);
		}
		r.x = r.x + w;
		GUI.DrawTexture(r, rightIcon);
		if (!paused && GUI.Button(r, string.Empty, guiIconFont)) MoveRight();

		// the wishes as the player sees the tables: the one in front in the middle
		for (int i = 3; i <= 7; i++)
			if (ThereIsCustomer(i)) {
				// A bubble is 2w wide and offset by two cells per table from the player; with the
				// player at x 5, table 5 spans the screen centre minus w to plus w, and table 7
				// starts 3w right of centre.
				r = new Rect(Screen.width / 2 + (i - transform.position.x - 0.5f) * w * 2, h * 2, w * 2, h * 2);
				GUI.color = GetCustomerBubble(i);
				GUI.DrawTexture(r, wishBubble);
				// The colour is reset so the icons and later HUD parts are not tinted with the
				// bubble colour.
				GUI.color = Color.white;
				// Icons sit in a grid of three columns and two rows inside the bubble; k = 4 lands
				// in column 1 of row 1, and drunk customers get fuzzyTexture.
				for (int k = 0; k < incredientGui.Length; k++)
					if (GetCompatibilityPos(incredientGui[k].letter, i))
						GUI.DrawTexture(new Rect(r.x + (k % 3) * r.width / 3, r.y + (k / 3) * r.height / 2, r.width / 3, r.height / 2), IsDrunk(i) ? incredientGui[k].fuzzyTexture : incredientGui[k].texture);
			}

		r = new Rect(w * 9, h / 4, w * 0.75f, h);
		GUI.DrawTexture(r, paused ? playIcon : pauseIcon);
		// This button is not gated by paused, so it both pauses and resumes.
		if (GUI.Button(r, string.Empty, guiIconFont)) Pause();
		if (paused) {
			GUI.Label(new Rect(0, h * 3, Screen.width, h * 1.5f), "PAUSED", pauseStyle);
			GUI.Label(new Rect(0, h * 4.5f, Screen.width, h), "ESCAPE or the play button resumes", pauseSubStyle);
			r = new Rect(w * 4.5f, h * 5.5f, w, h);
			GUI.DrawTexture(r, quitIcon);
			if (GUI.Button(r, string.Empty, guiIconFont)) {
				// Calling Pause while paused unpauses and releases AudioListener.pause; Loading
				// then mutes the volume until the menu scene has loaded.
				Pause();
				((SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter))).Loading();
				Application.LoadLevel("menu");
			}
		}
		if (rushHourBuffer > 0) GUI.Label(new Rect(0, h * 6, Screen.width, h), "RUSH HOUR", pauseStyle);
    }
}
