// Stand-in for Xamarin.InAppBilling (Google Play in-app billing): answers unpaid. The products asked for are
// listed, nothing is owned and every purchase ends cancelled by the user (the store's purchase screen answers
// the activity Result.Canceled, kept in lastPurchaseResult); only a test's own call
// (InAppBillingServiceConnection.testSetPurchased) sets a purchase as owned.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Xamarin.InAppBilling
{
	public class Product
	{
		public string ProductId { get; set; }
		public string Title { get; set; }
		public string Price { get; set; }
		public string Price_Currency_Code { get; set; }
	}

	public class Purchase
	{
		public string ProductId { get; set; }
	}

	public class InAppBillingServiceConnection
	{
		static readonly List<string> owned = new List<string>();

		//! For tests only: the store reports productId as owned from now on.
		internal static void testSetPurchased(string productId)
		{
			lock(owned)
				owned.Add(productId);
		}

		public event Action OnConnected;
		//! The store never drops the connection.
		public event Action OnDisconnected { add {} remove {} }

		public InAppBillingHandler BillingHandler { get; private set; }
		readonly Activity activity;

		public InAppBillingServiceConnection(Activity activity, string publicKey)
		{
			this.activity = activity;
		}

		public void Connect()
		{
			BillingHandler = new InAppBillingHandler(owned, activity);
			OnConnected?.Invoke();
		}

		public void Disconnect()
		{
			BillingHandler = null;
		}
	}

	public class InAppBillingHandler
	{
		//! The request code of the store's purchase screen.
		public const int PurchaseRequestCode = 1001;
		//! What the store's purchase screen answered last, once the activity passed it on (HandleActivityResult).
		public static Result? lastPurchaseResult;

		readonly List<string> owned;
		readonly Activity activity;

		//! No purchase, nor purchase error, is ever reported: the user cancels every one.
		public event Action<int, Purchase, string, string> OnProductPurchased { add {} remove {} }
		public event Action<int, string> OnProductPurchasedError { add {} remove {} }

		internal InAppBillingHandler(List<string> owned, Activity activity)
		{
			this.owned = owned;
			this.activity = activity;
		}

		public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType)
		{
			IList<Product> products = skuList.Select(id => new Product { ProductId = id, Title = id, Price = "$0.99", Price_Currency_Code = "USD" }).ToList();
			return Task.FromResult(products);
		}

		public IList<Purchase> GetPurchases(string itemType)
		{
			lock(owned)
				return owned.Select(id => new Purchase { ProductId = id }).ToList();
		}

		//! The store's purchase screen opens and the user cancels: nothing is bought.
		public void BuyProduct(Product product)
		{
			activity.StartActivityForResult(new Intent(), PurchaseRequestCode);
		}

		public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
		{
			if(requestCode == PurchaseRequestCode)
				lastPurchaseResult = resultCode;
		}

		public bool ConsumePurchase(Purchase purchase)
		{
			lock(owned)
				return owned.Remove(purchase.ProductId);
		}
	}
}

namespace Xamarin.InAppBilling.Utilities
{
	//! The game's files only import this namespace; a namespace reaches them only through a type in it.
	static class ImportedOnly
	{
	}
}
