/*
 * Drives Style Girl through whole player actions on the shipped data and checks what gets printed,
 * the money, the save file and the controller's lists. Each test builds a new Game, which starts
 * the scene with a temporary save folder of its own and captures standard output. It then feeds in
 * lines as the example host would, and each line runs one frame of a second. Assertions read
 * either what one Game.Do call returned, so only that step's output counts, or Printed, which
 * holds everything since start. Tests that restart give a second Game the same save folder, which
 * is where saving and loading meet.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing a player does, on the shipped data. Tops: Tee (owned), Flannel 800, SilkBlouse (hidden);
// Dresses: Sundress (owned), Gown 12000; Bottoms: Jeans, Miniskirt (owned); Shoes: Sneakers (owned), Boots 1000.
public class PlayTests
{
	[Fact]
	public void StartLoadsMissionsAndCategoriesGivesANewPlayer10000AndShowsTheGiftOnce()
	{
		// The gift is shown once only: a second Game on the same save folder must print no gift
		// pop-up.
		Game game = new Game();
		Assert.Equal(5, game.controller.MissionList.Count);
		// MissionButtons counts from 0 while the shown number counts from 1, so entry 1 reads
		// "2.".
		Assert.Equal("Barn Dance", game.controller.MissionButtons[1].nameText.Text);
		Assert.Equal("2.", game.controller.MissionButtons[1].numberText.Text);
		Assert.Equal(new[] { "Tops", "Dresses", "Bottoms", "Shoes" }, game.controller.categories.Select(category => category.name));
		Assert.Equal(4, game.controller.CategoryList.Count);
		Assert.Equal("10000", game.Money);
		Assert.Contains("Girl shows Girl/0", game.Printed);
		Assert.Contains("Gift pop-up: My friend, Lauri, sent me this great blouse!", game.Printed);
		Assert.DoesNotContain("Gift pop-up:", new Game(game.saveFolder).Printed);
	}

	[Fact]
	public void HomeListsOwnedClothesAndWearsTheChosenOne()
	{
		Game game = new Game();
		// At Home only owned clothes are listed, so Tops (category 1) offers Tee alone.
		game.Do("MenuHome", "category 1");
		Assert.Equal(1, game.controller.SelectionList.Count);
		// The layer's texture is Tops/Tee/ followed by a frame number, so only that prefix is
		// matched.
		Assert.Contains("Shirt shows Tops/Tee/", game.Do("item 1"));
		Assert.Equal("Tops/Tee", game.Worn());
		Assert.Contains("Categories shown", game.Do("BackButton"));
		Assert.Contains("Main menu shown", game.Do("BackToMenuButton"));
	}

	[Fact]
	public void MallSellsWhatIsNotOwnedNorHidden()
	{
		Game game = new Game();
		Assert.Contains("Background shows Backgrounds/ChangingRoom", game.Do("MenuMall"));
		// The Mall leaves out the owned Tee and the hidden SilkBlouse, so Tops lists only Flannel
		// at 800.
		Assert.Contains("item price: 800", game.Do("category 1"));
		Assert.Equal(1, game.controller.SelectionList.Count);
		string screen = game.Do("item 1");
		Assert.Contains("Shirt shows Tops/Flannel/", screen);
		Assert.Contains("question: Buy this for 800?", screen);
		// Buying takes 800 from 10000, which leaves 9200. Flannel (category 0, index 1) becomes
		// owned and leaves the list, and the save gets pi|0|1 with those two indices.
		game.Do("PurchaseConfirmed");
		Assert.Equal("9200", game.Money);
		Assert.True(game.controller.categories[0].clothes[1].playerOwned);
		Assert.Equal(0, game.controller.SelectionList.Count);
		Assert.Contains("pi|0|1", game.Save);
	}

	[Fact]
	public void PhotoshootJudgesTheOutfitAgainstTheThemeAndPays()
	{
		Game game = new Game();
		game.Do("MenuPhotoshoot");
		Assert.Contains("mission theme: Theme: Casual", game.Do("mission 1"));
		// Tee, Jeans and Sneakers fit the Casual theme, which fills the bar to 1 and pays 6050, so
		// the money becomes 16050. The save then records mission index 0 with today's date.
		game.Do("ContinueMission", "category 1", "item 1", "category 3", "item 1", "category 4", "item 1");
		string screen = game.Do("FinishMission");
		Assert.Contains("judge 1: I love that shirt! Nice choice.", screen);
		Assert.Equal(1f, game.controller.ScoreProgressBar.Value);
		Assert.Equal("6050", game.controller.MissionWinnings.GetComponent<SpriteText>().Text);
		Assert.Equal("16050", game.Money);
		Assert.Contains("mt|0|" + DateTime.Now.Date, game.Save);
		Assert.Contains("interstitial ad shows", game.Do("MissionOverConfirm"));
		Assert.Contains("Main menu shown", game.Do("MenuPhotoshoot", "BackFromPhotoshootButton"));
	}

	[Fact]
	public void ChangePoseCyclesThePosesOfTheGirlAndWhatSheWears()
	{
		Game game = new Game();
		// The first ChangePose moves the girl and each worn layer from frame 0 to frame 5, and the
		// next one to 6.
		game.Do("MenuHome", "category 1", "item 1", "ChangePose");
		Assert.Equal("Girl/5", game.controller.BaseView.renderer.material.mainTexture.name);
		Assert.Equal("Tops/Tee/5", game.controller.ViewLayers[0].renderer.material.mainTexture.name);
		game.Do("ChangePose");
		Assert.Equal("Girl/6", game.controller.BaseView.renderer.material.mainTexture.name);
		// This ChangePose is called directly, so no one-second frame passes. Each
		// Engine.Frame(0.6f) then moves the girl one image: 1 to 4, then back to 0.
		game.controller.ChangePose();
		string frames = "";
		for (int i = 0; i < 6; i++)
		{
			Engine.Frame(0.6f);
			frames += game.controller.BaseView.renderer.material.mainTexture.name + " ";
		}
		Assert.Equal("Girl/1 Girl/2 Girl/3 Girl/4 Girl/0 Girl/1 ", frames);
	}

	[Fact]
	public void DailyBonusPanelOpensAndCloses()
	{
		Game game = new Game();
		Assert.Contains("Daily bonus shown", game.Do("MenuDailyBonus"));
		string screen = game.Do("BackFromDailyBonus");
		Assert.Contains("Daily bonus hidden", screen);
		Assert.Contains("Main menu shown", screen);
	}

	[Fact]
	public void MoneyClickedClosesTheScreenItCameFromAndOpensTheBuyMoneyList()
	{
		Game game = new Game();
		// Each expectation needs the hide line directly followed by the show line. The screen
		// hidden is whichever one was open: Categories, Daily bonus or Main menu.
		Assert.Contains("Categories hidden\nBuy money shown", game.Do("MenuMall", "MoneyClicked"));
		string screen = game.Do("BackToMenuButton");
		Assert.Contains("Buy money hidden", screen);
		Assert.Contains("Main menu shown", screen);
		Assert.Contains("Daily bonus hidden\nBuy money shown", game.Do("MenuDailyBonus", "MoneyClicked"));
		game.Do("BackToMenuButton");
		Assert.Contains("Main menu hidden\nBuy money shown", game.Do("MoneyClicked"));
	}

	[Fact]
	public void SaveGameIsLoadedBackAtTheNextStart()
	{
		Game game = new Game();
		// One purchase, one played mission and a prize flag set by hand. Then escape quits and
		// saves. The second Game must bring back the money, the ownership, the worn Flannel and
		// the flags, with mission 1 locked and mission 2 open.
		game.Do("MenuMall", "category 1", "item 1", "PurchaseConfirmed", "BackButton", "BackToMenuButton");
		game.Do("MenuPhotoshoot", "mission 1", "ContinueMission", "FinishMission", "MissionOverConfirm");
		game.controller.PrizesAlreadyAwarded[2] = true;
		game.Do("escape");
		Game again = new Game(game.saveFolder);
		Assert.Equal(game.Money, again.Money);
		Assert.True(again.controller.categories[0].clothes[1].playerOwned);
		Assert.Equal("Tops/Flannel", again.Worn());
		Assert.Contains("Shirt shows Tops/Flannel/", again.Printed);
		Assert.Equal(new[] { false, false, true }, again.controller.PrizesAlreadyAwarded);
		Assert.DoesNotContain("Gift pop-up:", again.Printed);
		again.Do("MenuPhotoshoot");
		Assert.False(again.controller.MissionButtons[0].button.controlIsEnabled);
		Assert.True(again.controller.MissionButtons[1].button.controlIsEnabled);
	}

	[Fact]
	public void CrossPromoteOpensTheFriendAppsStorePage()
	{
		Game game = new Game();
		// The default LinuxPlayer and Android open different store pages. The platform is set back
		// afterwards because it is a static that later tests share.
		Assert.Contains("opens https://itunes.apple.com/", game.Do("ClickCrossPromote"));
		Application.platform = RuntimePlatform.Android;
		Assert.Contains("opens https://play.google.com/", game.Do("ClickCrossPromote"));
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	[Fact]
	public void ResumingShowsAnAdOnceTheCountPassesTheInterval()
	{
		Game game = new Game();
		// With show_ads_interval 3 this loop resumes four times with no ad, and the fifth resume
		// shows one.
		for (int i = 0; i <= QFAdvertising.show_ads_interval; i++)
		{
			Assert.DoesNotContain("interstitial", game.Do("pause", "resume"));
		}
		Assert.Contains("interstitial ad shows", game.Do("resume"));
		// A resume with justshowedad set clears that flag.
		game.controller.justshowedad = true;
		game.Do("resume");
		Assert.False(game.controller.justshowedad);
		// A resume while Buy money is open leaves QFAdvert_AlreadyRan at 0, and a resume back on
		// the menu sets it to 1.
		game.Do("MoneyClicked", "resume");
		Assert.Equal(0, PlayerPrefs.GetInt("QFAdvert_AlreadyRan"));
		game.Do("BackToMenuButton", "resume");
		Assert.Equal(1, PlayerPrefs.GetInt("QFAdvert_AlreadyRan"));
	}

	[Fact]
	public void EscapeQuitsAndTheGameIsSaved()
	{
		Game game = new Game();
		game.controller.ChangePlayerMoney(5);
		// Do returns false because escape made the game quit, and the save holds the 10000 plus 5.
		Assert.False(Program.Do(game.controller, "escape"));
		Assert.Contains("mo|10005", game.Save);
	}

	[Fact]
	public void OtherPartsAskAndChangeThePlayersMoney()
	{
		Game game = new Game();
		// The check is inclusive: 10000 is affordable with 10000 and 10001 is not. After a change
		// of -2500 the money is 7500.
		Assert.True(game.controller.PlayerCanAfford(10000));
		Assert.False(game.controller.PlayerCanAfford(10001));
		game.controller.ChangePlayerMoney(-2500);
		Assert.Equal("7500", game.Money);
		Assert.False(game.controller.PlayerCanAfford(10000));
	}
}
