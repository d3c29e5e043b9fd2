/*
 * Relays Google Play billing events to StoreManager. The private constructor subscribes the
 * handlers to GoogleIABManager's static events, so GetInstance must be called once before billing
 * answers arrive. Later calls return that same instance, so each event is handled once.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

// Passes Google Play billing's answers to StoreManager; started with the program, it lives across scenes.
public class GoogleIABEventListener
{
	private static GoogleIABEventListener Instance;

	private GoogleIABEventListener()
	{
		GoogleIABManager.billingSupportedEvent += BillingSupported;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		GoogleIABManager.productConsumedEvent += ProductConsumed;
	}

	public static GoogleIABEventListener GetInstance()
	{
		if(Instance == null)
		{
			Instance = new GoogleIABEventListener();
		}
		return Instance;
	}

	public virtual void BillingSupported(bool _bSupported)
	{
		StoreManager.GetInstance().SetBillingSupported(_bSupported);
	}

	public virtual void QueryInventorySucceeded(List<GooglePurchase> _purchases, List<GoogleSkuInfo> _skus)
	{
		// The success flag is set before the purchase and product lists are handed over.
		StoreManager.GetInstance().SetQueryInventorySuccedeed(true);
		StoreManager.GetInstance().SetPurchases(_purchases);
		StoreManager.GetInstance().SetSkus(_skus);
	}

	public virtual void PurchaseSucceeded(GooglePurchase _purchase)
	{
		StoreManager.GetInstance().PurchaseSucceeded(_purchase.productId);
	}

	public virtual void PurchaseFailed(string _error, int _response)
	{
		StoreManager.GetInstance().PurchaseFailed(_error, _response);
	}

	// StoreManager.SetPurchases consumes again what has no Consumed_ key.
	public virtual void ProductConsumed(GooglePurchase _purchase)
	{
		// One key per product id, saved at once so the mark survives a restart.
		PlayerPrefs.SetInt("Consumed_" + _purchase.productId, 1);
		PlayerPrefs.Save();
	}
}
