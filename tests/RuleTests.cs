/*
 * Checks the rules under the screens: which clothing layers take each other off, how FinishMission
 * scores an outfit against a mission's theme, when played missions lock and open, what an item
 * dearer than the money does, and how a metadata entry and a missions line are parsed. Some tests
 * skip the menus and call BeginMission and EquipClothing directly.
 */
using System;
using System.IO;
using Xunit;

// The rules that the screens rest on.
public class RuleTests
{
	[Fact]
	public void EachLayerTakesOffWhatItCannotBeWornWith()
	{
		Game game = new Game();
		game.Do("MenuHome", "category 1", "item 1", "category 3", "item 1", "category 4", "item 1");
		Assert.Equal("Bottoms/Jeans Shoes/Sneakers Tops/Tee", game.Worn());
		// A dress takes off both the shirt and the bottoms but keeps the shoes.
		Assert.Contains("Shirt shows blank", game.Do("category 2", "item 1"));
		Assert.Equal("Dresses/Sundress Shoes/Sneakers", game.Worn());
		// A top takes the dress off again, and a bottom does the same.
		game.Do("category 1", "item 1");
		Assert.Equal("Shoes/Sneakers Tops/Tee", game.Worn());
		game.Do("category 3", "item 2", "category 2", "item 1");
		Assert.Equal("Dresses/Sundress Shoes/Sneakers", game.Worn());
		// A second bottom replaces the first one.
		game.Do("category 3", "item 2");
		Assert.Equal("Bottoms/Miniskirt Shoes/Sneakers", game.Worn());
		game.Do("category 3", "item 1");
		Assert.Equal("Bottoms/Jeans Shoes/Sneakers", game.Worn());
		// Clicking the worn Sneakers again keeps them on; they do not toggle off.
		game.Do("category 2", "item 1", "category 3", "item 1", "category 4", "item 1");
		Assert.Equal("Bottoms/Jeans Shoes/Sneakers", game.Worn());
	}

	// mission, the worn clothes (category,index), a judge's quote, the score bar, the winnings
	[Theory]
	[InlineData(1, "", "She should be wearing shoes!", 0f, 50)]
	[InlineData(2, "1,1 3,0", "It's a decent outfit, but it could be better.", 0.2f, 3650)]
	[InlineData(3, "0,0 2,1 3,1", "That skirt is great!", 0.2f, 4850)]
	[InlineData(4, "0,0 2,0 3,0", "I don't think this outfit fits the theme...", 0f, 50)]
	public void FinishMissionJudgesByTheMissionsTheme(int mission, string worn, string quote, float score, int winnings)
	{
		// The money grows by exactly the winnings. A failed outfit still pays 50 with a score of
		// 0, as with no shoes in mission 1 or clothes of another theme in mission 4.
		Game game = new Game();
		game.controller.BeginMission(mission);
		// Each pair is category,index. RemoveEmptyEntries makes the empty string mean that nothing
		// is worn.
		foreach (string item in worn.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] id = item.Split(',');
			game.controller.EquipClothing(new ClothingItemID(int.Parse(id[0]), int.Parse(id[1])));
		}
		Assert.Contains(quote, game.Do("FinishMission"));
		Assert.Equal(score, game.controller.ScoreProgressBar.Value);
		Assert.Equal(winnings.ToString(), game.controller.MissionWinnings.GetComponent<SpriteText>().Text);
		Assert.Equal((10000 + winnings).ToString(), game.Money);
	}

	// A dress of the theme is judged as the bottom too, in the Casual and the Club shoots.
	[Theory]
	[InlineData(0, ClothingTheme.Casual, 1f)]
	[InlineData(3, ClothingTheme.Club, 0.6f)]
	public void ADressOfTheThemeCountsAsItsBottom(int mission, ClothingTheme theme, float score)
	{
		// Sundress (1,0) is given the theme and worn with Sneakers (3,0). This scores 1 in mission
		// 0, Casual, and 0.6 in mission 3, Club.
		Game game = new Game();
		game.controller.categories[1].clothes[0].theme = theme;
		game.controller.BeginMission(mission);
		game.controller.EquipClothing(new ClothingItemID(1, 0));
		game.controller.EquipClothing(new ClothingItemID(3, 0));
		Assert.Contains("judge 2: That was a good choice.", game.Do("FinishMission"));
		Assert.Equal(score, game.controller.ScoreProgressBar.Value);
	}

	[Fact]
	public void APlayedMissionWaitsTillTomorrowAndOnlyTheNextOneOpens()
	{
		Game game = new Game();
		// After mission 1 is played, only mission 2 opens. Clicks on missions 1 and 3 then show no
		// mission box.
		game.Do("MenuPhotoshoot", "mission 1", "ContinueMission", "FinishMission", "MissionOverConfirm", "MenuPhotoshoot");
		MissionButton[] buttons = game.controller.MissionButtons.ToArray();
		Assert.False(buttons[0].button.controlIsEnabled);
		Assert.True(buttons[1].button.controlIsEnabled);
		Assert.False(buttons[2].button.controlIsEnabled);
		Assert.Equal("", buttons[2].timeText.Text);
		Assert.DoesNotContain("Mission box shown", game.Do("mission 3"));
		Assert.DoesNotContain("Mission box shown", game.Do("mission 1"));
		TimeSpan left = TimeSpan.Parse(buttons[0].timeText.Text.Replace("Available again in ", ""));
		// The pause line runs one more one-second frame, so the countdown drops by exactly one
		// second.
		game.Do("pause");
		Assert.Equal("Available again in " + (left - TimeSpan.FromSeconds(1)), buttons[0].timeText.Text);

		// A save that puts mission index 0 one day back, with fm|1, opens that mission again at
		// the next start.
		File.WriteAllText(Path.Combine(game.saveFolder, "SaveGame"), "mt|0|" + DateTime.Now.Date.AddDays(-1) + "\nfm|1");
		game = new Game(game.saveFolder);
		game.Do("MenuPhotoshoot");
		Assert.True(game.controller.MissionButtons[0].button.controlIsEnabled);
		Assert.Contains("Mission box shown", game.Do("mission 1"));
	}

	[Fact]
	public void AnItemDearerThanTheMoneyIsOnlyTriedOn()
	{
		Game game = new Game();
		// Gown at 12000 is over the 10000: it is tried on, the question gives the price and the
		// yes button is hidden. Cancelling takes it off and returns to Selection with the money
		// unchanged.
		string screen = game.Do("MenuMall", "category 2", "item 1");
		Assert.Contains("Dress shows Dresses/Gown/", screen);
		Assert.Contains("question: You need 12000 to buy this.", screen);
		Assert.Contains("yes button hidden", screen);
		screen = game.Do("PurchaseCancelled");
		Assert.Contains("Dress shows blank", screen);
		Assert.Contains("Selection shown", screen);
		Assert.Equal("", game.Worn());
		Assert.Equal("10000", game.Money);
	}

	[Fact]
	public void AMetadataItemEntryAndAMissionsLineAreReadIntoTheirFields()
	{
		ClothingItem item = new ClothingItem();
		// The fields are name, layer, theme, price and two flags; 0 and 1 come out as not owned
		// and hidden. The path is category/name, and the thumbnail is that path followed by
		// /thumbnail.
		item.CreateFromString("Gown,Dress,Formal,12000,0,1", "Dresses");
		Assert.Equal("Dresses/Gown", item.path);
		Assert.Equal("Dresses/Gown/thumbnail", item.thumbnail.name);
		Assert.Equal(ClothingLayer.Dress, item.layer);
		Assert.Equal(ClothingTheme.Formal, item.theme);
		Assert.Equal(12000, item.price);
		Assert.False(item.playerOwned);
		Assert.True(item.hidden);
		// The missions line splits on | into name, description, theme text, background path and
		// theme.
		MissionDefinition mission = new MissionDefinition("Night Out|For a club.|Theme: Club|Backgrounds/Club|Club");
		Assert.Equal("Night Out", mission.name);
		Assert.Equal("For a club.", mission.description);
		Assert.Equal("Theme: Club", mission.themeText);
		Assert.Equal("Backgrounds/Club", mission.imagePath);
		Assert.Equal(ClothingTheme.Club, mission.theme);
	}
}
