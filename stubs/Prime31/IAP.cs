// Stand-in for Prime31's cross-platform IAP combo (IAP, IAPProduct): every purchase answers unpaid and nothing is owned, unless a test sets TestPurchasesSucceed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class IAP
	{
		/// <summary>Test-only switch: only a test's own call may set this. When true a purchase succeeds and is recorded as owned.</summary>
		public static bool TestPurchasesSucceed;
		public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			List<IAPProduct> products = new List<IAPProduct>();
			foreach (string sku in androidSkus)
				products.Add(new IAPProduct { productId = sku, title = sku, price = "0.99" });
			Engine.Output("[Billing] products: " + products.Count);
			completionHandler(products);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Purchase(productId, true, completionHandler);
		}

		/// <summary>A consumable is used up at once, so it is never listed as owned.</summary>
		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			Purchase(productId, false, completionHandler);
		}

		static void Purchase(string productId, bool keep, Action<bool, string> completionHandler)
		{
			if (TestPurchasesSucceed)
			{
				if (keep)
					androidPurchasedItems.Add(new GooglePurchase { productId = productId, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
				Engine.Output("[Billing] purchase " + productId + ": paid");
				completionHandler(true, null);
				return;
			}
			Engine.Output("[Billing] purchase " + productId + ": unpaid");
			completionHandler(false, "unpaid");
		}
	}

	public class IAPProduct
	{
		public string productId;
		public string title;
		public string price;

		public override string ToString()
		{
			return productId + " " + price;
		}
	}
}
