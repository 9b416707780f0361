using UnityEngine;

// Asks whether to buy an item. Its yes button calls StyleGirlController.PurchaseConfirmed, its no button
// PurchaseCancelled.
public class QuestionBox : MonoBehaviour
{
	public SpriteText questionText;
	public ZALLELOR_MakePlane thumbnail;
	public GameObject yesButton;

	public void ShowPurchase(int price, Texture2D image)
	{
		Ask("Buy this for " + price + "?", image, true);
	}

	// The money is short: only the no button, the way back, is offered.
	public void CantAfford(int price, Texture2D image)
	{
		Ask("You need " + price + " to buy this.", image, false);
	}

	void Ask(string question, Texture2D image, bool canBuy)
	{
		gameObject.SetActive(true);
		questionText.Text = question;
		thumbnail.SetFrame(0);
		thumbnail.renderer.material.mainTexture = image;
		yesButton.SetActive(canBuy);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
