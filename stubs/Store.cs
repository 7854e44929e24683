// Stand-in for Unity IAP (the app store) and Unity Ads, billing and ad services that are not
// rebuilt here. The store holds only the products and prices that the host gives it, answers
// every purchase as unpaid and restores nothing, half a second later as a real store answers; only a test's own call to ApproveForTest makes a
// purchase go through. Ads are always ready; showing one prints a line and it plays to the end in a second.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public sealed class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get { return id; } }
	}

	public sealed class ProductMetadata
	{
		public string localizedTitle { get; internal set; }
		public string localizedPriceString { get; internal set; }
	}

	public sealed class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
		public override string ToString() { return definition.id; }
	}

	public sealed class ProductCollection
	{
		internal List<Product> m_products = new List<Product>();
		public Product WithID(string id) { return m_products.FirstOrDefault(p => p.definition.id == id); }
	}

	public sealed class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public sealed class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public sealed class ConfigurationBuilder
	{
		internal readonly List<(string id, ProductType type)> m_products = new List<(string, ProductType)>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { m_products.Add((id, type)); return this; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore.Initialize(listener, builder);
		}
	}

	/// <summary>The stand-in store: its catalogue comes from the host; it never takes a payment.</summary>
	public static class StandInStore
	{
		sealed class Controller : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product)
			{
				Engine.Print("store: purchase of " + product.definition.id + " not paid");
				Engine.Post(0.5f, () => s_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			public void RestoreTransactions(Action<bool> callback)
			{
				Engine.Print("store: restore found no purchases");
				Engine.Post(0.5f, () => callback(false));
			}
		}

		static readonly Dictionary<string, (string title, string price)> s_catalogue = new Dictionary<string, (string, string)>();
		static IStoreListener s_listener;
		static Controller s_controller;

		/// <summary>The store's listing for a product, as the store's console would hold it.</summary>
		public static void SetListing(string id, string title, string price) { s_catalogue[id] = (title, price); }

		internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			s_listener = listener;
			s_controller = new Controller();
			foreach (var (id, type) in builder.m_products)
			{
				if (!s_catalogue.TryGetValue(id, out var listing)) continue;
				s_controller.products.m_products.Add(new Product
				{
					definition = new ProductDefinition { id = id },
					metadata = new ProductMetadata { localizedTitle = listing.title, localizedPriceString = listing.price },
					availableToPurchase = true
				});
			}
			if (s_controller.products.m_products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
			else listener.OnInitialized(s_controller, s_controller);
		}

		/// <summary>For tests only: completes a purchase as if it had been paid.</summary>
		public static void ApproveForTest(string id)
		{
			var product = s_controller.products.WithID(id);
			s_listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }
		public static void Show(string placementId, ShowOptions showOptions = null)
		{
			Engine.Print("ads: showing " + (placementId ?? "video"));
			if (showOptions?.resultCallback != null) Engine.Post(1, () => showOptions.resultCallback(ShowResult.Finished));
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics { }
}
