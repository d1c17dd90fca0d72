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
		Host.scene.Clear();
		Host.errors.Clear();
		Host.quit = false;
		AudioListener.pause = false;
		SceneShifter.created = false;
		Program.Begin();
		return Program.Print();
	}

	// clicks the middle of the button drawn with that text (the first, or the one counted from 0)
	public static string Click(string text, int index = 0)
	{
		Match m = Host.screen.Select(line => Regex.Match(line, "^button \"" + Regex.Escape(text) + "\" at (\\S+),(\\S+) (\\S+)x(\\S+)")).Where(m => m.Success).ElementAt(index);
		float[] r = Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value)).ToArray();
		return Run("click " + (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2));
	}

	public static string Run(string line)
	{
		string screen = Program.Run(line);
		Assert.Empty(Host.errors);
		return screen;
	}

	public static SceneShifter Shifter()
	{
		return (SceneShifter)GameObject.Find("sceneShifter").GetComponent(typeof(SceneShifter));
	}
}
