using UnityEngine;

// The plane that a texture is drawn on.
public class ZALLELOR_MakePlane : MonoBehaviour
{
	// Readies the plane to show that frame of its texture: the first time, it makes the plane's Renderer. Every
	// texture here holds one frame.
	public void SetFrame(int frame)
	{
		if (renderer == null)
		{
			gameObject.AddComponent<Renderer>();
		}
	}
}
