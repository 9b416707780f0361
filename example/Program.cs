// The host's part, as Unity would do it: starts Style Girl on its scene, then takes a line at a time from standard
// input and runs one frame (a second of game time) after each. At the end of input, or on Escape, the game quits.
using System;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		StyleGirlController game = Scene.Start();
		string line = Console.ReadLine();
		while (line != null)
		{
			if (!Do(game, line))
			{
				return;
			}
			line = Console.ReadLine();
		}
		Application.Quit();
		Engine.Frame(1f);
	}

	// A line: the controller method that a scene button calls (MenuMall ...); category N, item N or mission N, a click
	// on the Nth entry of that list; escape; pause; resume; an empty line only lets the frame pass. False once the game has quit.
	public static bool Do(StyleGirlController game, string line)
	{
		string[] words = line.Trim().Split(' ');
		try
		{
			if (words[0] == "category")
			{
				Click(game.CategoryList, words[1]);
			}
			else if (words[0] == "item")
			{
				Click(game.SelectionList, words[1]);
			}
			else if (words[0] == "mission")
			{
				Click(game.MissionList, words[1]);
			}
			else if (words[0] == "escape")
			{
				Input.keyDown = KeyCode.Escape;
			}
			else if (words[0] == "pause" || words[0] == "resume")
			{
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
			}
			else if (words[0] != "")
			{
				MethodInfo button = typeof(StyleGirlController).GetMethod(words[0], Type.EmptyTypes);
				if (button == null)
				{
					Console.WriteLine("no button " + words[0]);
				}
				else
				{
					button.Invoke(game, null);
				}
			}
		}
		catch (Exception e)
		{
			// Unity logs what a button throws, and goes on.
			Console.Error.WriteLine(line + ": " + e.GetBaseException().Message);
		}
		return Engine.Frame(1f);
	}

	static void Click(UIScrollList list, string number)
	{
		list.GetItem(int.Parse(number) - 1).SendMessage("OnClick");
	}
}
