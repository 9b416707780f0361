using UnityEngine;

// Shows an amount of money in the SpriteText beside it.
public class MoneyDisplay : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void SetValue(int value)
	{
		GetComponent<SpriteText>().Text = value.ToString();
	}
}
