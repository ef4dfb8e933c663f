using UnityEngine;




public class GoogleAdMobManager : MonoBehaviour {	


	
	
	#if UNITY_ANDROID

	const string MY_BANNERS_AD_UNIT_ID 	       = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
	const string MY_INTERSTISIALS_AD_UNIT_ID   = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";



	///////////////////////////
	// Banners
	///////////////////////////

	public GoogleMobileAdBanner  banner1;
	
	///////////////////////////
	// Interstisials
	///////////////////////////

	bool IsInterstisialsAdReady = false;
	bool IsInterstisialsAdOpen  = false;
	static GoogleAdMobManager instance;
	int conter_to_show = 3;
	public static GoogleAdMobManager GetInstance() { return instance; }


	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		if (PlayerPrefs.GetInt ("Ads", 0) == 1) 
		{
			return;
		}
		
		AndroidAdMobController.Instance.Init(MY_BANNERS_AD_UNIT_ID);
		AndroidAdMobController.Instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

		AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		AndroidAdMobController.Instance.OnInterstitialOpened += OnInterstisialsOpen;
		AndroidAdMobController.Instance.OnInterstitialClosed += OnInterstisialsClosed;


		LoadInterstitialAd ();

	
	}

	public bool IsAdsOpened()
	{
		if(banner1 != null && banner1.IsOnScreen)
		   return true;
		   
		if(IsInterstisialsAdOpen)
		  return true;

		return false;
	}

	public bool IsAdsReady()
	{
		if(IsInterstisialsAdReady)
			return true;
		
		return false;
	}



	public void LoadInterstitialAd()
	{
		AndroidAdMobController.Instance.LoadInterstitialAd ();
	}

	public void CounterReset()
	{
		conter_to_show = 3;
	}

	public void ShowInterstitialAd()
	{
		conter_to_show--;
		if (conter_to_show == 0) 
		{
			conter_to_show = 3;
			AndroidAdMobController.Instance.ShowInterstitialAd ();
		}
	}




	public void CreateBannerCustomPos(int _x,int _y)
	{

		if(banner1 != null)
		{
			BannerShow(_x,_y);
			return;
		}
		   
	   banner1 = AndroidAdMobController.Instance.CreateAdBanner (_x,_y, GADBannerSize.MEDIUM_RECTANGLE);
	}
	public void BannerHide()
	{
		if(banner1 == null) return;
		banner1.Hide ();
	}
	public void BannerShow()
	{
		if(banner1 == null) return;
		banner1.Show ();
	}
	void BannerShow(int _x,int _y)
	{
		if(banner1 == null) return;
		
		banner1.SetBannerPosition (_x,_y);
		banner1.Show ();

	}
	void BannerRefresh()
	{
		banner1.Refresh ();
	}

	public void BannerDestrouy()
	{	
		if(banner1 == null) return;
		AndroidAdMobController.Instance.DestroyBanner(banner1.id);
	    banner1 = null;  
	}
	

	void OnBannerLoaded(GoogleMobileAdBanner eventBanner)
	{
		
	}	


	
	void OnInterstisialsLoaded()
	{
		IsInterstisialsAdReady = true;
	}
	
	void OnInterstisialsOpen()
	{
	    IsInterstisialsAdOpen = true;
	    IsInterstisialsAdReady = false;
	}
	
	void OnInterstisialsClosed()
	{
		
		if (PlayerPrefs.GetInt ("Ads", 0) == 0) 
			BannerShow();
		
        IsInterstisialsAdOpen  = false;
		AndroidAdMobController.Instance.LoadInterstitialAd ();
	}

	#endif

}
