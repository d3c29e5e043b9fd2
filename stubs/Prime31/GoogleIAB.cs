// Stand-in for the Google Play billing plug-in (Prime31.GoogleIAB), not the real service: no store is reached and nothing is paid.
using System;
using System.Collections.Generic;
using Headless;

namespace Prime31
{
	/// <summary>A product the player bought.</summary>
	public class GooglePurchase
	{
		public string productId { get; set; }
	}

	/// <summary>A product the store sells.</summary>
	public class GoogleSkuInfo
	{
		public string productId { get; set; }
		public string price { get; set; }
	}

	/// <summary>Billing calls; every answer comes on the next frame through GoogleIABManager.</summary>
	public static class GoogleIAB
	{
		/// <summary>Response code of a purchase that was not paid.</summary>
		public const int UNPAID = 1;
		/// <summary>The store's prices are not known here.</summary>
		public const string PLACEHOLDER_PRICE = "?.??";

		/// <summary>False: purchases answer unpaid. Only a test's own call sets it.</summary>
		public static bool AcceptPurchases;

		static GoogleIAB()
		{
			Engine.Resetting += () => AcceptPurchases = false;
		}

		public static void init(string publicKey)
		{
			Engine.NextFrame(() => GoogleIABManager.RaiseSupported(true));
		}

		/// <summary>One sku per asked id; the stand-in holds no purchases.</summary>
		public static void queryInventory(string[] skus)
		{
			var infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
				infos.Add(new GoogleSkuInfo { productId = sku, price = PLACEHOLDER_PRICE });
			Engine.NextFrame(() => GoogleIABManager.RaiseInventory(new List<GooglePurchase>(), infos));
		}

		public static void purchaseProduct(string sku)
		{
			bool accept = AcceptPurchases;
			Engine.NextFrame(() =>
			{
				if (accept)
					GoogleIABManager.RaisePurchase(sku);
				else
					GoogleIABManager.RaiseFailure("unpaid: " + sku, UNPAID);
			});
		}

		public static void consumeProduct(string sku)
		{
			Engine.NextFrame(() => GoogleIABManager.RaiseConsumed(sku));
		}
	}

	/// <summary>The billing answers, which the game's listener subscribes to.</summary>
	public static class GoogleIABManager
	{
		public static event Action<bool> billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		/// <summary>The error text and the response code.</summary>
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> productConsumedEvent;

		static GoogleIABManager()
		{
			Engine.Resetting += () =>
			{
				billingSupportedEvent = null;
				queryInventorySucceededEvent = null;
				purchaseSucceededEvent = null;
				purchaseFailedEvent = null;
				productConsumedEvent = null;
			};
		}

		internal static void RaiseSupported(bool supported) => billingSupportedEvent?.Invoke(supported);
		internal static void RaiseInventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
		internal static void RaisePurchase(string sku) => purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		internal static void RaiseFailure(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		internal static void RaiseConsumed(string sku) => productConsumedEvent?.Invoke(new GooglePurchase { productId = sku });
	}
}
