using UnityEngine;

// Shows and hides its panel.
public class ZALLELOR_ShowHideElement : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		// Deactivating also hides every child until Show is called.
		gameObject.SetActive(false);
	}
}
