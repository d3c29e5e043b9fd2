/*
 * Wraps Prime31's GoogleIAB plugin to sell a fixed list of coin packs and a no-ads item through
 * one shared StoreManager. Init starts billing; SetBillingSupported, SetQueryInventorySuccedeed,
 * SetPurchases and SetSkus take in the store's answers and, when billing is supported, request the
 * inventory. CanMakePayments gates Purchase, which records the chosen index so that
 * PurchaseSucceeded or PurchaseFailed can consume the item and clear that index. Ad removal is
 * kept in the "NoAds" PlayerPrefs key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

public class StoreManager
{
	/// <summary>
	/// Created on the first GetInstance call and shared after that.
	/// </summary>
	private static StoreManager Instance;
	private bool	m_bInitialized 		= false;
	private bool	m_bPurchasing 		= false;
	
	private bool	m_bBillingSupported 		= false;
	private bool 	m_QuerYInventorySucceeded 	= false;
	
	private List<GooglePurchase> m_listOfPurchases;
	private List<GoogleSkuInfo> m_ListOfSkus;
	/// <summary>
	/// Set to -1 when no purchase is pending. Purchase sets it, and both result callbacks reset it
	/// to -1.
	/// </summary>
	private int m_nCurrentProductIndex = -1;
		
	/// <summary>
	/// The positions in this array act as product indices for Purchase, GetPrice and
	/// PurchasedProduct. SetPurchases depends on indices 3 to 6, so reordering the array changes
	/// its behaviour.
	/// </summary>
	private string[]	m_ProductIdentifiers 	= new string[]
	{
		"ski_champion_1000_coins_pack",
		"ski_champion_3000_coins_pack",
		"ski_champion_7000_coins_pack",
		"ski_champion_20000_coins_pack",
		"ski_champion_45000_coins_pack",
		"ski_champion_100000_coins_pack",
		"ski_champion_no_ads"
	};
		
	public StoreManager()
	{

	}
	
	public static StoreManager GetInstance()
	{
		if(Instance == null)
		{
			Instance = new StoreManager();
		}
		
		return Instance;
	}
	
	public void Init()
	{
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		// pass in your key on start 
		GoogleIAB.init( key );
	}
	
	/// <summary>
	/// The inventory request for every identifier is sent only when billing is reported as
	/// supported.
	/// </summary>
	public void SetBillingSupported(bool _bBillingSupported)
	{
		m_bBillingSupported = _bBillingSupported;
		
		if(m_bBillingSupported)
		{
			GoogleIAB.queryInventory( m_ProductIdentifiers );		
		}
	}
	
	public bool isBillingSupported()
	{
		return m_bBillingSupported;
	}
	
	public void SetQueryInventorySuccedeed(bool _bSuccess)
	{
		m_QuerYInventorySucceeded = _bSuccess;
	}
	
	public bool QuerYInventorySucceeded()
	{
		return(m_QuerYInventorySucceeded);
	}
	
	/// <summary>
	/// An owned pack at index 3, 4 or 5, or the no-ads item, sets NoAds. Every owned item other
	/// than no-ads that has no "Consumed_" key is consumed again, for example the 1000-coin pack at
	/// index 0.
	/// </summary>
	public void SetPurchases(List<GooglePurchase> _listOfPurchases)
	{
		m_listOfPurchases = _listOfPurchases;
		
		Debug.Log("PURCHASED PRODUCTS:");
		
		for(int nProduct = 0; nProduct < _listOfPurchases.Count; ++nProduct)
		{
			Debug.Log("PRODUCT" + nProduct + "  " + _listOfPurchases[nProduct].productId);
			
			if(_listOfPurchases[nProduct].productId == m_ProductIdentifiers[3] ||
				_listOfPurchases[nProduct].productId == m_ProductIdentifiers[4] || 
				_listOfPurchases[nProduct].productId == m_ProductIdentifiers[5] ||
				_listOfPurchases[nProduct].productId == m_ProductIdentifiers[NO_AD_PRODUCT_INDEX] )
			{
				// remove ads
				PlayerPrefs.SetInt( "NoAds", 1 );
				PlayerPrefs.Save();
			}
			
			
			if( !PlayerPrefs.HasKey( "Consumed_" + _listOfPurchases[nProduct].productId ) && _listOfPurchases[ nProduct ].productId != m_ProductIdentifiers[ NO_AD_PRODUCT_INDEX ]  )
			{
				Debug.Log("----> PRODUCT NOT CONSUMED : " + _listOfPurchases[nProduct].productId );
				GoogleIAB.consumeProduct( _listOfPurchases[ nProduct ].productId );
			}
		}
	}
	
	public void SetSkus(List<GoogleSkuInfo> _ListOfSkus)
	{
		m_ListOfSkus = _ListOfSkus;
		
		for(int i = 0; i < m_ListOfSkus.Count; ++i)
		{
			Debug.Log("** IAP ID : " + m_ProductIdentifiers[i]);
			Debug.Log("** SKU ID : " + m_ListOfSkus[i].productId + "  PRICE : " + m_ListOfSkus[i].price);
		}
	}
		
	/// <summary>
	/// This needs at least as many SKUs as identifiers, which is seven.
	/// </summary>
	public bool CanMakePayments()
	{
		return 	m_bBillingSupported && 
			m_QuerYInventorySucceeded &&
			m_ListOfSkus.Count >= m_ProductIdentifiers.Length;
	}
	
	/// <summary>
	/// The lookup matches on product id, not position, so index 2 finds the 7000-coin SKU wherever
	/// it sits. It returns "----" when there is no list, when the index is past the count, or when
	/// no id matches.
	/// </summary>
	public string GetPrice(int _skuIndex)
	{
		if(m_ListOfSkus != null && _skuIndex < m_ListOfSkus.Count)
		{
			for(int i = 0; i < m_ListOfSkus.Count; ++i)
			{
				if(m_ListOfSkus[i].productId.Equals(m_ProductIdentifiers[_skuIndex]))
				{
					return m_ListOfSkus[i].price;
				}
			}
		}
		else
		{
			return "----";
		}
		
		return "----";
	}
		
	/// <summary>
	/// When payments are unavailable, the call does nothing.
	/// </summary>
	public void Purchase( int _productIndex )
	{
		if( CanMakePayments() )
		{
			Debug.Log( "SEND PURCHASE REQUEST TO STORE" );
			GoogleIAB.purchaseProduct( m_ProductIdentifiers[_productIndex] );
			m_bPurchasing = true;
			m_nCurrentProductIndex = _productIndex;
		}
	}

	/// <summary>
	/// Only consumables lose their "Consumed_" key and are consumed. The main camera then receives
	/// the stored index through SendMessage.
	/// </summary>
	public void PurchaseSucceeded(string _productID)
	{ 
		m_bPurchasing = false;
		Debug.Log("Purchased Successfully : " + _productID);
		if( m_nCurrentProductIndex != NO_AD_PRODUCT_INDEX )
		{
			PlayerPrefs.DeleteKey( "Consumed_" + _productID );
			PlayerPrefs.Save();
			GoogleIAB.consumeProduct( m_ProductIdentifiers[m_nCurrentProductIndex] );
		}
		
		Camera.main.SendMessage("PurchasedProduct", m_nCurrentProductIndex);
		m_nCurrentProductIndex = -1;
	}
	
	public void PurchaseFailed(string _error, int _response)
	{ 
		m_bPurchasing = false;
		Debug.Log("Purchased Failed : " + _error);
		// A response of 7 for a consumable also leads to that product being consumed.
		if( _response == 7 && m_nCurrentProductIndex != NO_AD_PRODUCT_INDEX  )
		{
			GoogleIAB.consumeProduct( m_ProductIdentifiers[m_nCurrentProductIndex] );
			Debug.Log("---> Consumed Product: " + m_ProductIdentifiers[m_nCurrentProductIndex]);
		}
		m_nCurrentProductIndex = -1;
	}
	     
    public bool IsPurchasing()
    {
    	return m_bPurchasing;
    }
	
	/// <summary>
	/// This must equal the position of the no-ads identifier, which is the last entry.
	/// </summary>
	private static int NO_AD_PRODUCT_INDEX = 6;
	
}
