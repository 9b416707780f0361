/*
 * Parses one '|'-separated line into a mission. A line with fewer than five fields throws, and so
 * does a fifth field that is not a ClothingTheme name.
 */
using System;

public class MissionDefinition
{
	public string name;
	public string description;
	public string themeText;
	public string imagePath;
	public ClothingTheme theme;

	// line: name|description|theme text|image path|theme
	public MissionDefinition(string line)
	{
		string[] words = line.Split('|');
		name = words[0];
		description = words[1];
		themeText = words[2];
		imagePath = words[3];
		theme = (ClothingTheme)Enum.Parse(typeof(ClothingTheme), words[4]);
	}
}
