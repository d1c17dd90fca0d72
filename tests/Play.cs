using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// plays the game through the start, as a player types it
public static class Play
{
	public static string Start()
	{
		// Host and static state outlive a test, so each test clears them before the program
		// begins.
		Host.scene.Clear();
		Host.errors.Clear();
		Host.quit = false;
		AudioListener.pause = false;
		SceneShifter.created = false;
		// A fixed seed makes customers come the same way in every run.
		Random.InitState(7);
		Program.Begin();
		return Program.Print();
	}

	// the middle of the button drawn with that text (the first, or the one counted from 0)
	public static string Button(string text, int index = 0)
	{
		// The pattern is anchored and takes the nth match. ElementAt throws if fewer buttons carry
		// that text.
		Match m = Host.screen.Select(line => Regex.Match(line, "^button \"" + Regex.Escape(text) + "\" at (\\S+),(\\S+) (\\S+)x(\\S+)")).Where(m => m.Success).ElementAt(index);
		float[] r = Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value)).ToArray();
		// For example, "at 100,200 200x50" gives "200 225".
		return (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2);
	}

	public static string Click(string text, int index = 0)
	{
		return Run("click " + Button(text, index));
	}

	// from the menu, past the intro, into a round
	public static void Game(string difficulty)
	{
		Start();
		Click("PLAY");
		Click(difficulty);
		Run("click 400 300");
	}

	public static Movement Movement()
	{
		return (Movement)GameObject.Find("Main Camera").GetComponent(typeof(Movement));
	}

	// the next customer waiting at a table, one who pays and is not drunk
	public static Customer Waiting()
	{
		// This tries for at most 50 s of game time. Drunk and non-paying customers are turned off
		// so the outcome of a throw depends only on the pizza.
		for (int i = 0; i < 100; i++)
		{
			Customer customer = GameObject.FindGameObjectsWithTag("Asiakas").Select(o => (Customer)o.GetComponent(typeof(Customer))).FirstOrDefault(c => c.onposition && c.happy == 0);
			if (customer)
			{
				customer.drunk = false;
				customer.doesntPay = false;
				return customer;
			}
			Run("wait 0.5");
		}
		throw new Xunit.Sdk.XunitException("no customer came");
	}

	// goes to the customer's table, makes the wished pizza or its opposite, throws it; the screen as it has landed
	public static string Throw(Customer customer, bool wished)
	{
		Movement movement = Movement();
		// The check compares x exactly, one key press per step.
		while (movement.transform.position.x != customer.transform.position.x)
			Run(movement.transform.position.x > customer.transform.position.x ? "key left" : "key right");
		bool[] wish = { customer.pineapple, customer.salami, customer.mozzarella, customer.ham, customer.cheese, customer.oregano };
		for (int i = 0; i < 6; i++)
			if (wish[i] == wished) Run("key " + "zxcvsd"[i]);
		Run("hold " + Button("POWER") + " 0.3");
		// The loop waits up to 3 s for the pizza to land.
		for (int i = 0; i < 30 && customer.happy == 0; i++) Run("wait 0.1");
		return Run("wait 0.1");
	}

	public static string Run(string line)
	{
		string screen = Program.Run(line);
		// Any error logged during the step fails the test.
		Assert.Empty(Host.errors);
		return screen;
	}

	public static SceneShifter Shifter()
	{
		return (SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter));
	}
}
