// Stand-in for the Xamarin.InAppBilling component (Google Play billing): only the members the project
// calls. It connects and answers as for an app with nothing to sell and nothing bought: no products,
// no purchases, a purchase attempt fails as unavailable. A purchase can only be made owned by a
// test's own call of InAppBillingHandler.AddTestPurchase.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;

namespace Xamarin.InAppBilling
{
	public enum InAppBillingErrorType { Unknown, BillingNotSupported }

	public class Product
	{
		public string ProductId { get; set; }
		public string Price { get; set; }
	}

	public class Purchase
	{
		public string OrderId { get; set; }
		public string ProductId { get; set; }
		public long PurchaseTime { get; set; }
		public string DeveloperPayload { get; set; }
		public string PurchaseToken { get; set; }
	}

	public class InAppBillingServiceConnection
	{
		public InAppBillingServiceConnection(Activity activity, string publicKey) { BillingHandler = new InAppBillingHandler(); }

		public event Action OnConnected;
		public event Action OnDisconnected;
#pragma warning disable CS0067 // the service is always there: no error to report
		public event Action<InAppBillingErrorType, string> OnInAppBillingError;
#pragma warning restore CS0067

		public bool Connected { get; private set; }
		public InAppBillingHandler BillingHandler { get; }

		/// <summary>Binds to the billing service: connected, on the UI thread.</summary>
		public void Connect()
			=> DeviceRuntime.Post(() =>
			{
				Connected = true;
				OnConnected?.Invoke();
			});

		public void Disconnect()
		{
			Connected = false;
			OnDisconnected?.Invoke();
		}
	}

	public class InAppBillingHandler
	{
		public const int BillingResponseResultItemUnavailable = 4;
		static readonly List<Purchase> s_Owned = new List<Purchase>();

		internal InAppBillingHandler() { }

#pragma warning disable CS0067 // raised by a purchase flow that completes or is cancelled: none does here
		public event Action<int, Purchase, string, string> OnProductPurchased;
		public event Action OnUserCanceled;
#pragma warning restore CS0067
		public event Action<int, string> OnProductPurchasedError;

		/// <summary>The test hook: makes the purchase owned ("inapp"), as if bought on the store.</summary>
		public static void AddTestPurchase(Purchase purchase)
		{
			lock (s_Owned)
				s_Owned.Add(purchase);
		}

		/// <summary>The store lists no product for this app.</summary>
		public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType) => Task.FromResult<IList<Product>>(new List<Product>());

		public IList<Purchase> GetPurchases(string itemType)
		{
			lock (s_Owned)
				return itemType == "inapp" ? new List<Purchase>(s_Owned) : new List<Purchase>();
		}

		public bool ConsumePurchase(Purchase purchase)
		{
			lock (s_Owned)
				return s_Owned.Remove(purchase);
		}

		/// <summary>No product is for sale: the purchase flow ends as unavailable.</summary>
		public void BuyProduct(string sku, string itemType, string payload)
			=> DeviceRuntime.Post(() => OnProductPurchasedError?.Invoke(BillingResponseResultItemUnavailable, sku));

		/// <summary>No purchase flow is open whose result this could be.</summary>
		public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}
	}

	public partial class Resource
	{
		public partial class String
		{
			public static int library_name;
		}
	}
}
