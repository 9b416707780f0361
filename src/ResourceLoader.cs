using UnityEngine;

public class ResourceLoader
{
	// The text of Resources/name.txt.
	public static string ReadData(string name)
	{
		return ((TextAsset)Resources.Load(name)).text;
	}

	// The texture at Resources/path; null where there is none.
	public static Texture2D ReadImage(string path)
	{
		return (Texture2D)Resources.Load(path);
	}
}
