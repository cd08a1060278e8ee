// Plays Unity's part for one business card: builds the scene, sets the inspector values from name=value
// arguments, then reads commands from standard input (step N, tap, bot, press, reload) and prints the card.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The same args are used again on every reload.
Click card = Scene.Build(args);
string line;
// Reads until end of input; a blank line splits into no entries and is skipped.
while ((line = Console.ReadLine()) != null) {
	string[] command = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (command.Length == 0) continue;
	switch (command[0]) {
		// "step N" runs FixedUpdate N times; a missing or non-numeric N throws and ends the loop.
		case "step": Scene.Step(card, int.Parse(command[1])); break;
		case "tap": card.Clicked(); break;
		case "bot": card.BotClicked(); break;
		case "press": card.Prssed(); break;
		// Reload rebuilds the card from the original args but keeps the current GameManager, so
		// gold, risk and the saved Objekti data carry over.
		case "reload": card = Scene.Build(args, card.gameManager); break;
		// continue skips printing the state after an unknown command.
		default: Console.Error.WriteLine("unknown command: " + line); continue;
	}
	Console.WriteLine(Scene.Show(card));
}

public static class Scene {
	// The tutorial canvases, the GameManager (unless one is kept, as when the scene loads again) and the card,
	// with the inspector values set; then Awake and Start, as the engine calls them.
	public static Click Build(string[] args, GameManager kept = null) {
		// The canvases end up at paths /Tutorial/InsuranceWindow/Canvas1 to Canvas7, which Shown
		// looks up by path.
		GameObject window = new GameObject("InsuranceWindow", new GameObject("Tutorial"));
		for (int i = 1; i <= 7; i++) new GameObject("Canvas" + i, window).AddComponent<Canvas>().enabled = false;
		GameManager gameManager = kept ?? new GameObject("GameManager").AddComponent<GameManager>();

		Click card = new GameObject("Business").AddComponent<Click>();
		card.gameObject.AddComponent<Button>();
		Slider slider = new GameObject("Slider", card.gameObject).AddComponent<Slider>();
		GameObject fill = new GameObject("Fill Slider Main", slider.gameObject);
		slider.fillRect = fill.AddComponent<RectTransform>();
		fill.AddComponent<Image>();
		card.panel = new GameObject("Panel", card.gameObject);
		card.panel.AddComponent<RectTransform>();
		card.itemPanel = new GameObject("itemPanel", card.panel);
		card.itemPanel.AddComponent<Image>();
		card.itemInfo = Label("itemInfo", card.panel);
		card.itemPrice = Label("itemPrice", card.panel);
		card.itemName = Label("itemName", card.panel);
		card.itemSellLabel = Label("itemSellLabel", card.panel);
		card.klik = new GameObject("klik", card.gameObject).AddComponent<AudioSource>();
		card.gameManager = gameManager;

		// Split with a count of 2 keeps any further '=' inside the value.
		foreach (string arg in args) {
			string[] pair = arg.Split('=', 2);
			object target = card;
			string name = pair[0];
			if (name.StartsWith("gameManager.")) {
				// With a kept manager its gameManager.* values are skipped, so a reload does not
				// reset the shared state.
				if (kept != null) continue;
				target = gameManager;
				name = name.Substring("gameManager.".Length);
			}
			// GetField(name) finds only public fields; an unknown name throws with the argument's
			// full name.
			var field = target.GetType().GetField(name) ?? throw new ArgumentException("no inspector value " + pair[0]);
			// Convert.ChangeType uses the invariant culture: "price=2.5" becomes a float with a
			// dot decimal, and "managerActive=true" becomes a bool.
			field.SetValue(target, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
		}
		// The object's name is the key prefix for saved progress; businessName=Farm gives keys
		// such as "Farm_SubTotal".
		card.gameObject.name = card.businessName ?? "Business";
		// Awake runs only after every inspector value is set, and Start runs after Awake.
		card.gameObject.SendMessage("Awake");
		card.gameObject.SendMessage("Start");
		return card;
	}

	static Text Label(string name, GameObject parent) {
		GameObject label = new GameObject(name, parent);
		label.AddComponent<Shadow>();
		return label.AddComponent<Text>();
	}

	public static void Step(Click card, int steps) {
		// Each call is one fixed step of Time.deltaTime, 0.02 s, so 50 steps make one second.
		for (int i = 0; i < steps; i++) card.gameObject.SendMessage("FixedUpdate");
	}

	public static string Shown() {
		// Comma-joined numbers of the enabled canvases, such as "2", or "" when none is enabled.
		return string.Join(",", Enumerable.Range(1, 7).Where(i => GameObject.Find("/Tutorial/InsuranceWindow/Canvas" + i).GetComponent<Canvas>().enabled));
	}

	public static string Show(Click card) {
		GameManager game = card.gameManager;
		// Newlines in the labels are escaped so that each command prints exactly one line.
		return string.Format(CultureInfo.InvariantCulture,
			"gold={0} risk={1} totalClicks={2} total={3} button={4} slider={5} info=\"{6}\" label=\"{7}\" price=\"{8}\" tutorial=[{9}] panel={10}",
			game.gold, game.risk, game.totalClicks, card.total, card.GetComponent<Button>().interactable ? "on" : "off", card._slider.value,
			card.itemInfo.text, card.itemSellLabel.text.Replace("\n", "\\n"), card.itemPrice.text.Replace("\n", "\\n"), Shown(), card.panel.transform.position);
	}
}
