using UnityEngine.UI;
using Xunit;

// One class: the engine stand-in's statics are shared, so these run one after another.
public class ClickTests {
	static Click Card(params string[] args) { return Scene.Build(args); }
	static bool ButtonOn(Click card) { return card.GetComponent<Button>().interactable; }

	[Fact]
	public void UnboughtCardShowsThePriceAndWhetherGoldIsEnough() {
		// Gold 4 against price 10 leaves 6 short, which the label shows as "$6.00 needed."
		Click card = Card("price=10", "gameManager.gold=4");
		Scene.Step(card, 1);
		Assert.False(ButtonOn(card));
		Assert.Equal("Not enough money.\n$6.00 needed.", card.itemPrice.text);
		card.gameManager.gold = 10;
		// 51 steps of 0.02 s are just over one second; the button is expected back on within that
		// time once gold reaches the price.
		Scene.Step(card, 51);
		Assert.True(ButtonOn(card));
		Assert.Equal("Start new\nbusiness for:", card.itemSellLabel.text);
		Assert.Equal("$10.00", card.itemInfo.text);

		// Expected number format: thousands grouped with a comma, then M, B, T and Q suffixes,
		// each with two decimals.
		foreach (var (price, shown) in new[] { (1500f, "1,500.00"), (2.5e6f, "2.50M"), (2.5e9f, "2.50B"), (2.5e12f, "2.50T"), (2.5e15f, "2.50Q") }) {
			// "R" with the invariant culture gives text that Convert.ChangeType parses back to the
			// same float.
			card = Card("price=" + price.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
			Scene.Step(card, 1);
			Assert.Equal("Not enough money.\n$" + shown + " needed.", card.itemPrice.text);
		}
	}

	[Fact]
	public void BuyingTapTakesThePriceAndAddsTheRisk() {
		// The purchase takes the price from gold, so 25 - 10 leaves 15.
		Click card = Card("price=10", "risk=1.5", "gameManager.gold=25", "gameManager.risk=2");
		Scene.Step(card, 1);
		card.Clicked();
		Assert.Equal(15f, card.gameManager.gold);
		Assert.Equal(2.5f, card.gameManager.risk);
		Assert.Equal(1, card.total);
		Assert.False(ButtonOn(card));
	}

	[Fact]
	public void RunPaysOnceAfterTickValueOverSpeed() {
		// tickValue 1 over constructionClickSpeed 2 is 0.5 s, or 25 steps of 0.02 s. The run has
		// not paid after 24 steps, pays goldPerClick 3 by step 26, and pays nothing in the next 60
		// steps.
		Click card = Card("price=10", "gameManager.gold=10", "tickValue=1", "goldPerClick=3", "gameManager.constructionClickSpeed=2");
		Scene.Step(card, 1);
		card.Clicked();
		Scene.Step(card, 24);
		// All 10 gold went on the purchase.
		Assert.Equal(0f, card.gameManager.gold);
		Assert.False(ButtonOn(card));
		Scene.Step(card, 2);
		Assert.Equal(3f, card.gameManager.gold);
		Assert.True(ButtonOn(card));
		Scene.Step(card, 60);
		Assert.Equal(3f, card.gameManager.gold);
	}

	[Fact]
	public void TapOnOwnedCardCountsAndStartsARunButNotWhileOff() {
		Click card = Card("price=10", "gameManager.gold=10", "tickValue=1", "goldPerClick=3");
		Scene.Step(card, 1);
		card.Clicked();
		Scene.Step(card, 51);
		card.Clicked();
		Assert.Equal(2, card.total);
		// Two taps at goldPerClick 3 give 6. The saved subtotal uses the default object name
		// "Business" as its key prefix.
		Assert.Equal(6f, card.gameManager.totalClicks);
		Assert.Equal(2, card.gameManager.countClicks);
		Assert.Equal(6, card.gameManager.Objekti["Business_SubTotal"].Number);
		Assert.True(card.create);
		Assert.False(ButtonOn(card));

		// A third tap while the run is going and the button is off changes nothing in the printed
		// state, yet the click sound is counted a third time.
		string before = Scene.Show(card);
		card.Clicked();
		Assert.Equal(before, Scene.Show(card));
		Assert.Equal(3, card.klik.plays);
	}

	[Fact]
	public void TutorialHintsFollowTheTapCountUnlessHelpIsOff() {
		Click card = Card("price=1", "managerActive=true");
		// Entry k is the list of canvases expected after k taps; "" means none is enabled.
		string[] shown = { "2", "2", "2", "3", "5", "5", "", "", "", "4", "4", "", "6", "6", "6", "6", "7", "7", "7", "" };
		for (int taps = 1; taps <= 20; taps++) {
			card.Clicked();
			Assert.Equal(shown[taps - 1], Scene.Shown());
		}

		card = Card("price=1", "managerActive=true");
		card.Clicked();
		Assert.Equal("2", Scene.Shown());
		card.gameManager.showHelp = false;
		card.Clicked();
		Assert.Equal("", Scene.Shown());
	}

	[Fact]
	public void BotTapCountsLessAndMakesNoSound() {
		Click card = Card("price=10", "gameManager.gold=10", "goldPerClick=3");
		Scene.Step(card, 1);
		card.BotClicked();
		// With goldPerClick 3, a bot tap is expected to add 2.5, compared to four decimal places.
		Assert.Equal(2.5f, card.gameManager.totalClicks, 4);
		Assert.Equal(0f, card.gameManager.gold);
		Assert.Equal(1, card.total);
		Assert.Equal(0, card.klik.plays);
	}

	[Fact]
	public void ReloadedCardRestoresWhatTheTappedOneSaved() {
		string[] args = { "businessName=Farm", "price=1", "managerActive=true" };
		Click card = Scene.Build(args);
		card.tickValue = 2;
		card.goldPerClick = 3.7f;
		card.Clicked();
		// The card is rebuilt from the same args around the kept GameManager. The args set neither
		// tickValue nor goldPerClick, so their values must come from what the first card saved
		// under "Farm".
		card = Scene.Build(args, card.gameManager);
		Assert.Equal(1, card.total);
		Assert.Equal(2f, card.tickValue);
		Assert.Equal(3.7f, card.goldPerClick);
		card.Clicked();
		// Two taps at 3.7 give 7.4; Number is a double, so it is cast to float before the
		// comparison.
		Assert.Equal(7.4f, (float)card.gameManager.Objekti["Farm_SubTotal"].Number);
	}

	[Fact]
	public void PressMovesThePanelAndClearsItsOffsets() {
		Click card = Card();
		UnityEngine.RectTransform rect = card.panel.GetComponent<UnityEngine.RectTransform>();
		// The offsets are set nonzero so that clearing them shows.
		rect.offsetMin = rect.offsetMax = new UnityEngine.Vector2(5f, 5f);
		card.Prssed();
		Assert.Equal("(30, 30)", rect.position.ToString());
		Assert.Equal("(0, 0)", rect.offsetMin.ToString());
		Assert.Equal("(0, 0)", rect.offsetMax.ToString());
	}
}
