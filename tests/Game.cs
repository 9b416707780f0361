using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the console are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Style Girl started on the example's scene, with a save folder of its own. Do types lines as in the example and
// returns what the screen printed for them; Printed is all that it printed.
public class Game
{
	public StyleGirlController controller;
	public string saveFolder;
	private StringWriter screen = new StringWriter();

	/// <summary>
	/// A fresh temp folder holds no save, so each Game starts as a new player.
	/// </summary>
	public Game() : this(Directory.CreateTempSubdirectory().FullName)
	{
	}

	public Game(string saveFolder)
	{
		this.saveFolder = saveFolder;
		// Set before Scene.Start so the start reads its save from this folder.
		Application.persistentDataPath = saveFolder;
		// Redirected before the start, so what the start prints lands in Printed.
		System.Console.SetOut(screen);
		controller = Scene.Start();
	}

	public string Printed
	{
		get { return screen.ToString(); }
	}

	public string Do(params string[] lines)
	{
		// Do returns only what these lines printed, not earlier output.
		int start = screen.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			Program.Do(controller, line);
		}
		return Printed.Substring(start);
	}

	public string Money
	{
		get { return controller.moneyDisplay.GetComponent<SpriteText>().Text; }
	}

	public string Save
	{
		get { return File.ReadAllText(Path.Combine(saveFolder, "SaveGame")); }
	}

	// The paths of the worn clothes, in order.
	public string Worn()
	{
		// Sorted, so the order of putting clothes on does not matter.
		return string.Join(" ", controller.EquippedClothing.Select(id => controller.categories[id.category].clothes[id.index].path).OrderBy(path => path));
	}
}
