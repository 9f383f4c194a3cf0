/*
 * Connects the game to Android in-app billing and mirrors the store's catalogue and owned items
 * into the base class lists. initialize opens the service connection. On each connect it marks the
 * wrapper usable, refreshes the product and purchase lists and hooks the purchase callbacks, and
 * on disconnect it queues a reconnect on the thread pool. refreshPurchasedItems starts an
 * asynchronous inventory query that rebuilds inAppList and purchasedItems. purchaseProduct looks a
 * product up in inAppList and hands it to the billing handler. Errors are logged and, once per
 * instance, sent as crash reports together with the game's log text.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Xamarin.InAppBilling;
using Xamarin.InAppBilling.Utilities;
using System;
using Object = Java.Lang.Object;
using Debug = System.Diagnostics.Debug;
using System.Linq;
using TordeNo;
using TordeNo.Networking;

namespace Snippets
{
    public class InAppWrapper : InAppWrapperBase
    {
        private InAppBillingServiceConnection _serviceConnection;

        /// <summary>
        /// Counters of connects, disconnects and reconnect attempts, written into the log line of
        /// each purchase attempt.
        /// </summary>
        private int nConnections;
        private int nDisconnections;
        private int nReconnections;

        /// <summary>
        /// Set after the first exception reaches inAppExceptionHandler, so later exceptions are
        /// only logged.
        /// </summary>
        private bool oneGPIExceptionSent = false;
        public override void initialize(InAppPurchasedHandler purchaseHandler, InAppPurchasesRefreshedHandler inAppRefreshHandler, bool logErrors=false, bool logAll=false)
        {
            base.initialize(purchaseHandler, inAppRefreshHandler, logErrors, logAll);

            try {

                _serviceConnection = new InAppBillingServiceConnection((TordeNo.g.activity as Activity), TordeNo.g.androidApplicationKey);

                // Runs on every connect, including those started by the reconnect below; each run
                // subscribes the two BillingHandler callbacks again.
                _serviceConnection.OnConnected += () => {
                    nConnections++;

                    isAvailable = true;
                    isConnected = true;
                    refreshPurchasedItems();
                    _serviceConnection.BillingHandler.OnProductPurchased += (response, purchase, purchaseData, purchaseSignature) => {
                        TordeNo.g.log("OnProductPurchased called");
                        // The app is notified before the lists are refreshed, so a handler reading
                        // purchasedItems at that moment sees the previous contents.
                        notifyPurchaseToApp(purchase.ProductId);
                        refreshPurchasedItems();
                    };

                    _serviceConnection.BillingHandler.OnProductPurchasedError += (responseCode, sku) => {
                        string message = String.Format("product purchase error {0} {1}", responseCode, sku);
                        message += getLogTextForErrorReporting();
                        TordeNo.g.log("OnPPE " + message);
                        CrashReportHelper.reportUnhandledException(null, message);
                    };
                };

                _serviceConnection.OnDisconnected += () => {
                    nDisconnections++;
                    isConnected = false;
                    TordeNo.g.log("service has been disconnected");
                    // Reconnection happens off the calling thread and is retried on every
                    // disconnect, with no limit on attempts.
                    ThreadTools.runInThreadPool(() => {
                        TordeNo.g.log("try reconnect");
                        nReconnections++;
                        _serviceConnection.Connect();
                    });
                };

                _serviceConnection.Connect();

                // Stays false if the connection constructor or Connect throws; the exception is
                // reported instead.
                isInitialized = true;
            }
            catch (Exception e) {
                CrashReportHelper.reportUnhandledException(e);
            }
        }

        public void handleActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Forwards an activity result to the billing handler, doing nothing until a connection
            // and its handler exist.
            if (_serviceConnection != null && _serviceConnection.BillingHandler != null)      {
                _serviceConnection.BillingHandler.HandleActivityResult(requestCode, resultCode, data);
            }
        }

        public void reconnect()
        {
        }

        public void close()
        {
            try 
        {
                if (_serviceConnection != null) _serviceConnection.Disconnect();
            } catch {

        }
        }

        private void createProductList(IList<Product> _products)
        {
            // A null list returns early and leaves the previous inAppList in place.
            if (_products == null) {
                if (logAll) emitDebugMessage("products is null!!!");
                return;
            }
            if (logAll) emitDebugMessage("products is not null");

            var newInAppList = new List<InAppInfo>();
            foreach (Product _product in _products) {
                var inAppInfo = new InAppInfo();
                inAppInfo.name = _product.Title;
                inAppInfo.formattedPrice = _product.Price;
                inAppInfo.productID = _product.ProductId;
                inAppInfo.currencyCode = _product.Price_Currency_Code;
                inAppInfo.product = _product;
                newInAppList.Add(inAppInfo);
            }
            // The finished list replaces inAppList in one assignment, so readers never see a
            // partly built list.
            inAppList = newInAppList;
        }

        void createPurchasedItemList(IList<Purchase> purchases)
        {
            // Rebuilt from scratch, so items no longer returned by the store drop out.
            purchasedItems.Clear();
            foreach (Purchase _product in purchases) {
                PurchaseInfo inAppInfo = new PurchaseInfo();
                inAppInfo.productID = _product.ProductId;
                inAppInfo.purchase = _product;
                purchasedItems.Add(inAppInfo);
                TordeNo.g.log("This is purchased: " + _product.ProductId);
                if (logErrors) emitDebugMessage("This is purchased: " + _product.ProductId);
            }

            if (logErrors) emitDebugMessage("Purchases: " + purchases.Count());
        }

        string getLogTextForErrorReporting()
        {
            string logText = "";
            // Joins every log line with a trailing newline; an empty log gives an empty string.
            for (int i = 0; i < TordeNo.g.logText.Count(); i++) {
                logText += TordeNo.g.logText[i] + "\n";
            }
            return logText;
        }

        void inAppExceptionHandler(Exception e, string extra)
        {
            TordeNo.g.log(e.Message);
            if (!oneGPIExceptionSent) {
                // The extra tag passed by each call site is prefixed to the full log text in the
                // report.
                CrashReportHelper.reportUnhandledException(e, extra + " " + getLogTextForErrorReporting());
            }
            oneGPIExceptionSent = true;
}

        async void retrieveInAppInfo()
        {
            if (_serviceConnection == null) {
                return;
            }
            if (logAll) emitDebugMessage("retrieving in app info");

            IList<Product> _products;
            try {
                if (_serviceConnection == null) {
                    TordeNo.g.log("SC null");
                    return;
                }
                if (_serviceConnection.BillingHandler == null) {
                    TordeNo.g.log("BH null");
                    return;
                }
                var productIDs = getProductIDsAsStringList();

                // The method returns to its caller at this await, so refreshPurchasedItems
                // continues before the products arrive.
                _products = await _serviceConnection.BillingHandler.QueryInventoryAsync(productIDs, "inapp");
            }
            catch (Exception e) {
                if (_serviceConnection.BillingHandler == null) {
                    TordeNo.g.log("BH null 2");
                }

                inAppExceptionHandler(e, "z1");
                return;
            }

            try {
                createProductList(_products);
                if (_serviceConnection.BillingHandler != null) {
                    var purchases = _serviceConnection.BillingHandler.GetPurchases("inapp");

                    // Returning here skips the base refresh below, so no second refresh
                    // notification is raised.
                    if (purchases == null)
                        return;

                    createPurchasedItemList(purchases);
                }
            }
            catch (Exception e) {
                inAppExceptionHandler(e, "z2");
            }

            // Raised after the lists are rebuilt, on top of the immediate notification from
            // refreshPurchasedItems.
            base.refreshPurchasedItems();
        }

        public override void refreshPurchasedItems()
        {
            // Starts the asynchronous query and returns at its first await; the base call then
            // notifies listeners at once, with the lists as they were before the query.
            retrieveInAppInfo();
            base.refreshPurchasedItems();
        }

        public override string purchaseProduct(string productName)
        {
            try {
                // Each failure is thrown as an exception so the catch below sends it through
                // inAppExceptionHandler; the method returns an empty string either way.
                if (!isAvailable) {
                    TordeNo.g.log("Tried to purchase but no available");
                    throw new Exception("purchaseError");
                }

                InAppInfo inAppInfo = getInAppByID(productName);
                if (inAppInfo == null) {
                    TordeNo.g.log("Hey, tried to purchase " + productName + " but it was not there!");
                    throw new Exception("purchaseError");
                }

                // Placeholder {3} is the product name and {0}–{2} are the connect, disconnect and
                // reconnect counters.
                TordeNo.g.log(String.Format("Trying to purchase {3}  ({0} {1} {2})", nConnections, nDisconnections, nReconnections, productName));

                if (logAll)
                    emitDebugMessage("Trying to purchase " + productName);


                if (_serviceConnection.BillingHandler == null) {
                    // After the cpp.sleep call the handler is checked again; if it is still null
                    // the purchase fails, otherwise a debug message is sent and the purchase goes
                    // ahead.
                    cpp.sleep(5000);
                    if (_serviceConnection.BillingHandler == null) {
                        TordeNo.g.log("Billing handler is null. Waiting X seconds to resurrect");
                        throw new Exception("purchaseError");
                    } else
                        NetSend.debugLog(0, "Billing handler was null but we resurrected it");
                }

                // The result arrives later through OnProductPurchased or OnProductPurchasedError.
                _serviceConnection.BillingHandler.BuyProduct(inAppInfo.product as Product);
            }
            catch (Exception e) {
                inAppExceptionHandler(e, "z3");
            }
            return "";
        }

        public void __DEBUG__consumeAllPurchases()
        {
            if (_serviceConnection == null) {
                return;
            }
            if (_serviceConnection.BillingHandler == null) {
                return;
            }
            var purchases = _serviceConnection.BillingHandler.GetPurchases("inapp");
            // Consumes every owned in-app purchase returned by the handler.
            foreach (var _purchase in purchases) {
                _serviceConnection.BillingHandler.ConsumePurchase(_purchase);
            }
        }

        public bool consumePurchase(string productID)
        {
            try {
                // Consumes only the first entry with a matching ID and returns true once the call
                // is made; the entry stays in purchasedItems until the next refresh. Any exception
                // gives false.
                for (int i = 0; i < purchasedItems.Count; i++) {
                    if (purchasedItems[i].productID == productID) {
                        _serviceConnection.BillingHandler.ConsumePurchase(purchasedItems[i].purchase as Purchase);
                        return true;
                    }
                }
            }
            catch {
            }
            return false;
        }
    }
}
