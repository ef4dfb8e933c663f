// Stand-in for the Android Native plugin's Google Play billing (AndroidInAppPurchaseManager, BillingResult,
// GooglePurchaseTemplate). No store can be reached here: every purchase answers unpaid, unless a test's own
// call to SetPaidForTests(true) has set the store to pay. No start, setting or player command sets it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class BillingResult
{
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;

	public BillingResult(bool isSuccess, string sku)
	{
		this.isSuccess = isSuccess;
		purchase = new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager Instance { get; } = new AndroidInAppPurchaseManager();

	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	readonly List<string> products = new List<string>();
	readonly HashSet<string> paid = new HashSet<string>();
	bool paysForTests;

	/// <summary>For a test's own use only: the store takes the payment of the purchases that follow.</summary>
	public void SetPaidForTests(bool pays) => paysForTests = pays;

	public void AddProduct(string sku)
	{
		if (!products.Contains(sku)) products.Add(sku);
	}

	public void LoadStore(string base64EncodedPublicKey)
	{
		Debug.Log("Billing: store loaded, " + products.Count + " products");
		ActionBillingSetupFinished?.Invoke(new BillingResult(true, string.Empty));
	}

	public void RetrieveProducDetails()
	{
		ActionRetrieveProducsFinished?.Invoke(new BillingResult(true, string.Join(",", products)));
	}

	public void Purchase(string sku)
	{
		bool ok = paysForTests && products.Contains(sku);
		if (ok) paid.Add(sku);
		Debug.Log("Billing: purchase " + sku + (ok ? " paid" : " not paid"));
		ActionProductPurchased?.Invoke(new BillingResult(ok, sku));
	}

	public void Consume(string sku)
	{
		bool ok = paid.Remove(sku);
		ActionProductConsumed?.Invoke(new BillingResult(ok, sku));
	}
}
