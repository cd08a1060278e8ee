using UnityEngine;
using Boomlagoon.JSON;

// The game's state that the business cards share: only what Click uses.
public class GameManager : MonoBehaviour {
	public float gold;
	public float risk;
	public float totalClicks;
	public int countClicks;
	public bool showHelp = true;
	// At 0 a run never pays out.
	public float constructionClickSpeed = 1;
	// Saved progress of each business, keyed by its object's name.
	public JSONObject Objekti = new JSONObject();
}
