// The start: it does Unity's part. It builds each level's objects in code, with blank placeholder
// art and sound named after what they stand for, runs the frames, takes typed commands and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the game scripts. Begin registers one builder per level with Host
/// and loads the menu. Each builder creates that level's objects, components, placeholder textures
/// and sound clips. Run turns each typed command into mouse or key state on Host and steps the
/// frames. Print then reports the drawn screen lines, scene texts and the sounds heard since the
/// last print. Objects passed to Host.Prefab stay out of the scene and serve only as originals for
/// copies.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Begin();
		Console.WriteLine(Print());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
	}

	public static void Begin()
	{
		Host.levels["menu"] = Menu;
		Host.levels["intro"] = Intro;
		Host.levels["game"] = Game;
		Host.levels["win"] = Win;
		Host.levels["lose"] = Lose;
		Host.Load("menu");
		// One frame runs every Start and Update and draws the first screen, so the opening Print
		// has lines to show.
		Host.Frame();
	}

	// click X Y, hold X Y SECONDS, key NAME, wait SECONDS
	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		// A command with too few words throws IndexOutOfRangeException, and a word that is not a
		// number throws FormatException; Run catches neither.
		if (command == "click" || command == "hold")
		{
			// A click holds the button for one frame and releases it for one more. Frame copies
			// held into wasHeld, so only the release frame sees GetMouseButtonUp and lets a Button
			// fire. Hold X Y 1 keeps the button down for 50 frames at the 0.02 s step.
			Host.mouse = new Vector2(Number(words[1]), Number(words[2]));
			Host.held = true;
			Frames(command == "hold" ? Number(words[3]) : 0);
			Host.held = false;
			Frames(0);
		}
		else if (command == "key")
		{
			// Frame clears keys after its pass, so a key counts as pressed for exactly one frame.
			Host.keys.Add(words[1]);
			Frames(0);
		}
		else if (command == "wait") Frames(Number(words[1]));
		else return "commands: click X Y, hold X Y SECONDS, key NAME, wait SECONDS";
		return Print();
	}

	public static string Print()
	{
		if (Host.quit) return "the game has quit";
		// Only TextMesh components on objects in the scene are listed, so prefabs' texts never
		// show.
		string texts = string.Concat(Host.scene.SelectMany(o => o.GetComponents<TextMesh>()).Select(t => "\ntext \"" + t.text + "\""));
		string sounds = string.Concat(Host.heard.Select(s => "\nsound " + s));
		// Clearing heard makes each played sound appear in one print only.
		Host.heard.Clear();
		return "== " + Host.level + "\n" + string.Join("\n", Host.screen) + texts + sounds;
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same on any system locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	// at least one frame
	static void Frames(float seconds)
	{
		// Gives seconds / 0.02 rounded: wait 1 gives 50 frames, and wait 0.05 gives 2, because
		// Math.Round sends 2.5 to the even 2. Wait 0 still gives one frame, and the loop stops as
		// soon as a frame quits.
		for (int i = 0; i < Math.Max(1, Math.Round(seconds / Time.deltaTime)) && !Host.quit; i++) Host.Frame();
	}

	// a component whose textures the level leaves unset gets blank art named after the field
	static T Add<T>(GameObject o, params string[] sounds) where T : Component, new()
	{
		// Sounds become AudioSources added ahead of the script, so GetComponent<AudioSource> on
		// the object returns the first sound listed.
		foreach (string sound in sounds) o.AddComponent<AudioSource>().clip = new AudioClip { name = sound };
		T c = o.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Texture)))
			f.SetValue(c, new Texture { name = f.Name });
		return c;
	}

	static GameObject Place(string name, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static void Shifter()
	{
		Add<SceneShifter>(new GameObject("sceneShifter")).loadStyle.fontSize = 40;
	}

	static void Menu()
	{
		Shifter();
		MainMenu menu = Add<MainMenu>(new GameObject("MainMenu"), "menu music");
		string[] titles = { "Move along the tables: LEFT and RIGHT", "Toppings: Z X C V S D", "Hold POWER, let go to throw", "ESCAPE pauses" };
		menu.helpPagesMobile = titles.Select((t, i) => new HelpPage { title = t, picture = new Texture { name = "help picture " + (i + 1) } }).ToArray();
	}

	static void Intro()
	{
		Shifter();
		HandleIntro intro = Add<HandleIntro>(new GameObject("HandleIntro"), "intro music");
		intro.cameras = Enumerable.Range(0, 5).Select(i => Place("shot " + i, i, 1, -10)).ToArray();
		// Fields of view come from each shot's x, which runs 0 to 4, giving 40, 45, 50, 55 and 60.
		foreach (GameObject shot in intro.cameras) shot.AddComponent<Camera>().fieldOfView = 40 + 5 * shot.transform.position.x;
		Place("Main Camera 0", 0, 1, -10).AddComponent<Camera>();
		new GameObject("line").AddComponent<GUIText>();
		new GameObject("mafioso").AddComponent<AudioSource>().clip = new AudioClip { name = "hitman's steps" };
		new GameObject("asiakas1");
		Add<ResponsiveIntroFonts>(new GameObject("ResponsiveIntroFonts"));
	}

	static void Game()
	{
		Shifter();
		Movement movement = Add<Movement>(Place("Main Camera", 5, -1, -10), "topping", "cash", "step", "music", "grumble");
		movement.min_strength = 5;
		movement.max_strength = 15;
		movement.guiBtnActiveStyle.name = "on";
		string[] letters = { "Z", "X", "C", "V", "S", "D" }, toppings = { "pineapple", "salami", "mozzarella", "ham", "cheese", "oregano" };
		movement.incredientGui = letters.Select((l, i) => new guiElement { letter = l, texture = new Texture { name = toppings[i] }, fuzzyTexture = new Texture { name = "blurred " + toppings[i] } }).ToArray();
		GameObject bullet = new GameObject("bullet");
		Add<Pizza>(bullet, "throw", "hit", "miss").playsounds = true;
		bullet.AddComponent<Rigidbody>();
		// Host.Prefab takes the bullet, with its Pizza and Rigidbody, out of the scene, so only
		// copies made by Instantiate run scripts.
		movement.bullet = Host.Prefab(bullet);

		CustomerHandler handler = Add<CustomerHandler>(Place("Asiakkaat", 10, -2, 0));
		GameObject customer = new GameObject("asiakas");
		customer.tag = "Asiakas";
		new GameObject("toivekupla").transform.parent = customer.transform;
		customer.AddComponent<Renderer>();
		Customer wish = Add<Customer>(customer);
		wish.bubbleColor = new Color(1, 1, 0.8f, 1);
		wish.popup = Host.Prefab(new GameObject("popup"));
		// The popup is already out of the scene when Popup is added, so no Awake or Start runs on
		// this original.
		Add<Popup>(wish.popup);
		handler.original = Host.Prefab(customer);

		HandleEvent events = Add<HandleEvent>(new GameObject("cutscenebars"));
		events.mafioso = Host.Prefab(new GameObject("mafioso"));
		Add<Mafioso>(events.mafioso);
		Add<TextMesh>(new GameObject("time"));
		Add<Pizza>(Place("Pizza", 5, -1, -9));
	}

	static void Win()
	{
		Shifter();
		HandleWin win = Add<HandleWin>(new GameObject("HandleWin"));
		// Builds ten screens, each with two TextMesh children: its upper-cased name, such as
		// SCREEN 1, and the credits line. All twenty are in the scene, so Print lists them.
		win.screens = Enumerable.Range(1, 10).Select(i => new GameObject("screen " + i)).ToArray();
		foreach (GameObject screen in win.screens)
			foreach (string text in new[] { screen.name.ToUpper(), "placeholder credits" })
			{
				GameObject child = new GameObject(text);
				child.AddComponent<TextMesh>().text = text;
				child.transform.parent = screen.transform;
			}
	}

	static void Lose()
	{
		Shifter();
		Add<HandleLose>(new GameObject("HandleLose"));
	}
}
