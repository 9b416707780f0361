using UnityEngine;

// Plays the frames of the ImageList beside it on the plane beside it, looping from firstFrame to lastFrame.
public class ImageListAnimation : MonoBehaviour
{
	public bool dontDraw = false;
	public float secondsPerFrame = 0.6f;
	private int firstFrame = 0;
	private int lastFrame = 0;
	private int currentFrame = 0;
	private float timer = 0;
	private bool playing = false;

	public void StartAnimation()
	{
		StartAnimation(0, GetComponent<ImageList>().images.Count - 1, secondsPerFrame);
	}

	public void StartAnimation(int first, int last, float seconds)
	{
		firstFrame = first;
		lastFrame = last;
		secondsPerFrame = seconds;
		currentFrame = first;
		timer = 0;
		playing = true;
		forceUpdate();
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		timer += Time.deltaTime;
		while (timer >= secondsPerFrame)
		{
			timer -= secondsPerFrame;
			currentFrame = currentFrame < lastFrame ? currentFrame + 1 : firstFrame;
		}
		forceUpdate();
	}

	// Draws the current frame now, where there is one to draw.
	public void forceUpdate()
	{
		ImageList imageList = GetComponent<ImageList>();
		if (!dontDraw && currentFrame < imageList.images.Count)
		{
			renderer.material.mainTexture = imageList.images[currentFrame];
		}
	}
}
