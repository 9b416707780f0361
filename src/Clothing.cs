/*
 * Holds the clothing catalogue: a Category groups ClothingItems, each parsed from one
 * comma-separated entry whose folder is rooted at the category's name. An item's layer picks which
 * figure slot draws it, and ClothingTheme is shared with missions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// The index into the controller's ViewLayers, ViewImageLists and ViewAnimations.
public enum ClothingLayer
{
	Shirt,
	Dress,
	Pants,
	Skirt,
	Shoes
}

public enum ClothingTheme
{
	Casual,
	Country,
	Southern,
	Club,
	Office,
	Formal
}

public class ClothingItemID
{
	public int category;
	public int index;

	public ClothingItemID(int category, int index)
	{
		this.category = category;
		this.index = index;
	}
}

public class Category
{
	public string name;
	public Texture2D thumbnail;
	public List<ClothingItem> clothes = new List<ClothingItem>();
}

public class ClothingItem
{
	public string path;
	public Texture2D thumbnail;
	public int price;
	public ClothingLayer layer;
	public ClothingTheme theme;
	public bool playerOwned;
	public bool hidden;

	// entry: folder,layer,theme,price,owned at start (1 or 0),hidden in the mall (1 or 0)
	public void CreateFromString(string entry, string categoryName)
	{
		string[] words = entry.Split(',');
		// Given the entry "red,Shirt,Casual,50,0,1" in category "Tops", the item gets path
		// "Tops/red", a thumbnail from "Tops/red/thumbnail", price 50, not owned, and hidden.
		path = categoryName + "/" + words[0];
		layer = (ClothingLayer)Enum.Parse(typeof(ClothingLayer), words[1]);
		theme = (ClothingTheme)Enum.Parse(typeof(ClothingTheme), words[2]);
		price = int.Parse(words[3]);
		playerOwned = words[4] == "1";
		hidden = words[5] == "1";
		thumbnail = ResourceLoader.ReadImage(path + "/thumbnail");
	}
}
