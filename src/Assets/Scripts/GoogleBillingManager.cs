/*
 * Registers the shop's product ids with the Android in-app purchase plugin, loads the store and
 * turns its purchase and consume events into game effects. init hooks three static handlers once.
 * When a coin pack is bought, it is consumed, and only a successful consume passes the pack id to
 * the shop. The endless-energy and remove-ads items take effect as soon as they are bought. When
 * billing setup succeeds, the setup handler removes itself and asks the plugin for product
 * details.
 */
using UnityEngine;

public class GoogleBillingManager : MonoBehaviour
{
	// each product in your app should have a unique product id
	public const string PURCHAS_1  = "pay_coins_1";
	public const string PURCHAS_5  = "pay_coins_2";
	public const string PURCHAS_10 = "pay_coins_3";
	public const string PURCHAS_25 = "pay_coins_4";
	public const string PURCHAS_50 = "pay_coins_5";
	public const string PURCHAS_TEST = "android.test.purchased";
   
	public const string PURCHAS_UNLIM = "pay_endless_energy";
	public const string PURCHAS_REMOVE_ADS = "pay_remove_ads";



	/// <summary>
	/// Static guard so that products and handlers are registered only once per process. A second
	/// call to init would otherwise subscribe each handler again, and every callback would then run
	/// twice.
	/// </summary>
	private static bool ListnersAdded = false;


	void Start()
	{

	}


	private static bool _isInited = false;

	/// <summary>
	/// Call this before purchase or consume. Each product id is added before LoadStore is called.
	/// </summary>
	public static void init()
	{
		if (ListnersAdded)
			return;


		
		
		AndroidInAppPurchaseManager.Instance.AddProduct(PURCHAS_REMOVE_ADS);
		AndroidInAppPurchaseManager.Instance.AddProduct(PURCHAS_1);
		AndroidInAppPurchaseManager.Instance.AddProduct ( PURCHAS_5 );
		AndroidInAppPurchaseManager.Instance.AddProduct ( PURCHAS_10 );
		AndroidInAppPurchaseManager.Instance.AddProduct ( PURCHAS_25 );
		AndroidInAppPurchaseManager.Instance.AddProduct ( PURCHAS_50 );
		AndroidInAppPurchaseManager.Instance.AddProduct ( PURCHAS_UNLIM ); 
	


		// The handlers are static methods on static events, so they stay subscribed for the app's
		// lifetime, whether or not any GoogleBillingManager component exists.
		AndroidInAppPurchaseManager.ActionProductPurchased  += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed   += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;


		AndroidInAppPurchaseManager.Instance.LoadStore("YOUR_BASE64_ENCODED_PUBLIC_KEY");

		ListnersAdded = true;
	}

	public static void purchase(string SKU)
	{
		AndroidInAppPurchaseManager.Instance.Purchase(SKU);
	}

	public static void consume(string SKU)
	{
		AndroidInAppPurchaseManager.Instance.Consume(SKU);
	}

	public static bool isInited
	{
		get {
			return _isInited;
		}
	}

	/// <summary>
	/// Coin packs are consumed right away so they can be bought again, and coins are granted only
	/// after the consume succeeds. PURCHAS_UNLIM and PURCHAS_REMOVE_ADS are never consumed, so they
	/// stay owned.
	/// </summary>
	static  void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
	{
		if(purchase.SKU == PURCHAS_1)
		{
			consume(PURCHAS_1);
			
		}
		if(purchase.SKU == PURCHAS_5)
		{
			consume(PURCHAS_5);
			
		}
		if(purchase.SKU == PURCHAS_10)
		{
			consume(PURCHAS_10);
			
		}
		if(purchase.SKU == PURCHAS_25)
		{
			consume(PURCHAS_25);
			
		}
		if(purchase.SKU == PURCHAS_50)
		{
			consume(PURCHAS_50);
		}
		if(purchase.SKU == PURCHAS_UNLIM)
		{
			GUI_Shop.GetInstance().StockBuyResult();
			
		}

		if(purchase.SKU == PURCHAS_REMOVE_ADS)
		{
			// The ad manager's Start reads this "Ads" preference and skips ad setup when it is 1.
			PlayerPrefs.SetInt("Ads",1);
			
		}
	}


    /// <summary>
    /// Only the five coin packs have a branch here, so a consume event for any other SKU does
    /// nothing.
    /// </summary>
    static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {       
		   if(purchase.SKU == PURCHAS_1)
		   {
			   GUI_Shop.GetInstance().CoinBuyResult(PURCHAS_1);
			
		   }
		   if(purchase.SKU == PURCHAS_5)
		   {
		  	 GUI_Shop.GetInstance().CoinBuyResult(PURCHAS_5);
		  	
		   }
		   if(purchase.SKU == PURCHAS_10)
		   {
			  GUI_Shop.GetInstance().CoinBuyResult(PURCHAS_10);
			
		   }
		   if(purchase.SKU == PURCHAS_25)
		   {
			    GUI_Shop.GetInstance().CoinBuyResult(PURCHAS_25);
			
		   }
		   if(purchase.SKU == PURCHAS_50)
		   {
			GUI_Shop.GetInstance().CoinBuyResult(PURCHAS_50);
		   }

	}


	//events
		static void OnProductPurchased(BillingResult result)
        {
            // A failed purchase reaches neither the shop nor PlayerPrefs.
            if (result.isSuccess)
            {
                OnProcessingPurchasedProduct(result.purchase);

            }
            else
            {

            }
        }

        static void OnProductConsumed(BillingResult result)
        {
            if (result.isSuccess)
            {
                OnProcessingConsumeProduct(result.purchase);

            }
            else
            {
                
            }
        }

        static void OnBillingConnected(BillingResult result)
        {
           
            // The handler unsubscribes first, so a later setup event does not start product
            // retrieval again.
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

            if (result.isSuccess)
            {
                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
                AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
            }

        }

        static void OnRetrieveProductsFinised(BillingResult result)
        {
            // Shows a native Android message holding the SKU carried in the retrieval result.
            AndroidMessage.Create("RetriveProducts: ", "" + result.purchase.SKU);

        }

    }
