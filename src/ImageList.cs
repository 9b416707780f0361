/*
 * Load refills images with the textures at fileFolderName plus 0, 1, 2 and so on, stopping at the
 * first gap; with "Girl/0" and "Girl/1" present, it loads two.
 */
using UnityEngine;
using System.Collections.Generic;

// The numbered frames of a folder under Resources/: fileFolderName + "0", "1", "2" ...
public class ImageList : MonoBehaviour
{
	public string fileFolderName = "";
	public List<Texture2D> images = new List<Texture2D>();

	public void Load()
	{
		images.Clear();
		Texture2D image = ResourceLoader.ReadImage(fileFolderName + images.Count);
		while (image != null)
		{
			images.Add(image);
			image = ResourceLoader.ReadImage(fileFolderName + images.Count);
		}
	}
}
