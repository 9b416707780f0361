// What Style Girl's Unity scene holds, built in code (Unity would load it from the scene file): the controller's
// GameObject with every serialized field wired, on a new run of the engine stand-in.
using UnityEngine;

public static class Scene
{
	// Builds the scene and runs frames, a second each, until the game has loaded.
	public static StyleGirlController Start()
	{
		// Build resets the engine first, so nothing from an earlier run survives; the loop then
		// runs whole one-second frames until no coroutine is left.
		StyleGirlController game = Build();
		// A do-while runs at least one frame even with no coroutine yet, because Start reaches the
		// new MonoBehaviours only inside Engine.Frame; a routine waiting on WaitForSeconds(3)
		// keeps Busy true for about three more frames.
		do
		{
			Engine.Frame(1f);
		}
		while (Engine.Busy);
		return game;
	}

	public static StyleGirlController Build()
	{
		// Reset must come before any AddComponent, since AddComponent registers each MonoBehaviour
		// with the engine and Reset empties that list, the coroutines, Time.time and PlayerPrefs.
		Engine.Reset();
		StyleGirlController game = Add<StyleGirlController>("Style Girl");
		game.MainMenuShowHide = Panel("Main menu", true);
		game.MoneyShowHide = Panel("Money", true);
		// The display goes on the Money panel's own GameObject, so showing or hiding that panel
		// also covers the amount.
		game.moneyDisplay = Money(game.MoneyShowHide.gameObject);
		game.CategoryShowHide = Panel("Categories", false);
		game.SelectionShowHide = Panel("Selection", false);
		game.MissionListShowHide = Panel("Mission list", false);
		game.MissionBoxShowHide = Panel("Mission box", false);
		game.missionBox = game.MissionBoxShowHide.gameObject.AddComponent<MissionBox>();
		game.missionBox.descriptionText = Add<SpriteText>("mission description");
		game.MissionThemeText = Add<SpriteText>("mission theme");
		game.MissionInProgressShowHide = Panel("Mission in progress", false);
		game.MissionResultsShowHide = Panel("Mission results", false);
		game.ScoreProgressBar = Add<UIProgressBar>("score");
		game.JudgeQuotes = new SpriteText[] { Add<SpriteText>("judge 1"), Add<SpriteText>("judge 2"), Add<SpriteText>("judge 3") };
		game.MissionWinnings = Money(new GameObject("winnings"));
		game.SlotMachineShowHide = Panel("Daily bonus", false);
		game.BuyMoneyListShowHide = Panel("Buy money", false);
		game.ImageViewShowHide = Panel("Image view", false);
		game.NewGiftPopUpWindow = Add<ZALLELOR_PopUpWindow>("Gift pop-up");
		// Popup writes its message through GetComponent<SpriteText>, so this SpriteText must sit
		// on the pop-up's own GameObject.
		game.NewGiftPopUpWindow.gameObject.AddComponent<SpriteText>();
		// SetActive only prints "Gift pop-up hidden"; the window's behaviour still gets Start and
		// Update each frame.
		game.NewGiftPopUpWindow.gameObject.SetActive(false);
		game.questionBox = Add<QuestionBox>("Question box");
		game.questionBox.questionText = Add<SpriteText>("question");
		game.questionBox.thumbnail = Add<ZALLELOR_MakePlane>("question thumbnail");
		game.questionBox.yesButton = new GameObject("yes button");
		game.questionBox.gameObject.SetActive(false);

		game.CategoryList = Add<UIScrollList>("category list");
		game.SelectionList = Add<UIScrollList>("selection list");
		game.MissionList = Add<UIScrollList>("mission list");
		// Both fields point to one list, so items added through either appear in the other.
		game.MissionScroller = game.MissionList;

		game.BackgroundView = Add<ZALLELOR_MakePlane>("Background");
		game.BaseView = Figure("Girl");
		game.BaseImageList = game.BaseView.GetComponent<ImageList>();
		// With this folder, ImageList.Load reads Resources textures "Girl/0", "Girl/1" and so on
		// until a number is missing.
		game.BaseImageList.fileFolderName = "Girl/";
		game.BaseAnimation = game.BaseView.GetComponent<ImageListAnimation>();
		// Five slots, one per ClothingLayer value; the loop casts each index, so slot 2 becomes
		// the figure named "Pants". Their ImageList folders stay "" here.
		game.ViewLayers = new ZALLELOR_MakePlane[5];
		game.ViewImageLists = new ImageList[5];
		game.ViewAnimations = new ImageListAnimation[5];
		for (int i = 0; i < 5; i++)
		{
			game.ViewLayers[i] = Figure(((ClothingLayer)i).ToString());
			game.ViewImageLists[i] = game.ViewLayers[i].GetComponent<ImageList>();
			game.ViewAnimations[i] = game.ViewLayers[i].GetComponent<ImageListAnimation>();
		}
		// Made in code rather than loaded, so a renderer that takes it prints "shows blank".
		game.blank = new Texture2D { name = "blank" };

		// Object.Instantiate copies every GameObject or Component reachable from a prefab's
		// fields, so the name, thumbnail and price parts wired below are duplicated with each
		// copy, though each sits on its own GameObject.
		CategoryListButton category = Add<CategoryListButton>("category");
		category.nameField = Add<SpriteText>("category name");
		category.thumbnail = Add<ZALLELOR_MakePlane>("category thumbnail").gameObject;
		game.CategoryItemPrefab = category.gameObject;
		SelectionListButton item = Add<SelectionListButton>("item");
		item.nameField = Add<SpriteText>("item name");
		item.thumbnail = Add<ZALLELOR_MakePlane>("item thumbnail").gameObject;
		item.moneyDisplay = Money(new GameObject("item price"));
		// The price starts hidden; MoneyDisplay.Show brings it back.
		item.moneyDisplay.gameObject.SetActive(false);
		item.appKey = new GameObject("item app key");
		game.SelectionItemPrefab = item.gameObject;
		MissionButton mission = Add<MissionButton>("mission");
		mission.button = mission.gameObject.AddComponent<UIButton>();
		mission.nameText = Add<SpriteText>("mission name");
		mission.numberText = Add<SpriteText>("mission number");
		mission.timeText = Add<SpriteText>("mission time");
		game.MissionItemPrefab = mission.gameObject;

		game.CrossPromote = true;
		return game;
	}

	static T Add<T>(string name) where T : Component, new()
	{
		// Every part gets its own GameObject, and a MonoBehaviour added here receives Start on the
		// next frame.
		return new GameObject(name).AddComponent<T>();
	}

	static ZALLELOR_ShowHideElement Panel(string name, bool shown)
	{
		ZALLELOR_ShowHideElement panel = Add<ZALLELOR_ShowHideElement>(name);
		// The starting state shows up only as a printed "name shown" or "name hidden" line.
		panel.gameObject.SetActive(shown);
		return panel;
	}

	static MoneyDisplay Money(GameObject display)
	{
		// MoneyDisplay.SetValue looks this SpriteText up on the same GameObject, so it has to be
		// added first.
		display.AddComponent<SpriteText>();
		return display.AddComponent<MoneyDisplay>();
	}

	// A plane with the ImageList and the ImageListAnimation that play on it.
	static ZALLELOR_MakePlane Figure(string name)
	{
		// ImageListAnimation finds both the ImageList and the renderer through GetComponent, so
		// all three share this GameObject. No Renderer is added here; ZALLELOR_MakePlane.SetFrame
		// adds one.
		ZALLELOR_MakePlane plane = Add<ZALLELOR_MakePlane>(name);
		plane.gameObject.AddComponent<ImageList>();
		plane.gameObject.AddComponent<ImageListAnimation>();
		return plane;
	}
}
