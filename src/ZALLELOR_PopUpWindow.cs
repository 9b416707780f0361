using UnityEngine;

// A window that pops up with a message, in its SpriteText.
public class ZALLELOR_PopUpWindow : MonoBehaviour
{
	// animate: nothing is drawn here, so the window simply shows.
	public void Popup(string message, bool animate)
	{
		gameObject.SetActive(true);
		GetComponent<SpriteText>().Text = message;
	}
}
