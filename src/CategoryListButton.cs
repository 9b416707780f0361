using UnityEngine;

// An entry of the category list.
public class CategoryListButton : MonoBehaviour
{
	public SpriteText nameField;
	public StyleGirlController myList;
	public int sID;
	public GameObject thumbnail;

	void OnClick()
	{
		myList.CategoryClicked(sID);
	}
}
