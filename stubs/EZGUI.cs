// Stand-in for EZ GUI, the UI package for Unity that no registry serves: only the members that Style Girl calls.
// Nothing is drawn: a text or a bar prints a line when it is set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	private string text = "";

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			Console.WriteLine(gameObject.name + ": " + value);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	private float value;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = value;
			Console.WriteLine(gameObject.name + ": " + value);
		}
	}
}

public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
}

public class UIScrollList : MonoBehaviour
{
	private List<GameObject> items = new List<GameObject>();

	public int Count
	{
		get { return items.Count; }
	}

	public GameObject GetItem(int index)
	{
		return items[index];
	}

	public void ClearList(bool destroy)
	{
		items.Clear();
	}

	public void AddItem(GameObject item)
	{
		items.Add(item);
	}

	// Nothing is drawn, so there is nothing to scroll.
	public void ScrollToItem(int index, float scrollTime, EZAnimation.EASING_TYPE easing)
	{
	}
}

public class EZAnimation
{
	public enum EASING_TYPE
	{
		SinusoidalInOut
	}
}
