/*
 * Runs a dress-up game: it loads clothing categories and missions from text resources, lets the
 * player browse a wardrobe or a shop, layer clothing onto an animated model, and play themed
 * photo-shoot missions that are scored and paid out at most once per calendar day each. Menu
 * buttons call the public methods, which swap visible panels and record the active screen in
 * currentMenu so later handlers can branch on it. Start loads missions, then coroutines load the
 * categories and the base model; LoadGame runs only after the categories exist, because saved
 * purchases and equipped items index into them. Money, purchases, mission dates, equipped items,
 * progress and prize flags are written as pipe-separated lines by SaveGame and read back by
 * LoadGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using JsonFx.Json;

public class StyleGirlController : MonoBehaviour
{
	[SerializeField] public GameObject CategoryItemPrefab = null;
	[SerializeField] public GameObject SelectionItemPrefab = null;
	[SerializeField] public GameObject MissionItemPrefab = null;
	[SerializeField] public ZALLELOR_ShowHideElement MainMenuShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement MoneyShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement CategoryShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement SelectionShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement MissionListShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement MissionBoxShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement MissionInProgressShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement MissionResultsShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement SlotMachineShowHide = null;
	[SerializeField] public ZALLELOR_ShowHideElement BuyMoneyListShowHide = null;
	[SerializeField] public ZALLELOR_PopUpWindow NewGiftPopUpWindow = null;
	[SerializeField] public UIProgressBar ScoreProgressBar = null;
	[SerializeField] public UIScrollList MissionScroller = null;
	[SerializeField] public SpriteText MissionThemeText = null;
	[SerializeField] public ZALLELOR_ShowHideElement ImageViewShowHide = null;
	[SerializeField] public UIScrollList CategoryList = null;
	[SerializeField] public UIScrollList SelectionList = null;
	[SerializeField] public UIScrollList MissionList = null;
	[SerializeField] public ZALLELOR_MakePlane BackgroundView = null;
	[SerializeField] public ZALLELOR_MakePlane BaseView = null;
	[SerializeField] public ImageList BaseImageList = null;
	[SerializeField] public ImageListAnimation BaseAnimation = null;
	/// <summary>
	/// These three arrays are indexed by the integer value of ClothingLayer, so their entries must
	/// follow the enum's order.
	/// </summary>
	[SerializeField] public ZALLELOR_MakePlane[] ViewLayers = null;
	[SerializeField] public ImageList[] ViewImageLists = null;
	[SerializeField] public ImageListAnimation[] ViewAnimations = null;

	[SerializeField] public GameObject playHaven = null;
	[SerializeField] public MoneyDisplay moneyDisplay = null;
	[SerializeField] public QuestionBox questionBox = null;
	[SerializeField] public MissionBox missionBox = null;
	[SerializeField] public Texture2D blank = null;
	public bool CrossPromote = false;

	// data
	public List<Category> categories = new List<Category>();

	// state
	private int currentPose = 0;
	/// <summary>
	/// ChangePose cycles currentPose through 0 to maxPose and then wraps back to 0.
	/// </summary>
	private int maxPose = 2;
	private int currentCategory = 0;
	/// <summary>
	/// Set by BeginMission and read by FinishMission to pick the theme and to scale the winnings.
	/// </summary>
	private int CurrentMissionID = 0;
	/// <summary>
	/// Tracks which screen is active; MoneyClicked, BackToMenuButton, CategoryClicked and
	/// OnApplicationPause branch on it.
	/// </summary>
	private MenuEnum currentMenu = MenuEnum.Main;
	private int currentPoseAnimation = 0;
	/// <summary>
	/// One past the highest completed mission index; buttons with an index up to this value count
	/// as unlocked.
	/// </summary>
	private int FarthestMission = 0;
	/// <summary>
	/// Loaded once in LoadFiles and used as the background while the Mall is shown.
	/// </summary>
	private Texture2D changingRoom;
	/// <summary>
	/// Saved as the cp entry; once it is 1, the gift popup is not shown again.
	/// </summary>
	private int cross_promoting_gift_received = 0;

	/// <summary>
	/// Three quote slots filled by FinishMission: 0 judges the top, 1 the bottom and 2 the shoes.
	/// </summary>
	[SerializeField] public SpriteText[] JudgeQuotes;

	public MoneyDisplay MissionWinnings;

	/// <summary>
	/// One date string per mission, sized to Missions.Count in LoadGame; a null or unparsable entry
	/// means the mission was never played.
	/// </summary>
	private string[] LastMissionTimes;

	// money
	private int PlayerMoney = 10000;

	public bool admob_instead_of_playhaven = true;

	/// <summary>
	/// Saves whenever this component is disabled, so progress persists when the object is
	/// deactivated or destroyed.
	/// </summary>
	void OnDisable()
	{
		SaveGame();
	}

	public void ClickCrossPromote()
	{
		// Android opens one store page; every other platform opens the other.
		if(Application.platform == RuntimePlatform.Android)
		{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stylegirlsfriend");
		}
		else
		{
				Application.OpenURL("https://itunes.apple.com/us/app/style-girls-friend/id000000000?mt=8");
		}
	}

	void Update()
	{
		// On Android the back key arrives as Escape, so it quits the app.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// ClearList empties the list first, so calling this again rebuilds the list instead of adding
	/// duplicates.
	/// </summary>
	public void PopulateCategoryList()
	{
		CategoryList.ClearList(true);
		for(int i=0;i<categories.Count;i++)
		{
			AddCategoryItem(i);
		}
	}

	/// <summary>
	/// Shop mode passes false and lists unowned items, skipping hidden ones; wardrobe mode passes
	/// true and lists owned items even if they are hidden. currentCategory must be set first,
	/// because AddSelectionItem reads it.
	/// </summary>
	public void PopulateSelectionList(int sID, bool playerOwned)
	{
		currentCategory = sID;
		SelectionList.ClearList(true);
		for(int i=0;i<categories[sID].clothes.Count;i++)
		{
			if(categories[sID].clothes[i].playerOwned == playerOwned)
			{
				if(playerOwned || !categories[sID].clothes[i].hidden)
					AddSelectionItem (i);
			}
		}
	}
	
	/// <summary>
	/// Saved as pi entries; LoadGame uses them to set playerOwned again.
	/// </summary>
	public List<ClothingItemID> purchasedItems = new List<ClothingItemID>();

	public List<MissionDefinition> Missions = new List<MissionDefinition>();

	/// <summary>
	/// Filled in mission order by LoadMissions, so a button's index equals its mission ID.
	/// </summary>
	public List<MissionButton> MissionButtons = new List<MissionButton>();
	
	void AddMissionItem(MissionDefinition missionDefinition, int missionID)
	{
		GameObject newItem = (GameObject)Instantiate(MissionItemPrefab, Vector3.zero, Quaternion.identity);
		MissionButton missionButton = newItem.GetComponent<MissionButton>();
	    missionButton.controller = this;
		missionButton.MissionID = missionID;
		missionButton.nameText.Text = missionDefinition.name;
		// Displays a 1-based number, so mission 0 shows as "1.".
		missionButton.numberText.Text = (missionID+1)+".";
		MissionList.AddItem(newItem);
		MissionButtons.Add(missionButton);
	}

	void AddSelectionItem(int sID)
	{
		GameObject newItem = (GameObject)Instantiate(SelectionItemPrefab, Vector3.zero, Quaternion.identity);
		SelectionListButton buttonItem = newItem.GetComponent<SelectionListButton>();
		buttonItem.nameField.Text = "";
		buttonItem.myList = this;
		buttonItem.sID = sID;
		buttonItem.SetAppKey(false);
		ZALLELOR_MakePlane setThePlane = buttonItem.thumbnail.GetComponent<ZALLELOR_MakePlane>();
		setThePlane.SetFrame(0);
		// sID here is an index into the clothes of currentCategory, not into the category list.
		buttonItem.thumbnail.renderer.material.mainTexture = categories[currentCategory].clothes[sID].thumbnail;
		// The price tag appears only for unowned items, meaning only in the shop view.
		if(!categories[currentCategory].clothes[sID].playerOwned)
		{
			buttonItem.moneyDisplay.Show();
			buttonItem.moneyDisplay.SetValue(categories[currentCategory].clothes[sID].price);
		}
		SelectionList.AddItem(newItem);
	}

	void AddCategoryItem(int sID)
	{
		GameObject newItem = (GameObject)Instantiate(CategoryItemPrefab, Vector3.zero, Quaternion.identity);
		CategoryListButton buttonItem = newItem.GetComponent<CategoryListButton>();
		buttonItem.nameField.Text = categories[sID].name;
		buttonItem.myList = this;
		buttonItem.sID = sID;
		ZALLELOR_MakePlane setThePlane = buttonItem.thumbnail.GetComponent<ZALLELOR_MakePlane>();
		setThePlane.SetFrame(0);
		buttonItem.thumbnail.renderer.material.mainTexture = categories[sID].thumbnail;
		CategoryList.AddItem(newItem);
	}

	/// <summary>
	/// Shows the mission brief and loads its background image; unloading unused assets afterwards
	/// releases the texture of the previous background.
	/// </summary>
	public void BeginMission(int MissionID)
	{
		MissionBoxShowHide.Show ();
		MissionListShowHide.Hide ();
		
		CurrentMissionID = MissionID;
		missionBox.descriptionText.Text = Missions [MissionID].description;
		MissionThemeText.Text = Missions [MissionID].themeText;
		BackgroundView.renderer.material.mainTexture = ResourceLoader.ReadImage(Missions [MissionID].imagePath);
		Resources.UnloadUnusedAssets ();
	}

	public void ContinueMission()
	{
		MissionBoxShowHide.Hide ();
		MissionInProgressShowHide.Show ();
		MoneyShowHide.Hide ();
		CategoryShowHide.Show ();
	}

	/// <summary>
	/// Returns the theme of the first equipped item on the given layer as an int, or -1 if nothing
	/// is worn there, which FinishMission treats as a missing piece.
	/// </summary>
	public int GetLayerTheme(ClothingLayer layer)
	{
		for (int i = 0 ; i < EquippedClothing.Count;i++)
		{
			if(categories[EquippedClothing[i].category].clothes[EquippedClothing[i].index].layer == layer)
			{
				return (int)categories[EquippedClothing[i].category].clothes[EquippedClothing[i].index].theme;
			}
		}
		return -1;
	}



	public void MenuDailyBonus()
	{
		currentMenu = MenuEnum.DailyBonus;
		MainMenuShowHide.Hide();
		SlotMachineShowHide.Show ();
	}

	/// <summary>
	/// Returns to the main menu after the results screen, stopping the countdown coroutine started
	/// by name in MenuPhotoshoot and showing an interstitial ad.
	/// </summary>
	public void MissionOverConfirm()
	{
		MissionResultsShowHide.Hide ();
		MainMenuShowHide.Show ();
		MoneyShowHide.Show ();
		currentMenu = MenuEnum.Main;
		BackgroundView.renderer.material.mainTexture = blank;
		StopCoroutine("Clock");

		QFAdvertising.ShowInterstitial();
	}
	
	
	public void MenuHome()
	{
		currentMenu = MenuEnum.Home;
		BackgroundView.renderer.material.mainTexture = blank;
		CategoryShowHide.Show();
		MoneyShowHide.Hide();
		MainMenuShowHide.Hide();

	}

	public void MenuMall()
	{
		currentMenu = MenuEnum.Mall;
		BackgroundView.renderer.material.mainTexture = changingRoom;
		CategoryShowHide.Show();
		MainMenuShowHide.Hide ();
	}
	
	public void MenuPhotoshoot()
	{
		currentMenu = MenuEnum.Photoshoot;
		MainMenuShowHide.Hide ();
		MissionListShowHide.Show ();
		
		// A mission is playable only if its daily cooldown has passed and it is unlocked;
		// completing mission 0 sets FarthestMission to 1, which unlocks mission 1.
		for(int i =0; i < MissionButtons.Count; i++ )
		{
			Debug.Log("farthest spin "+FarthestMission);
			if(CanSpin(i) && i <= FarthestMission)
			{
				Debug.Log ("i "+i);
				MissionButtons[i].button.controlIsEnabled = true;
				MissionButtons[i].timeText.Text = string.Empty;
			}
			else
			{
				MissionButtons[i].button.controlIsEnabled = false;
			}
		}
		// PreClock fills the countdown text at once, so locked buttons don't stay blank until the
		// coroutine's first tick; Clock is started by name so StopCoroutine("Clock") in the back
		// handlers can stop it.
		PreClock ();
		MissionScroller.ScrollToItem (0,0.1f,EZAnimation.EASING_TYPE.SinusoidalInOut);
		StartCoroutine ("Clock");
	}

	/// <summary>
	/// Hides whichever panel belongs to the current screen before switching to the buy-money list;
	/// from any other screen, only the buy list is shown.
	/// </summary>
	public void MoneyClicked()
	{
		if(currentMenu == MenuEnum.Mall)
		{
			CategoryShowHide.Hide ();
		}
		else if (currentMenu == MenuEnum.DailyBonus)
		{
			SlotMachineShowHide.Hide();
		}
		else if (currentMenu == MenuEnum.Main)
		{
			MainMenuShowHide.Hide ();
		}
		currentMenu = MenuEnum.BuyMoney;
		BuyMoneyListShowHide.Show ();
	}
	
	public void BackFromPhotoshootButton()
	{
		MainMenuShowHide.Show ();
		MissionListShowHide.Hide ();
		currentMenu = MenuEnum.Main;
		StopCoroutine("Clock");
	}
	
	/// <summary>
	/// During a mission currentMenu is still Photoshoot, so leaving from there also hides the
	/// in-progress panel and stops the countdown.
	/// </summary>
	public void BackToMenuButton()
	{
		if(currentMenu == MenuEnum.BuyMoney)
		{
			BuyMoneyListShowHide.Hide();
		}
		else
		{
			CategoryShowHide.Hide();	
		}
		
		MainMenuShowHide.Show();
		MoneyShowHide.Show();
		BackgroundView.renderer.material.mainTexture = blank;
		if(currentMenu == MenuEnum.Photoshoot)
		{
			MissionInProgressShowHide.Hide();
			StopCoroutine("Clock");
		}
		currentMenu = MenuEnum.Main;
	}
	public void BackFromDailyBonus()
	{
		MainMenuShowHide.Show ();
		SlotMachineShowHide.Hide ();
		currentMenu = MenuEnum.Main;
	}
	
	public void BackButton()
	{
		CategoryShowHide.Show();
		SelectionShowHide.Hide();
	}
	
	/// <summary>
	/// In the Mall, a category opens the shop, which lists unowned items; from any other screen, it
	/// opens the wardrobe of owned items.
	/// </summary>
	public void CategoryClicked(int sID)
	{
		if(currentMenu == MenuEnum.Mall)
		{
			PopulateSelectionList(sID, false);
		}
		else
		{
			PopulateSelectionList(sID, true);			
		}


		CategoryShowHide.Hide();
		SelectionShowHide.Show();
	}

	void LoadMissions()
	{
		string missionsString = ResourceLoader.ReadData("Missions");
		// Splits the text on newline characters, and each piece becomes one MissionDefinition, so
		// the file's line order sets the mission IDs.
		string[] Lines = missionsString.Split("\n"[0]);
		Debug.Log ("Missions Lines: "+Lines.Length);
		foreach (string line in Lines)
		{
			Missions.Add ( new MissionDefinition(line));
		}
		for(int i=0;i<Missions.Count;i++)
		{
			Debug.Log ("add mission item "+i);
			AddMissionItem(Missions[i],i);
		}
	}

	/// <summary>
	/// Scores the outfit against the mission theme through three judges: the top, the bottom and
	/// the shoes. Each judge changes score by at most one from a base of 2, so the raw score runs
	/// from -1 to 5. A theme with none of the five branches below leaves score at 2 and the quotes
	/// with their previous text.
	/// </summary>
	public void FinishMission()
	{
		MissionResultsShowHide.Show ();
		MissionInProgressShowHide.Hide ();
		SelectionShowHide.Hide ();
		CategoryShowHide.Hide ();
		
		int score = 2;
		int ShirtTheme= GetLayerTheme (ClothingLayer.Shirt);
		int DressTheme = GetLayerTheme (ClothingLayer.Dress);
		int PantsTheme = GetLayerTheme (ClothingLayer.Pants); 
		int SkirtTheme = GetLayerTheme (ClothingLayer.Skirt);		
		int ShoeTheme = GetLayerTheme (ClothingLayer.Shoes);
		
		// Casual shoots don't penalize bare feet: missing shoes only sets a quote and leaves score
		// unchanged.
		if (Missions [CurrentMissionID].theme == ClothingTheme.Casual) 
		{
			if(ShirtTheme == -1 && DressTheme == -1)
			{
				JudgeQuotes[0].Text = "Why isn't she wearing a top?";
				score--;
			}
			else if(ShirtTheme == (int)ClothingTheme.Casual) 
			{
				JudgeQuotes [0].Text = "I love that shirt! Nice choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Casual) 
			{
				JudgeQuotes [0].Text = "I love that dress! It suits her well.";
				score++;
			}
			else
			{
				JudgeQuotes [0].Text = "I don't think this outfit fits the theme...";
				score--;
			}
			if(PantsTheme == -1 && DressTheme == -1 && SkirtTheme == -1)
			{
				JudgeQuotes[1].Text = "No pants, no skirt, no dress!?";
				score--;
			}
			else if(PantsTheme == (int)ClothingTheme.Casual) 
			{
				JudgeQuotes [1].Text = "Those pants were an excellent choice.";
				score++;
			} 
			else if (SkirtTheme == (int)ClothingTheme.Casual) 
			{
				JudgeQuotes [1].Text = "That skirt was a good choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Casual)
			{
				JudgeQuotes [1].Text = "That was a good choice.";
				score++;
			}
			else
			{
				JudgeQuotes [1].Text = "This outfit, as a whole, doesn't work for me.";
				score--;
			}
			if(ShoeTheme == -1)
			{
				JudgeQuotes[2].Text = "No shoes is ok... but casual shoes would be better.";
			}
			else if(ShoeTheme == (int)ClothingTheme.Casual) 
			{
				JudgeQuotes [2].Text = "Those shoes look so comfy! I love it.";
				score++;
			} 
			else
			{
				JudgeQuotes [2].Text = "Those shoes are too formal, not right for this theme.";
				score--;
			}		
		}
		else if (Missions [CurrentMissionID].theme == ClothingTheme.Country) 
		{
			if(ShirtTheme == -1 && DressTheme == -1)
			{
				JudgeQuotes[0].Text = "Why isn't she wearing a top?";
				score--;
			}
			else if(ShirtTheme == (int)ClothingTheme.Country) 
			{
				JudgeQuotes [0].Text = "I love that shirt! Nice choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Country) 
			{
				JudgeQuotes [0].Text = "I love that outfit! It suits her well.";
				score++;
			}
			else
			{
				JudgeQuotes [0].Text = "I don't think this outfit fits the theme...";
				score--;
			}
			if(PantsTheme == -1 && DressTheme == -1 && SkirtTheme == -1)
			{
				JudgeQuotes[1].Text = "No pants, no skirt, no dress!?";
				score--;
			}
			else if(PantsTheme == (int)ClothingTheme.Country) 
			{
				JudgeQuotes [1].Text = "Those pants were an excellent choice.";
				score++;
			} 
			else if (SkirtTheme == (int)ClothingTheme.Country) 
			{
				JudgeQuotes [1].Text = "That skirt was a good choice.";
				score++;
			} 
			else if(DressTheme == (int)ClothingTheme.Country)
			{
				JudgeQuotes [1].Text = "That was a good choice.";
				score++;
			}
			else
			{
				JudgeQuotes [1].Text = "This outfit, as a whole, doesn't work for me.";
				score--;
			}
			if(ShoeTheme == -1)
			{
				JudgeQuotes[2].Text = "She should be wearing shoes!";
				score--;
			}
			else if(ShoeTheme == (int)ClothingTheme.Casual || ShoeTheme == (int)ClothingTheme.Country)
			{
				JudgeQuotes [2].Text = "Those shoes look so comfy! I love it.";
				score++;
			} 
			else
			{
				JudgeQuotes [2].Text = "Those shoes are too formal, not right for this theme.";
				score--;
			}	
		}
		else if (Missions [CurrentMissionID].theme == ClothingTheme.Southern) 
		{
			if(ShirtTheme == -1 && DressTheme == -1)
			{
				JudgeQuotes[0].Text = "Why isn't she wearing a top?";
				score--;
			}
			else if(ShirtTheme == (int)ClothingTheme.Southern) 
			{
				JudgeQuotes [0].Text = "Great top! Nice choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Southern) 
			{
				JudgeQuotes [0].Text = "I love that outfit! It suits her well.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [0].Text = "It's a decent outfit, but it could be better.";
			}
			else if(ShirtTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [0].Text = "It's a decent top, but it could be better.";
				score++;
			}
			else
			{
				JudgeQuotes [0].Text = "I don't think this outfit fits the theme...";
				score--;
			}
			if(PantsTheme == -1 && DressTheme == -1 && SkirtTheme == -1)
			{
				JudgeQuotes[1].Text = "No pants, no skirt, no dress!?";
				score--;
			}
			else if(PantsTheme == (int)ClothingTheme.Southern) 
			{
				JudgeQuotes [1].Text = "Those pants were an excellent choice.";
				score++;
			} 
			else if (SkirtTheme == (int)ClothingTheme.Southern) 
			{
				JudgeQuotes [1].Text = "That skirt is perfect!";
				score++;
			}
			else if(SkirtTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [1].Text = "The skirt is ok, but could be better!";
				score++;
			} 
			else if(DressTheme == (int)ClothingTheme.Southern)
			{
				JudgeQuotes [1].Text = "That was a good choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Formal) 
			{
				JudgeQuotes [1].Text = "The dress is ok, but could be better.";
			}
			else
			{
				JudgeQuotes [1].Text = "This outfit, as a whole, doesn't work for me.";
				score--;
			}
			if(ShoeTheme == -1)
			{
				JudgeQuotes[2].Text = "No shoes!? Not acceptable";
				score--;
			}
			else if(ShoeTheme == (int)ClothingTheme.Southern) 
			{
				JudgeQuotes [2].Text = "Great shoes! I love it.";
				score++;
			} 
			else if(ShoeTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [2].Text = "The shoes are ok, but you could have fit the theme better...";
			}
			else
			{
				JudgeQuotes [2].Text = "Those shoes are too casual, not right for this shoot.";
				score--;
			}
		}
		else if (Missions [CurrentMissionID].theme == ClothingTheme.Club) 
		{
			if(ShirtTheme == -1 && DressTheme == -1)
			{
				JudgeQuotes[0].Text = "Why isn't she wearing a top?";
				score--;
			}
			else if(ShirtTheme == (int)ClothingTheme.Club) 
			{
				JudgeQuotes [0].Text = "Great top! Nice choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Club) 
			{
				JudgeQuotes [0].Text = "I love that outfit! It suits her well.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [0].Text = "It's a decent outfit, but it could be better.";
			}
			else if(ShirtTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [0].Text = "It's a decent top, but it could be better.";
				score++;
			}
			else
			{
				JudgeQuotes [0].Text = "I don't think this outfit fits the theme...";
				score--;
			}
			if(PantsTheme == -1 && DressTheme == -1 && SkirtTheme == -1)
			{
				JudgeQuotes[1].Text = "No pants, no skirt, no dress!?";
				score--;
			}
			else if(PantsTheme == (int)ClothingTheme.Club) 
			{
				JudgeQuotes [1].Text = "Those pants were an excellent choice.";
				score++;
			} 
			else if (SkirtTheme == (int)ClothingTheme.Club) 
			{
				JudgeQuotes [1].Text = "That skirt is great!";
				score++;
			}
			else if(SkirtTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [1].Text = "The skirt is ok, but could be better!";
				score++;
			} 
			else if(DressTheme == (int)ClothingTheme.Club)
			{
				JudgeQuotes [1].Text = "That was a good choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Formal) 
			{
				JudgeQuotes [1].Text = "The dress is ok, but could be better.";
			}
			else
			{
				JudgeQuotes [1].Text = "This outfit doesn't work for me, sorry.";
				score--;
			}
			if(ShoeTheme == -1)
			{
				JudgeQuotes[2].Text = "No shoes!? Not acceptable";
				score--;
			}
			else if(ShoeTheme == (int)ClothingTheme.Club) 
			{
				JudgeQuotes [2].Text = "Great shoes! I love it.";
				score++;
			} 
			else if(ShoeTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [2].Text = "The shoes aren't bad...";
			}
			else
			{
				JudgeQuotes [2].Text = "Those shoes aren't right for this shoot.";
				score--;
			}
				
		}
		else if (Missions [CurrentMissionID].theme == ClothingTheme.Office) 
		{
			if(ShirtTheme == -1 && DressTheme == -1)
			{
				JudgeQuotes[0].Text = "Why isn't she wearing a top?";
				score--;
			}
			else if(ShirtTheme == (int)ClothingTheme.Office) 
			{
				JudgeQuotes [0].Text = "Great top! Nice choice.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Office) 
			{
				JudgeQuotes [0].Text = "I love that outfit! It suits her well.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Club) 
			{
				JudgeQuotes [0].Text = "Not bad, but a bit inappropriate.";
			}
			else if(ShirtTheme == (int)ClothingTheme.Club)
			{
				JudgeQuotes [0].Text = "Not bad, but a bit inappropriate";
				score++;
			}
			else
			{
				JudgeQuotes [0].Text = "I don't think this outfit fits the theme...";
				score--;
			}
			if(PantsTheme == -1 && DressTheme == -1 && SkirtTheme == -1)
			{
				JudgeQuotes[1].Text = "No pants, no skirt, no dress!?";
				score--;
			}
			else if(PantsTheme == (int)ClothingTheme.Office) 
			{
				JudgeQuotes [1].Text = "Those pants were an excellent choice.";
				score++;
			} 
			else if (SkirtTheme == (int)ClothingTheme.Office) 
			{
				JudgeQuotes [1].Text = "That skirt is great!";
				score++;
			}
			else if(SkirtTheme == (int)ClothingTheme.Club)
			{
				JudgeQuotes [1].Text = "Not terrible, but not professional.";
				score++;
			} 
			else if(DressTheme == (int)ClothingTheme.Office) 
			{
				JudgeQuotes [1].Text = "Classy and professional dress.";
				score++;
			}
			else if(DressTheme == (int)ClothingTheme.Club) 
			{
				JudgeQuotes [1].Text = "Not terrible, but not professional.";
			}
			else
			{
				JudgeQuotes [1].Text = "This outfit doesn't work for me, sorry.";
				score--;
			}
			if(ShoeTheme == -1)
			{
				JudgeQuotes[2].Text = "No shoes!? Not acceptable";
				score--;
			}
			else if(ShoeTheme == (int)ClothingTheme.Office) 
			{
				JudgeQuotes [2].Text = "Great shoes! I love it.";
				score++;
			} 
			else if(ShoeTheme == (int)ClothingTheme.Formal)
			{
				JudgeQuotes [2].Text = "I like the shoes.";
				score++;
			}
			else
			{
				JudgeQuotes [2].Text = "Those shoes aren't right for this shoot.";
				score--;
			}
		}
		
		// Clamping keeps the bar value between 0 and 1; a raw score of -1, for example, becomes 0.
		if(score > 5)
		{
			score = 5;
		}

		if(score < 0)
		{
			score = 0;
		}

		ScoreProgressBar.Value = (float)score/5;


		// For example, score 3 on mission 0 gives 50 + 2000*3*0.6 = 3650, and on mission 1 gives
		// 50 + 7200 = 7250; a score of 0 still pays 50.
		int Winnings = (50 + (int)(2000 * score * ((CurrentMissionID +1) * 0.6f)));
		MissionWinnings.SetValue(Winnings);
		
		
		ChangePlayerMoney (Winnings);

		// Records today's date, so CanSpin turns the mission off until the next calendar day.
		RecordSpin (CurrentMissionID);

		// FarthestMission only grows, so replaying an earlier mission never locks later ones
		// again.
		if(CurrentMissionID+1 > FarthestMission)
		{
			FarthestMission = CurrentMissionID+1;
		}


		SaveGame ();
	}

	/// <summary>
	/// Hides the layer's animation, blanks its texture, and drops matching entries from
	/// EquippedClothing so GetLayerTheme and SaveGame no longer see them.
	/// </summary>
	void ClearLayer(ClothingLayer clothingLayer)
	{
		ViewAnimations[(int)clothingLayer].dontDraw = true;
		ViewLayers[(int)clothingLayer].renderer.material.mainTexture = blank;
		for (int i = 0; i < EquippedClothing.Count; i++)
		{
			if(categories [EquippedClothing [i].category].clothes [EquippedClothing [i].index].layer == clothingLayer)
			{
				EquippedClothing.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Starting from -1 makes the increment in ChangePose land on pose 0.
	/// </summary>
	void InitialPose()
	{
		currentPose = -1;
		ChangePose();
	}

	public void ChangePose()
	{
		currentPose ++;
		if(currentPose > maxPose)
		{
			currentPose = 0;
		}
		
		// The base and every clothing layer get the same StartAnimation arguments, so all layers
		// stay in step: pose 0 passes 0 and 4, pose 1 passes 5 and 5, and pose 2 passes 6 and 6.
		if(currentPose == 0)
		{
			BaseAnimation.StartAnimation(0,4,0.6f);
			for (int i=0;i<ViewAnimations.Length;i++)
			{
				ViewAnimations[i].StartAnimation(0,4,0.6f);
			}
		}
		else if(currentPose == 1)
		{
			BaseAnimation.StartAnimation(5,5,0.6f);
			for (int i=0;i<ViewAnimations.Length;i++)
			{
				ViewAnimations[i].StartAnimation(5,5,0.6f);
			}
		}
		else if(currentPose == 2)
		{
			BaseAnimation.StartAnimation(6,6,0.6f);
			for (int i=0;i<ViewAnimations.Length;i++)
			{
				ViewAnimations[i].StartAnimation(6,6,0.6f);
			}
		}
	}

	/// <summary>
	/// Used when restoring saved outfits; unlike SelectionClicked, it clears no conflicting layers
	/// and starts no purchase.
	/// </summary>
	public void EquipClothing(ClothingItemID cloth)
	{
		int index = (int)categories[cloth.category].clothes[cloth.index].layer;
		// The image folder is the item's path plus a slash; Load must follow, or the layer keeps
		// its previous images.
		ViewImageLists[index].fileFolderName = categories[cloth.category].clothes[cloth.index].path+"/";
		ViewImageLists[index].Load();
		
		ViewAnimations[index].dontDraw = false;
		ViewAnimations[index].forceUpdate();
		EquippedClothing.Add(cloth);
	}

	public List<ClothingItemID> EquippedClothing = new List<ClothingItemID>();
	
	/// <summary>
	/// Equips the clicked item from currentCategory after clearing the layers it conflicts with. A
	/// dress replaces shirt, pants and skirt; pants and skirts replace each other and any dress; a
	/// shirt replaces any dress. An unowned item is still shown as a preview, then the purchase
	/// dialog opens.
	/// </summary>
	public void SelectionClicked(int sID)
	{
		int index = (int)categories[currentCategory].clothes[sID].layer;
		if(index == (int)ClothingLayer.Dress)
		{
			ClearLayer(ClothingLayer.Dress);
			ClearLayer(ClothingLayer.Pants);
			ClearLayer(ClothingLayer.Shirt);
			ClearLayer(ClothingLayer.Skirt);
		}
		else if(index == (int)ClothingLayer.Pants)
		{
			ClearLayer(ClothingLayer.Pants);
			ClearLayer(ClothingLayer.Dress);
			ClearLayer(ClothingLayer.Skirt);		
		}
		else if(index == (int)ClothingLayer.Shirt)
		{
			ClearLayer(ClothingLayer.Shirt);
			ClearLayer(ClothingLayer.Dress);
		}
		else if(index == (int)ClothingLayer.Skirt)
		{
			ClearLayer(ClothingLayer.Skirt);
			ClearLayer(ClothingLayer.Pants);
			ClearLayer(ClothingLayer.Dress);
		}		
		else if(index == (int)ClothingLayer.Shoes)
		{
			ClearLayer(ClothingLayer.Shoes);
		}

		// Releases textures of the layers just cleared before new images are loaded.
		Resources.UnloadUnusedAssets ();

		ViewImageLists[index].fileFolderName = categories[currentCategory].clothes[sID].path+"/";
		ViewImageLists[index].Load();
		ViewAnimations[index].dontDraw = false;
		ViewAnimations[index].forceUpdate();


		ClothingItemID newItem = new ClothingItemID (currentCategory, sID);
		EquippedClothing.Add (newItem);

		
		if(!categories[currentCategory].clothes[sID].playerOwned)
		{
			// Remembers the previewed item, so PurchaseCancelled or PurchaseConfirmed can act on
			// it after the dialog closes.
			consideringPurchasing = new ClothingItemID(currentCategory ,sID);
			awaitingPurchase = true;
			SelectionShowHide.gameObject.SetActive (false);
			// A price equal to the balance counts as affordable.
			if(categories[currentCategory].clothes[sID].price <= PlayerMoney)
			{
				questionBox.ShowPurchase(categories[currentCategory].clothes[sID].price, categories[currentCategory].clothes[sID].thumbnail);
			}
			else
			{
				questionBox.CantAfford (
					categories[currentCategory].clothes[sID].price,categories[currentCategory].clothes[sID].thumbnail);
			}
		}
	}
	
	/// <summary>
	/// Only meaningful while a purchase dialog is open; it is overwritten on each unowned
	/// selection.
	/// </summary>
	ClothingItemID consideringPurchasing;
	bool awaitingPurchase = false;
	
	public void PurchaseCancelled()
	{
		awaitingPurchase = false;
		questionBox.Hide ();
		SelectionShowHide.gameObject.SetActive (true);
		// Cancelling removes the preview by clearing the whole layer of the item.
		ClearLayer (categories[consideringPurchasing.category].clothes[consideringPurchasing.index].layer);
	}
	
	public void PurchaseConfirmed()
	{
		awaitingPurchase = false;
		PlayerMoney-= categories[consideringPurchasing.category].clothes[consideringPurchasing.index].price;
		moneyDisplay.SetValue (PlayerMoney);
		questionBox.Hide ();
		SelectionShowHide.gameObject.SetActive (true);
		categories [consideringPurchasing.category].clothes [consideringPurchasing.index].playerOwned = true;
		// Repopulating the shop list with false removes the item just bought, since it is now
		// owned.
		PopulateSelectionList (consideringPurchasing.category, false);
		purchasedItems.Add (consideringPurchasing);
		SaveGame ();
	}
	
	public bool PlayerCanAfford(int price)
	{
		if (PlayerMoney >= price)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void ChangePlayerMoney(int delta)
	{
		PlayerMoney+= delta;
		moneyDisplay.SetValue (PlayerMoney);
	}
	
	/// <summary>
	/// LoadMissions runs first and synchronously, so Missions.Count is known when LoadGame later
	/// sizes LastMissionTimes inside the LoadFiles coroutine.
	/// </summary>
	void Start () 
	{
		LoadMissions ();
		StartCoroutine (LoadFiles ());
		StartCoroutine (LoadBase());
	}

	IEnumerator LoadBase()
	{
		BackgroundView.SetFrame(0);
		BackgroundView.renderer.material.mainTexture = blank;
		BaseView.SetFrame(0);
		BaseImageList.Load ();
		// Waits one frame after loading the base images before starting their animation.
		yield return null;
		BaseAnimation.StartAnimation();
		for(int i =0; i < ViewAnimations.Length;i++)
		{
			ViewLayers[i].SetFrame(0);
			ViewLayers[i].renderer.material.mainTexture = blank;
		}
		InitialPose();
	}

	public bool justshowedad = false;

	/// <summary>
	/// On each resume outside the buy-money screen, a PlayerPrefs counter counts up until it
	/// exceeds QFAdvertising.show_ads_interval; then an interstitial is shown and the counter
	/// resets. With an interval of 3, the counter reads 1, 2, 3 and 4 after four resumes, and the
	/// fifth shows the ad. If justshowedad is set, one resume is skipped and the flag is cleared.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause) 
		{
		}
		else
		{
			if(currentMenu == MenuEnum.BuyMoney)
			{
			}
			else
			if(justshowedad)
			{
				justshowedad = false;
			}
			else
			{
				if(PlayerPrefs.GetInt ("QFAdvert_AlreadyRan") > QFAdvertising.show_ads_interval)
				{
					QFAdvertising.ShowInterstitial();
					PlayerPrefs.SetInt ("QFAdvert_AlreadyRan", 0);
				}
				else
				{
					PlayerPrefs.SetInt ("QFAdvert_AlreadyRan", PlayerPrefs.GetInt ("QFAdvert_AlreadyRan") +1);
				}
			}
		}
	}
	
	/// <summary>
	/// Reads pipe-separated metadata lines: "category" lines start a new category with a name and a
	/// GUI thumbnail, and "file" lines add a clothing item to the most recent category. A file line
	/// before any category line would use index 0 of an empty list.
	/// </summary>
	IEnumerator LoadFiles()
	{
		int lastCat = 0;
		string Data = ResourceLoader.ReadData("Metadata");
		string[] Lines = Data.Split("\n"[0]);
		Debug.Log ("Metadata Lines: "+Lines.Length);
		foreach (string line in Lines )
		{
			string[] words = line.Split ('|');
			if(words[0] == "category")
			{
				Category newCat = new Category ();
				newCat.name = words[1];
				newCat.thumbnail = ResourceLoader.ReadImage("GUI/"+words[2]);
				categories.Add (newCat);
				lastCat = categories.Count -1;
			}
			else if(words[0] == "file")
			{
				ClothingItem newFile = new ClothingItem ();
				newFile.CreateFromString (words[1],categories[lastCat].name);
				categories[lastCat].clothes.Add (newFile);
			}
			
		}
		// Yields between stages to spread the loading across frames.
		yield return null;
		changingRoom = ResourceLoader.ReadImage ("Backgrounds/ChangingRoom");
		PopulateCategoryList();
		yield return null;
		
		// Must follow category loading, because saved pi and eq entries index into categories.
		LoadGame ();
		
		// The gift popup is shown once, and the flag is saved at once so it isn't shown again on
		// the next launch.
		if (CrossPromote && cross_promoting_gift_received < 1) 
		{
			NewGiftPopUpWindow.Popup("My friend, Lauri, sent me this great blouse!",true);
			cross_promoting_gift_received = 1;
			SaveGame();
		}
		
	}

    /// <summary>
    /// Builds the save as newline-separated records tagged mo, pi, mt, eq, fm, cp and pr, with
    /// fields split by pipes. LoadGame matches the records by tag, so their order in the file
    /// doesn't matter.
    /// </summary>
    public void SaveGame()
    {
		string newData = "mo|"+PlayerMoney+"\n";
		for(int i =0; i < purchasedItems.Count;i++)
		{
			newData += "pi|"+purchasedItems[i].category+"|"+purchasedItems[i].index +"\n";
		}
		for(int i =0; i < LastMissionTimes.Length;i++)
		{
			newData += "mt|"+i+"|"+LastMissionTimes[i] +"\n";
		}
		for(int i =0; i < EquippedClothing.Count;i++)
		{
			newData += "eq|"+EquippedClothing[i].category+"|"+EquippedClothing[i].index +"\n";
		}
		newData += "fm|"+FarthestMission +"\n";
		newData += "cp|"+cross_promoting_gift_received +"\n";

		// The prize flags are written as one line of three 0 or 1 values, for example "pr|1|0|0".
		newData+="pr|";
		if(PrizesAlreadyAwarded[0])
			newData+="1|";
		else
			newData+="0|";

		if(PrizesAlreadyAwarded[1])
			newData+="1|";
		else			
			newData+="0|";

		if(PrizesAlreadyAwarded[2])
			newData+="1\n";
		else
			newData+="0\n";

		FileUtility.WriteDataToFile("SaveGame",newData);
    }

    /// <summary>
    /// Resets LastMissionTimes and PrizesAlreadyAwarded, then applies each tagged line; lines with
    /// unknown tags are ignored. Restored eq entries go through EquipClothing, so their layers are
    /// loaded and drawn at once.
    /// </summary>
    public void LoadGame()
    {
		string data = FileUtility.ReadDataFromFile("SaveGame");
		LastMissionTimes = new string[Missions.Count];
		
		string[] Lines = data.Split("\n"[0]);
		PrizesAlreadyAwarded = new bool[3];


		foreach (string line in Lines )
		{
			string[] words = line.Split ('|');
			if(words[0] =="mo")
			{
				PlayerMoney = int.Parse (words[1]);
			}
			else
			if(words[0] =="cp")
			{
				cross_promoting_gift_received = int.Parse (words[1]);
			}
			else
			if(words[0] =="pi")
			{
				ClothingItemID newItem = new ClothingItemID(int.Parse (words[1]),int.Parse (words[2]));
				purchasedItems.Add (newItem);
				categories [newItem.category].clothes [newItem.index].playerOwned = true;
			}
			else
			if(words[0] =="mt")
			{
				int index = int.Parse (words[1]);
				// Mission time entries whose index is at or beyond the current mission count are
				// dropped.
				if(index < LastMissionTimes.Length){ //just in case number of missions changes
					LastMissionTimes[index] = words[2];
					}
			}
			else
			if(words[0] =="fm")
			{
				FarthestMission = int.Parse (words[1]);
			}
			else
			if(words[0] =="eq")
			{
				ClothingItemID newItem = new ClothingItemID(int.Parse (words[1]),int.Parse (words[2]));
				EquipClothing (newItem);
			}
			else
			if(words[0] =="pr")
			{
				if(int.Parse(words[1]) ==1)
					PrizesAlreadyAwarded[0] = true;

				if(int.Parse(words[2]) ==1)
					PrizesAlreadyAwarded[1] = true;
				if(int.Parse(words[3]) ==1)
					PrizesAlreadyAwarded[2] = true;
			}
		}
		moneyDisplay.SetValue(PlayerMoney);
    }
    
    /// <summary>
    /// Returns true if the mission has never been recorded or at least one full day has passed
    /// since the stored date. RecordSpin stores the date at midnight, so a mission recorded on day
    /// X reads 23:59 (Days 0) late that day, and becomes playable just after midnight (Days 1).
    /// </summary>
    public bool CanSpin(int missionID)
    {
		DateTime now = DateTime.Now;
		DateTime mission;
		bool success = DateTime.TryParse(LastMissionTimes[missionID],out mission);
		if(success)
		{
			TimeSpan midnightdiff = now-mission;
			if(midnightdiff.Days >=1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			Debug.Log ("first spin true");
			return true;
		}
    }

    public void RecordSpin(int missionID)
    {
		// Storing only the date part, midnight of today, makes the cooldown end at the next
		// midnight rather than 24 hours after play.
		LastMissionTimes[missionID] = DateTime.Now.Date.ToString();
    }

    /// <summary>
    /// Rebuilds the span from hours, minutes and seconds only, dropping fractions of a second; at
    /// 22:30:15.4 it returns 01:29:44.
    /// </summary>
    public TimeSpan GetTimeToMidnight()
    {
		DateTime tomorrow = DateTime.Now.Date.AddDays(1);
		// Get the difference from NOW and tomorrow (midnight).
		TimeSpan difference = tomorrow - DateTime.Now;
		return new TimeSpan(difference.Hours,difference.Minutes,difference.Seconds);
    }
    /// <summary>
    /// Fills in the countdown text at once, only on buttons that are unlocked but still on
    /// cooldown.
    /// </summary>
    void PreClock()
    {
		TimeSpan midnightdifference = GetTimeToMidnight();
		
		for(int i =0; i < MissionButtons.Count; i++ )
		{
			if(!MissionButtons[i].button.controlIsEnabled)
			{
				if(i <=	FarthestMission)
				{
					MissionButtons[i].timeText.Text = "Available again in "+midnightdifference.ToString();
				}
			}
		}
    }

	/// <summary>
	/// Three flags saved in the pr record; LoadGame recreates the array with all three false before
	/// reading it.
	/// </summary>
	public bool[] PrizesAlreadyAwarded;

    /// <summary>
    /// Counts down locally one second per tick, without rereading the clock, and updates the same
    /// buttons as PreClock. At zero it leaves the mission list, so opening it again recomputes
    /// which missions are available.
    /// </summary>
    IEnumerator Clock()
    {
		TimeSpan midnightdifference = GetTimeToMidnight();

		while (midnightdifference.TotalSeconds > 0) 
		{
			for(int i =0; i < MissionButtons.Count; i++ )
			{
				if(!MissionButtons[i].button.controlIsEnabled)
				{
					if(i <=	FarthestMission)
					{
						MissionButtons[i].timeText.Text = "Available again in "+midnightdifference.ToString();
					}
				}
			}
			yield return new WaitForSeconds(1f);
			midnightdifference = midnightdifference.Subtract(TimeSpan.FromSeconds(1));
		}
		BackFromPhotoshootButton();
    }
}
