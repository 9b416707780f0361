/*
 * Passes a click on a clothing entry to the controller as SelectionClicked with the entry's sID.
 * It also shows or hides its appKey object.
 */
using UnityEngine;

// An entry of the list of clothes.
public class SelectionListButton : MonoBehaviour
{
	public SpriteText nameField;
	public StyleGirlController myList;
	public int sID;
	public GameObject thumbnail;
	public MoneyDisplay moneyDisplay;
	public GameObject appKey;

	public void SetAppKey(bool show)
	{
		appKey.SetActive(show);
	}

	void OnClick()
	{
		myList.SelectionClicked(sID);
	}
}
