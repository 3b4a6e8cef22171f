using UnityEngine;
using OnePF;

namespace OnePF
{
	public interface IOpenIAB
	{
		/** Manage billing service connection */
		void init(OnePF.Options options);
		/// <summary>
		/// Links a generic SKU to the store-specific SKU used by the named store.
		/// </summary>
		void	mapSku(string sku, string storeName, string storeSku);
		void	unbindService();
		/** Check billing availability. */
		bool   	areSubscriptionsSupported();
		/** Query information about what is in inventory (available items and details) */
		void		queryInventory();
		void		queryInventory(string[] inAppSkus);
		/** Purchase */
		void		purchaseProduct(string sku, string developerPayload="");
		void		purchaseSubscription(string sku, string developerPayload="");

		/** Consume purchases */
		void 		consumeProduct(Purchase purchase);
		void		restoreTransactions();

		/** Utility */
		bool 	isDebugLog();
		void	enableDebugLogging(bool enabled);
		/// <summary>
		/// The tag overload sets the log tag used for debug output.
		/// </summary>
		void	enableDebugLogging(bool enabled, string tag);
	}
}
