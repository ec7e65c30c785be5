// Stand-in for the ad networks (banner, interstitial and video ads), which are not on this machine:
// each call prints the ad that would show, and none once the ads are bought off.
using UnityEngine;

public class AdsManager : MonoBehaviour {

	static AdsManager instance;

	/// <summary>The ads object of the loaded scene, made when the scene has none.</summary>
	public static AdsManager Instance {
		get {
			if (instance == null) {
				new GameObject("AdsManager").AddComponent<AdsManager>();
			}
			return instance;
		}
	}

	void Awake () {
		instance = this;
	}

	void show (string ad) {
		if (purchase_succeeded.should_show_ads) print("Ads: " + ad);
	}

	public void ShowBannerAtTop () { show("banner at top"); }
	public void HideBanner () { show("banner hidden"); }
	public void showchartbosst () { show("interstitial (Chartboost)"); }
	public void ShowInterstitial () { show("interstitial"); }
	public void show_interstitial () { show("interstitial"); }
	public void ShowUnityAddAndAdmob () { show("video (Unity Ads, AdMob)"); }
}
