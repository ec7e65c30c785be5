using UnityEngine;

/// <summary>
/// The coin store, on the same object as main_menu (menu camera) or InGameGUI, which draw nothing
/// while is_store_selected is set. Items are bought with the coins saved in total_coins; coin packs
/// and ad removal go to billing, whose answer comes back through purchase_succeeded.
/// </summary>
public class store : MonoBehaviour {

	/// <summary>
	/// Coins in packs 1 to 4, added by purchase_succeeded when a pack is paid.
	/// </summary>
	public static int[] deals_prices = {500, 1200, 3000, 7000};

	public bool is_store_selected;

	public int air_strike_price = 100;
	public int medic_pack_price = 50;
	public int missile_price = 30;

	private int total_coins;
	private bool not_enough_coins;

	private float native_width = 1280;
	private float native_height = 800;

	public GUISkin skin;
	public Texture2D store_bg;
	public Rect coins_labelR;
	public Rect message_labelR;
	public GUIStyle air_strike_btn;
	public Rect air_strike_btnR;
	public GUIStyle medic_pack_btn;
	public Rect medic_pack_btnR;
	public GUIStyle missile_btn;
	public Rect missile_btnR;
	public GUIStyle[] deals_btn;
	public Rect[] deals_btnR;
	public GUIStyle remove_ads_btn;
	public Rect remove_ads_btnR;
	public GUIStyle play_btn;
	public Rect play_btnR;
	public GUIStyle back_btn;
	public Rect back_btnR;

	void Start () {
		coins_increased();
	}

	void OnGUI () {
		if(!is_store_selected){
			return;
		}
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / native_width, Screen.height / native_height, 1f));
		GUI.DrawTexture(new Rect(0, 0, native_width, native_height), store_bg);
		GUI.Label(coins_labelR, total_coins.ToString(), skin.customStyles[4]);

		if(GUI.Button(air_strike_btnR, string.Empty, air_strike_btn)){
			buy("air_strike_count", air_strike_price);
		}
		GUI.Label(air_strike_btnR, PlayerPrefs.GetInt("air_strike_count").ToString(), skin.customStyles[6]);
		if(GUI.Button(medic_pack_btnR, string.Empty, medic_pack_btn)){
			buy("medic_pack_count", medic_pack_price);
		}
		GUI.Label(medic_pack_btnR, PlayerPrefs.GetInt("medic_pack_count").ToString(), skin.customStyles[6]);
		if(GUI.Button(missile_btnR, string.Empty, missile_btn)){
			buy("saved_missiles", missile_price);
		}
		GUI.Label(missile_btnR, PlayerPrefs.GetInt("saved_missiles").ToString(), skin.customStyles[6]);
		if(not_enough_coins){
			GUI.Label(message_labelR, "Not enough coins", skin.customStyles[3]);
		}

		// Packs 1 to 4 and ad removal are paid through billing, which answers purchase_succeeded.
		for(int i = 0; i < deals_btnR.Length; i++){
			if(GUI.Button(deals_btnR[i], string.Empty, deals_btn[i])){
				Billing.Purchase("coins" + (i + 1));
			}
		}
		if(GUI.Button(remove_ads_btnR, string.Empty, remove_ads_btn)){
			Billing.Purchase("remove_ads");
		}

		// Play hands on to the start_play of main_menu or InGameGUI on this object.
		if(GUI.Button(play_btnR, string.Empty, play_btn)){
			is_store_selected = false;
			gameObject.SendMessage("start_play");
		}
		if(GUI.Button(back_btnR, string.Empty, back_btn)){
			is_store_selected = false;
		}
	}

	/// <summary>
	/// Adds one item to its saved count when the saved coins cover the price; else nothing is
	/// bought and the store says so.
	/// </summary>
	public void buy (string item_key, int price) {
		coins_increased();
		not_enough_coins = total_coins < price;
		if(not_enough_coins){
			return;
		}
		total_coins = total_coins - price;
		PlayerPrefs.SetInt("total_coins", total_coins);
		PlayerPrefs.SetInt(item_key, PlayerPrefs.GetInt(item_key) + 1);
	}

	/// <summary>
	/// Sent by InGameGUI when play has ended: the store closes so that the end screen shows.
	/// </summary>
	public void make_game_play_false () {
		is_store_selected = false;
	}

	/// <summary>
	/// Sent by purchase_succeeded after a pack is paid: the coin count is read again.
	/// </summary>
	public void coins_increased () {
		total_coins = PlayerPrefs.GetInt("total_coins");
	}
}
