/*
 * Writes and reads whole text files by name in Application.persistentDataPath, creating that
 * folder before each write; reading a name that was never written yields an empty string.
 */
using UnityEngine;
using System.IO;

// Files under Application.persistentDataPath.
public class FileUtility
{
	public static void WriteDataToFile(string name, string data)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, name), data);
	}

	// "" where there is no such file yet.
	public static string ReadDataFromFile(string name)
	{
		string path = Path.Combine(Application.persistentDataPath, name);
		if (File.Exists(path))
		{
			return File.ReadAllText(path);
		}
		return "";
	}
}
