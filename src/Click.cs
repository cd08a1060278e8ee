/*
 * Runs one clickable business entry in a clicker-style economy, driven by the shared GameManager.
 * Start restores the entry's owned count, tick length, gold per click and subtotal from
 * GameManager.Objekti, using keys built from the GameObject name. FixedUpdate advances a
 * production timer while create is set, pays goldPerClick when it completes, and restyles the
 * panel for the unbought or owned state. Clicked (with sound and tutorials) and BotClicked buy or
 * produce a unit, start the timer by setting create, and store the four values back under the same
 * keys.
 */
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class Click : MonoBehaviour {
	/// <summary>
	/// Fixed en-US culture so ChangeMoney always formats with comma grouping and a dot decimal,
	/// whatever the device locale.
	/// </summary>
	System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
	public float risk;
	public float tickValue;
	public float price;
	public string businessName;
	public GameObject panel;
	public Text itemInfo;
	public Text itemPrice; 
	public Text itemName; 
	public Text itemSellLabel; 
	public AudioSource klik;
	public GameObject itemPanel;
	public GameManager gameManager;	
	public float gold;
	public float timeSpent;
	public bool managerActive;	
	/// <summary>
	/// True while a production cycle is running; set by a click, cleared by FixedUpdate when the
	/// slider reaches 100.
	/// </summary>
	public bool create;
	/// <summary>
	/// Number of units owned; zero means the business is not yet bought, which selects the purchase
	/// styling and the price deduction on the first click.
	/// </summary>
	public double total;	
	public Slider _slider;
	public Image _img;
	public float goldPerClick = 1;
	float subtotal;
	public Color standard = new Color(0.9019608f, 0.0f, 0.0f, 1.0f);
	public Color toExpensive;
	public Color enabledButton = new Color(0.0f, 0.4f, 0.1f, 1.0f);
	public Color oldColor;	
	double ukupno;
	double ukupnoKupljenih;
	float priceTemp;
	string prikazCene;
	float priceTempClick;
	string prikazCeneClick;	
	string tempText;
	public bool showHelp = true;
	float sliderSpeed;
	RectTransform rect;
	GameObject tutorial1, tutorial2,tutorial3,tutorial4, tutorial5, tutorial6, tutorial7;
	void Awake () {
		rect = panel.GetComponent<RectTransform>();
	}
	// Use this for initialization
	void Start () {
		_slider = gameObject.GetComponentInChildren<Slider> ();
		oldColor = itemPanel.GetComponent<Image> ().color;

		// Each saved value is read only if its key has an entry, so a new entry keeps its
		// inspector defaults.
		if (gameManager.Objekti [gameObject.name] != null) {
			total =gameManager.Objekti[gameObject.name].Number;
		}
		if (gameManager.Objekti [gameObject.name+"_TickValue"] != null) {
			tickValue =(float)gameManager.Objekti[gameObject.name+"_TickValue"].Number;
		}
		if(gameManager.Objekti [gameObject.name+"_GoldPerClick"] != null){
			goldPerClick = (float)gameManager.Objekti[gameObject.name+"_GoldPerClick"].Number;
		}
		if(gameManager.Objekti [gameObject.name+"_SubTotal"] != null){
			subtotal = (float)gameManager.Objekti[gameObject.name+"_SubTotal"].Number;
		}
		tutorial1 = GameObject.Find("/Tutorial/InsuranceWindow/Canvas1");
		tutorial2 = GameObject.Find("/Tutorial/InsuranceWindow/Canvas2");
		tutorial3 = GameObject.Find("/Tutorial/InsuranceWindow/Canvas3");
		tutorial4 = GameObject.Find("/Tutorial/InsuranceWindow/Canvas4");
		tutorial5 = GameObject.Find("/Tutorial/InsuranceWindow/Canvas5");
		tutorial6 = GameObject.Find("/Tutorial/InsuranceWindow/Canvas6");
		tutorial7 = GameObject.Find("/Tutorial/InsuranceWindow/Canvas7");


		// Finds the slider's fill image by its child name.
		fill = _slider.GetComponentsInChildren<Image>().FirstOrDefault(t => t.name == "Fill Slider Main").GetComponent<Image>();

	}
	
	/// <summary>
	/// Scales a value into a short label with two decimals, e.g. 2.5e9 gives "2.50B" and 3.2e12
	/// gives "3.20T"; anything up to 1e6 is printed in full, e.g. 1500 gives "1,500.00". Writes
	/// through the shared priceTemp and prikazCene fields.
	/// </summary>
	string ChangeMoney(float cost){
		if (cost >  1e15f ) {
			priceTemp = cost / 1e15f;
			prikazCene = priceTemp.ToString ("N02", ci) + "Q";
		}else if (cost >1e+12f) {
			priceTemp = cost / 1e12f;
			prikazCene = priceTemp.ToString ("N02", ci) + "T";
		}else if(cost > 1e+09){
			priceTemp = cost/1e9f;
			prikazCene = priceTemp.ToString("N02",ci) + "B";
		}else if(cost > 1e+06){
			priceTemp = cost/1e6f;
			prikazCene = priceTemp.ToString("N02",ci) + "M";
		}else if(cost > 999){
			priceTemp = cost;
			prikazCene = priceTemp.ToString("N02",ci);
		}else{
			priceTemp = cost;
			prikazCene = priceTemp.ToString("N02",ci);
		}
		return prikazCene;
	}
	float unboughtRefreshTimer, ownedRefreshTimer;
	Image fill;
	float timer;
	void FixedUpdate () {
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so these timers count real seconds
		// for the once-per-second refreshes below.
		unboughtRefreshTimer += Time.deltaTime;
		ownedRefreshTimer += Time.deltaTime;
		// The button starts each step disabled; only the branches below turn it back on.
		GetComponent<Button> ().interactable = false;

		float constructionClickSpeed = gameManager.constructionClickSpeed;
		if (create) {
			GetComponent<Button> ().interactable = false;			
			timeSpent += Time.deltaTime;
			// The effective cycle length is tickValue divided by the manager's speed; e.g.
			// tickValue 2 at speed 1 is a 2 s cycle, so after 1 s sliderSpeed is 50.
			sliderSpeed = timeSpent/(tickValue/constructionClickSpeed)*100; 
			// Cycles of 0.4 s or less drive the slider at a tenth of the rate, so the bar shows
			// less progress than the timer.
			if ((tickValue/constructionClickSpeed) > 0.4) {
				_slider.value = (timeSpent/(tickValue/constructionClickSpeed))*100;
			} else {
				_slider.value = (timeSpent/(tickValue/constructionClickSpeed))*10;
			}		
			// Completion pays goldPerClick once and clears create, so payment happens once per
			// click.
			if (sliderSpeed >= 100f) {
				gameManager.gold = gameManager.gold + goldPerClick;
				_slider.fillRect.GetComponentInChildren<Image> ().color = enabledButton;
				create = false;				
				if (tickValue/constructionClickSpeed > 0.2) {
					GetComponent<Button> ().interactable = true;
				} else GetComponent<Button> ().interactable = false;
			}
		} else if (_slider.value > 99) {
			_slider.fillRect.GetComponentInChildren<Image> ().color = enabledButton;
		} else
			_slider.fillRect.GetComponentInChildren<Image> ().color = standard;

		
		if (total == 0) {
			if(unboughtRefreshTimer > 1){
				// For an unbought entry the slider shows affordability, e.g. 50 gold against a
				// price of 200 shows 25.
				_slider.value = gameManager.gold/price*100;
				itemInfo.text = "$" + ChangeMoney (price);
				itemName.color = Color.white;
				itemName.GetComponent<Shadow> ().effectColor = Color.black;
				itemPrice.color = Color.white;
				itemPrice.GetComponent<Shadow> ().effectColor = Color.black;
				
				unboughtRefreshTimer = 0;
			}
			// Reads as (enough gold and no cycle running) or a price of exactly 1.
			if (gameManager.gold >= price && !create || price==1) {
				GetComponent<Button> ().interactable = true;
				tempText = itemInfo.text;
				itemPanel.GetComponent<Image> ().color = new Color (0f, 1f, 0f,0.5f);
				itemSellLabel.color = Color.black;
				itemSellLabel.text = "Start new\nbusiness for:";
				itemPrice.fontSize = 26; 
			} 
			else {
				// Shortfall shown to the player, e.g. price 200 with 50 gold gives "$150.00
				// needed."
				float temp = price - gameManager.gold;
				tempText = "Not enough money.\n" + "$" + ChangeMoney (temp) + " needed.";
				itemPanel.GetComponent<Image> ().color = new Color (0f, 0f, 0f,0.75f);
				if (_img != null) {
					_img.GetComponent<Image> ().color = new Color (0xff, 0xff, 0xff, 1f);
				}
				itemPrice.fontStyle = FontStyle.Normal;
				itemSellLabel.text = string.Empty;
				itemPrice.fontSize = 14;
			}
		} else {
			if(ownedRefreshTimer > 1){
				if (_img != null) {
					_img.GetComponent<Image> ().color = new Color (0xff, 0xff, 0xff, 1f);
				}
			// The owned styling is reapplied at most once a second, while the earnings text is set
			// every step.
			itemInfo.text = string.Empty +total; 
			itemPanel.GetComponent<Image> ().color = oldColor;
			itemSellLabel.color = Color.black;
			itemPrice.color = Color.black;
			itemPrice.GetComponent<Shadow> ().effectColor = Color.white;
			itemPrice.GetComponent<Shadow> ().effectDistance = new Vector2 (1,-1);

			itemName.color = Color.white;
			itemName.GetComponent<Shadow> ().effectColor = Color.black;
			itemName.GetComponent<Shadow> ().effectDistance = new Vector2 (1.5f,-1.5f);

			itemSellLabel.text = "Earn:";
			itemSellLabel.text = string.Empty; 

				ownedRefreshTimer = 0;
			}
			tempText =  "$" + ChangeMoney (goldPerClick);
			// By operator precedence this is !create, or price 1 with a full slider, so an owned
			// entry can be clicked again as soon as its cycle ends.
			if (!create || price==1 && _slider.value == 100) {
				GetComponent<Button> ().interactable = true;
			}
		}
			itemPrice.text = tempText;

	}
	/// <summary>
	/// The sound plays on every press; everything else happens only if FixedUpdate left the button
	/// interactable.
	/// </summary>
	public void Clicked(){
		klik.Play ();
		if (GetComponent<Button> ().interactable) {
			_slider.fillRect.GetComponentInChildren<Image> ().color = Color.red;
			subtotal += goldPerClick;
			gameManager.totalClicks += goldPerClick; 	
			if (total == 0) {
				// The price and the risk change (risk minus 1) apply only to the first unit
				// bought.
				gameManager.gold = gameManager.gold - price;
				gameManager.risk += (risk -1);
			}
			total += 1;
			gameManager.countClicks +=1;
			// With managerActive the button stays enabled during the cycle.
			if (!managerActive) {
				GetComponent<Button> ().interactable = false;
			} else
				GetComponent<Button> ().interactable = true;
			// During the first 20 counted clicks with help on, tutorial canvases follow the owned
			// count: at 1 canvas 2 appears, at 4 it gives way to 3, at 5 and 6 canvas 5 shows, at
			// 10 canvas 4, above 12 canvas 6 and above 16 canvas 7.
			if (gameManager.countClicks <20 && gameManager.showHelp == true){
				if(total == 0){
					tutorial1.GetComponent<Canvas>().enabled=true;
				}
				if(total >0){
					tutorial1.GetComponent<Canvas>().enabled=false;
				}
					if(total == 1){
						tutorial2.GetComponent<Canvas>().enabled=true;
					}
					if(total == 4){
						tutorial2.GetComponent<Canvas>().enabled=false;
						tutorial3.GetComponent<Canvas>().enabled=true;
						}
					if(total >4 && total<=6){
						tutorial5.GetComponent<Canvas>().enabled=true;
							tutorial3.GetComponent<Canvas>().enabled=false;
						}
					if(total == 7){
						tutorial5.GetComponent<Canvas>().enabled=false;
						}
					if(total == 10){
						tutorial5.GetComponent<Canvas>().enabled=false;
						tutorial4.GetComponent<Canvas>().enabled=true;}
					if(total == 12){
						tutorial4.GetComponent<Canvas>().enabled=false;}
					if(total > 12 && total <16){
						tutorial6.GetComponent<Canvas>().enabled=true;}
					if(total > 16 && total <20){
						tutorial6.GetComponent<Canvas>().enabled=false;
						tutorial7.GetComponent<Canvas>().enabled=true;}
					}
				 
			else 
			{
				tutorial1.GetComponent<Canvas>().enabled=false;
				tutorial2.GetComponent<Canvas>().enabled=false;
				tutorial3.GetComponent<Canvas>().enabled=false;
				tutorial4.GetComponent<Canvas>().enabled=false;
				tutorial5.GetComponent<Canvas>().enabled=false;
				tutorial6.GetComponent<Canvas>().enabled=false;
				tutorial7.GetComponent<Canvas>().enabled=false;
				}
			// Restarting the timer and setting create begins the production cycle that FixedUpdate
			// completes.
			timeSpent = 0;				
			create = true;
		
			// Saves the same four keys that Start reads back.
			gameManager.Objekti.Add(gameObject.name, total);
			gameManager.Objekti.Add(gameObject.name+"_TickValue", tickValue);
			gameManager.Objekti.Add(gameObject.name+"_GoldPerClick", goldPerClick);
			gameManager.Objekti.Add(gameObject.name+"_SubTotal", subtotal);
			
		}
	}
	/// <summary>
	/// Same purchase and production path as Clicked, without the sound or tutorials; the click
	/// statistic grows by goldPerClick divided by 1.2, e.g. 6 adds 5.
	/// </summary>
	public void BotClicked(){
		if (GetComponent<Button> ().interactable) {
			_slider.fillRect.GetComponentInChildren<Image> ().color = Color.red;
			subtotal += goldPerClick;
			gameManager.totalClicks += goldPerClick/1.2f; 	
			if (total == 0) {
				gameManager.gold = gameManager.gold - price;
				gameManager.risk += (risk -1);
			}
			total += 1;
			gameManager.countClicks +=1;
			if (!managerActive) {
				GetComponent<Button> ().interactable = false;
			} else
				GetComponent<Button> ().interactable = true;					
			
			timeSpent = 0;				
			create = true;
			
			gameManager.Objekti.Add(gameObject.name, total);
			gameManager.Objekti.Add(gameObject.name+"_TickValue", tickValue);
			gameManager.Objekti.Add(gameObject.name+"_GoldPerClick", goldPerClick);
			gameManager.Objekti.Add(gameObject.name+"_SubTotal", subtotal);
		}
	}
	public void Prssed(){

		rect.transform.position = new Vector2(30f,30f);
		// Zeroing both offsets makes the panel's rectangle match its anchors exactly.
		rect.offsetMin = rect.offsetMax = new Vector2(0f,0f);
	}
}
