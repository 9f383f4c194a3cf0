/*
 * Platform-independent half of the in-app purchase wrapper. It holds the state flags, the product
 * catalogue and the owned-item list that a platform subclass fills in, plus the two app callbacks
 * stored by initialize. Subclasses must call the base initialize so the handlers and log flags are
 * set. They call refreshPurchasedItems and notifyPurchaseToApp to report changes. Lookup helpers
 * answer queries against inAppList and purchasedItems. The list of product IDs to query comes from
 * the manual product list kept in Preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TordeNo;

namespace Snippets
{
    public abstract class InAppWrapperBase
    {
        internal Wrapper _platformHandler;

        public delegate void InAppPurchasedHandler(object sender, InAppPurchasedEventArgs args);
        public delegate void InAppPurchasesRefreshedHandler(object sender, EventArgs args);

        public bool isInitialized;    // true if was called initialize()
        public bool isAvailable;      // true if iap is active and can purchase
        public bool isConnected;      // true if we are properly connected to google and thus have in app list

        public List<InAppInfo> inAppList;   // list of available products

        public List<PurchaseInfo> purchasedItems = new List<PurchaseInfo>();

        public InAppPurchasedHandler inAppPurchasedHandler;
        public InAppPurchasesRefreshedHandler inAppRefreshHandler;


        public virtual void initialize(InAppPurchasedHandler purchaseHandler, InAppPurchasesRefreshedHandler inAppRefreshHandler, bool logErrors=false, bool logAll=false)
        {
            this.inAppPurchasedHandler = purchaseHandler;
            this.inAppRefreshHandler = inAppRefreshHandler;
            this.logErrors = logErrors;
            this.logAll = logAll;
        }


        public virtual void refreshPurchasedItems()
        {
            if (inAppRefreshHandler != null)
                inAppRefreshHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Static, so the last purchased ID is shared by every wrapper instance.
        /// </summary>
        private static string s_lastPurchaseProductID;
        public void notifyPurchaseToApp(string productName)
        {
            // On Amazon the handler receives Preferences.AB_PURCHASE_ID_NOT_PURCHASED instead of
            // the product name, and lastPurchaseProductID is not updated.
            if (TordeNo.g.platformInfo.getInAppProvider() == PlatformInfo.InAppProvider.Amazon) {
                {
                    if (inAppPurchasedHandler != null)
                        inAppPurchasedHandler(this, new InAppPurchasedEventArgs { productID = Preferences.AB_PURCHASE_ID_NOT_PURCHASED });
                }
            } else {
                lastPurchaseProductID = productName;
                if (inAppPurchasedHandler != null)
                    inAppPurchasedHandler(this, new InAppPurchasedEventArgs { productID = productName });
            }
        }

        public abstract string purchaseProduct(string productName);

        public string lastPurchaseProductID {
            get {
                return s_lastPurchaseProductID;
            }
            set {
                s_lastPurchaseProductID = value;
            }
        }

        public event EventHandler<InAppDebugMessageEventArgs> OnInAppsDebugMessage;
        /// <summary>
        /// notifyPurchaseToApp invokes the inAppPurchasedHandler field, not this event.
        /// </summary>
        public event EventHandler<InAppPurchasedEventArgs> InAppPurchased;

        protected void emitDebugMessage(string msg) {
            OnInAppsDebugMessage.raise<InAppDebugMessageEventArgs>(this, new InAppDebugMessageEventArgs(msg));
        }

        public bool logErrors;
        public bool logAll;
        public InAppInfo getInAppByID(string productID)
        {
            // Linear search returning the first match; null when the list is missing or has no
            // such ID.
            if (inAppList != null) {
                for (int i = 0; i < inAppList.Count; i++) {
                    if (inAppList[i].productID == productID)
                        return inAppList[i];
                }
            }

            return null;
        }

        //! The first product of the family (code.0, code.1...) on sale and not owned, or null.
        public string getFirstAvailableOf(string code)
        {
            if (inAppList == null)
                return null;
            // Searches in inAppList order. Example: code "coins" matches "coins.0" and "coins.1"
            // but not "coins10.0"; if "coins.0" is owned, the result is "coins.1".
            InAppInfo info = inAppList.Find(x => x.productID.StartsWith(code + ".") && !purchasedItems.Exists(p => p.productID == x.productID));
            return info == null ? null : info.productID;
        }

        public int countPurchasedItemsStartingWith(string prefix)
        {
            // No dot is added here, so prefix "coins" also counts "coins10.0".
            return purchasedItems.Count(x => x.productID.StartsWith(prefix));
        }

        public void setProductListIDs(List<ManualInAppInfo> productList)
        {
            Preferences.saveManuallyInAppList(productList);
        }

        public ManualInAppInfo getInfoFromManualProductList(string productID)
        {
            return Preferences.loadManuallyInAppList().Find(x => x.productID == productID);
        }

        public List<string> getProductIDsAsStringList()
        {
            var productList = new List<string>();
            // With manual items every configured ID is queried; otherwise consumable entries are
            // left out.
            if (TordeNo.g.platformInfo.useManualInAppItems()) {
                productList = (Preferences.loadManuallyInAppList()).Select(x => x.productID).ToList();
            } else {
                var manualItems = Preferences.loadManuallyInAppList();
                productList = manualItems.Where(x => !x.consumable).Select(x => x.productID).ToList();
            }
            return productList;
        }
    }
}
