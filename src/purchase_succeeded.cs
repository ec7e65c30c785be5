/*
 * Keeps purchase state in PlayerPrefs. Awake makes sure ads_bought exists and sets the static
 * should_show_ads from it. The purchase callbacks mark ads as bought, or add a store.deals_prices
 * amount to total_coins and then notify the current scene's display.
 */
using UnityEngine;

public class purchase_succeeded : MonoBehaviour {
	public static bool should_show_ads;
	private int scene_no;

		/// <summary>
		/// Records the loaded scene index so set_coins_value knows which object to notify.
		/// </summary>
		void OnLevelWasLoaded(int level)
		{
			scene_no = level;
		}
	// Use this for initialization
	void Awake () {
		set_ads_playerprefs();
		check_should_show_ads();
	}
	
	void Start()
	{
	}
	
	public void ads_purchased_CB(){
		
		PlayerPrefs.SetInt("ads_bought", 1);
		should_show_ads = false;
	}

	public void coins1PurchaseSuccessCb()
	{
		print ("coins1PurchaseSuccessCb");
		set_coins_value(store.deals_prices[0]);
	}
	
	public void coins2PurchaseSuccessCb()
	{
		set_coins_value(store.deals_prices[1]);
	}
	public void coins3PurchaseSuccessCb()
	{
		set_coins_value(store.deals_prices[2]);
	}
	public void coins4PurchaseSuccessCb()
	{
		set_coins_value(store.deals_prices[3]);
	}


	public void set_coins_value(int value)
	{
		PlayerPrefs.SetInt("total_coins",PlayerPrefs.GetInt("total_coins")+value);
		
		// Only scenes 0 and 1 are notified; the coins are saved for every scene.
		switch(scene_no)
		{
			case 0:
				if(Camera.main != null)
				{
				Camera.main.SendMessage("coins_increased");
				}
				else
				{
					print ("Camera not found");
				}
			break;
			case 1:
					if(GameObject.FindGameObjectWithTag("ingamegui")!=null)
				{
					GameObject g = GameObject.FindGameObjectWithTag("ingamegui");
					g.SendMessage("coins_increased");
				}
			break;
		}
	}

	public void  set_ads_playerprefs (){
		
		// A first run gets 0, so ads are shown until a purchase sets 1.
		if(!PlayerPrefs.HasKey("ads_bought"))
		{
			PlayerPrefs.SetInt("ads_bought", 0);
		}
	}
	
	 public void  check_should_show_ads (){
		
		if(PlayerPrefs.GetInt("ads_bought") == 1)
		{
			//we bought something
			
			should_show_ads = false;
		}
		else
		{
			should_show_ads = true;
		}
	}
}
