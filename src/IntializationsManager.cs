/*
 * Spawns the level's bird, gear and GUI prefabs, stretches the scene horizontally to fit the
 * screen's aspect, and owns the AdMob interstitial and banner. The ad objects are static, so other
 * scenes reach them through the static methods. showBanner, hideBanner and showInterstital only
 * take effect after this class's Start has requested the ads.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using GoogleMobileAds;

public class IntializationsManager : MonoBehaviour {

	public GameObject BlindBird;
	public GameObject Gear;
	public GameObject LevelGUI;
	public Transform [] toScale;

	public IList<Transform> toReposition;

	float scaleFactor;

	private static InterstitialAd interstitial;
	private static BannerView bannerView;


	private static bool isAdLoaded = false;

	public static int timesOfDisplayAds = 2;
	public static int timesOfResetAdsCount =2 ;

	/// <summary>
	/// Instantiating in Awake lets Start, here and in other objects, find the bird by its tag.
	/// </summary>
	void Awake()
	{
		Instantiate(BlindBird, new Vector3(-4f, 3.95f ,-1f), Quaternion.identity);

		Instantiate(Gear, new Vector3(-6.05f, -2.39f ,-0.15f), Quaternion.identity);

		Instantiate(LevelGUI, new Vector3(0f, 0f ,0f), Quaternion.identity);
	}
	void Start () {

		if(toReposition == null)
		{
			toReposition = new List<Transform>();
		}
		Transform birdTransform = GameObject.FindGameObjectWithTag("Bird").transform;
		toReposition.Add(birdTransform);

		Transform gearRopeTransform = GameObject.FindGameObjectWithTag("GearRopeContainer").transform;
		toReposition.Add (gearRopeTransform);

		// 1.33 is a 4:3 baseline. On a 16:9 screen (aspect about 1.78) the factor is about 1.34,
		// so x scales and x positions grow by that much; on 4:3 nothing changes.
		scaleFactor = Camera.main.aspect / 1.33f;
		
		foreach(Transform transform in toScale)
		{
			transform.localScale = new Vector3(transform.localScale.x * scaleFactor , transform.localScale.y ,transform.localScale.z);

		}

        foreach (Transform rep in toReposition)
        {

            // Entries that were destroyed test false and are skipped.
            if (rep)
            {
                rep.position = new Vector3(rep.position.x * scaleFactor, rep.position.y, rep.position.z);
            }
		}

		RequestInterstitial();
		RequestBanner();


	}

	public static void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	public static void showInterstital()
	{
		if(interstitial.IsLoaded()){
			// The counter starts at 2. The first call resets it to 0 and shows the ad, leaving 1;
			// the second call skips, leaving 2; the third call shows again.
			if(timesOfDisplayAds >= timesOfResetAdsCount)
			{
				timesOfDisplayAds = 0;
			}
			if(timesOfDisplayAds == 0)
			{
				interstitial.Show();
			}
		}
		// The counter advances even when no ad is loaded, so a call without a ready ad still uses
		// up its turn.
		timesOfDisplayAds++;
	}

	static void RequestBanner(){
		
		int screenSizeHeight = Mathf.RoundToInt(Screen.height);
		// Screens under 640 pixels high get no banner. bannerView then stays null, and showBanner
		// and hideBanner do nothing.
		if(screenSizeHeight < 640)
		{
			return;
		}


		

        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.TopRight);

        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
	}

	public static void HandleAdLoaded(object sender, EventArgs args)
	{
		isAdLoaded = true;	
	}
	
	public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		isAdLoaded = false;	
	}

	public static void showBanner()
	{
		if(bannerView != null){
			bannerView.Show();
		}
	}
	public static void hideBanner()
	{
		if(bannerView != null){
			bannerView.Hide();
		}
	}
}
