// Stand-in for Unity's store (UnityEngine.Purchasing), a billing service: it takes the products
// declared to it, gives each a price string and answers every purchase unpaid (OnPurchaseFailed).
// Only a test's own call may set pays; then the purchase goes through ProcessPurchase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider { }

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product> ();
		public Product WithID (string id) { return all.FirstOrDefault (p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); }
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection ();
		public static ConfigurationBuilder Instance (StandardPurchasingModule module) { return new ConfigurationBuilder (); }

		public ConfigurationBuilder AddProduct (string id, ProductType type)
		{
			// Each product gets a fixed price string, $0.99 for consumables and $2.99 for other
			// types. Unity's store fills metadata with the store's own localized price.
			products.all.Add (new Product {
				definition = new ProductDefinition { id = id, storeSpecificId = id, type = type },
				metadata = new ProductMetadata { localizedPriceString = type == ProductType.Consumable ? "$0.99" : "$2.99" },
				availableToPurchase = true
			});
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Whether the store takes payment; set only by a test.</summary>
		public static bool pays;

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = builder.products };
			// OnInitialized is called at once inside Initialize and never fails. Unity's store
			// answers asynchronously and can call OnInitializeFailed.
			listener.OnInitialized (store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase (Product product)
			{
				if (pays) listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
