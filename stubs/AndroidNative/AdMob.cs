// Stand-in for the Android Native plugin's AdMob (AndroidAdMobController, GoogleMobileAdBanner, GADBannerSize):
// no ad network here; it logs what it would show and raises the events the game listens to.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { MEDIUM_RECTANGLE }

public class GoogleMobileAdBanner
{
	public int id { get; }
	public bool IsOnScreen { get; private set; }

	public GoogleMobileAdBanner(int id, int x, int y) { this.id = id; SetBannerPosition(x, y); }

	public void Show()
	{
		IsOnScreen = true;
		Debug.Log("AdMob: banner " + id + " shown");
	}

	public void Hide()
	{
		IsOnScreen = false;
		Debug.Log("AdMob: banner " + id + " hidden");
	}

	public void SetBannerPosition(int x, int y) => Debug.Log("AdMob: banner " + id + " at " + x + "," + y);
	public void Refresh() => Debug.Log("AdMob: banner " + id + " refreshed");
}

public class AndroidAdMobController
{
	public static AndroidAdMobController Instance { get; internal set; } = new AndroidAdMobController();

	public event Action OnInterstitialLoaded;
	public event Action OnInterstitialOpened;
	public event Action OnInterstitialClosed;

	readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	int nextBannerId = 1;

	public void Init(string bannersUnitId) => Debug.Log("AdMob: init " + bannersUnitId);
	public void SetInterstisialsUnitID(string unitId) => Debug.Log("AdMob: interstitial unit " + unitId);
	public void LoadInterstitialAd() => OnInterstitialLoaded?.Invoke();

	/// <summary>
	/// In this stub, opened and closed are raised back to back, so listeners see the ad close at
	/// once; with the real plugin, the closed event comes only when the player dismisses the ad.
	/// </summary>
	public void ShowInterstitialAd()
	{
		Debug.Log("AdMob: interstitial shown");
		OnInterstitialOpened?.Invoke();
		OnInterstitialClosed?.Invoke();
	}

	public GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(nextBannerId++, x, y);
		banners[banner.id] = banner;
		Debug.Log("AdMob: banner " + banner.id + " created, " + size);
		return banner;
	}

	public void DestroyBanner(int bannerId)
	{
		if (banners.Remove(bannerId)) Debug.Log("AdMob: banner " + bannerId + " destroyed");
	}
}
