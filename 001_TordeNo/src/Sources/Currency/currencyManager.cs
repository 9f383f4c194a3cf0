/*
 * Handles in-app purchases and the in-game cash balance, all of it stored in g.cfg.
 * initializePurchasableItems registers the product IDs with g.inAppManager. inAppPurchased and
 * inAppStatusChanged then update the cash counters and the ownership flags from purchase events.
 * getRemainingCash derives the balance from those counters, and consumeCash and addReward add to
 * them. Debug messages go through inAppErrorCallback, which may batch them in static state.
 */
using Snippets;
using System;
using System.Collections.Generic;

namespace TordeNo
{
	static class CurrencyManager
	{
		/// <summary>
		/// Batch buffer and count for inAppErrorCallback; they persist across calls until a batch
		/// is sent.
		/// </summary>
		static string accumulatedString = "";
		static int accumulatedCount=0;
		
		
		public static void initializePurchasableItems() 
		{
			List<ManualInAppInfo> productList = new List<ManualInAppInfo>();
			productList.Add(new ManualInAppInfo(){ productID="removeads.0", description="No Ads"});
			productList.Add(new ManualInAppInfo(){ productID="unlockall.0", description="No Ads + Infinite Ammo & Cash"});
			productList.Add(new ManualInAppInfo(){ productID="ccash50", description="GET 50▼"});
			productList.Add(new ManualInAppInfo(){ productID="ccash250", description="GET 250▼"});
			productList.Add(new ManualInAppInfo(){ productID="infiniteammo.0", description="No Ads + Infinite ammo"});

			g.inAppManager.setProductListIDs(productList);
		}
		
		

		public static void inAppPurchased(object sender, InAppPurchasedEventArgs args)
		{
			if (args.productID.StartsWith("ccash"))
			{
				// The digits after the five-character "ccash" prefix give the amount, so
				// "ccash250" credits 250.
				int cash= Snippets.cpp.atoi(args.productID.Substring(5));

				g.cfg.consumableCashBought += cash;
				g.playerLog.addToLog("ccash", cash);
				
				// Consumed so the same consumable can be bought again; the data is saved right
				// after so the credit persists.
				g.inAppManager.consumePurchase(args.productID); //evita que pugui comprar-ho varias vegades
				
				GameStorage.saveData();
			}
		}		

		/// <summary>
		/// Last logged flag combination, so "buystatus" is written only when it differs.
		/// </summary>
		static string lastInAppStatusString = null;
		public static void inAppStatusChanged(object sender, EventArgs args)
		{
			if (g.cfg.iapLogAll)
				inAppErrorCallback("inAppStatusChanged called");
			
				
			// Bought cash is rebuilt from the full purchase count on every call, not added to, so
			// repeated status events don't double it.
			int totalDiners = 0;
			int cash;
			
			cash = g.inAppManager.countPurchasedItemsStartingWith("cash50");
			totalDiners += cash * 50;
			
			cash = g.inAppManager.countPurchasedItemsStartingWith("cash110");
			totalDiners += cash * 110;
			
			cash = g.inAppManager.countPurchasedItemsStartingWith("cash175");
			totalDiners += cash * 175;
			
			cash = g.inAppManager.countPurchasedItemsStartingWith("cash250");
			totalDiners += cash * 250;
			
			cash = g.inAppManager.countPurchasedItemsStartingWith("cash500");
			totalDiners += cash * 500;

			g.cfg.cashBought = totalDiners;
			
			if (g.cfg.cashBought > 0)
				TrackerManager.trackEvent("diners",string.Format("{0}", g.cfg.cashBought), "");
				
				
			//CORREGIR els estats de no-ads
			g.cfg.allUnlockedPurchased = false;
			g.cfg.infiniteAmmoPurchased = false;
			g.cfg.noAdvertsPurchased = false;
				
			// The three flags were cleared just above, so items no longer listed by the manager
			// lose their flags here.
			cash = g.inAppManager.countPurchasedItemsStartingWith("removeads");
			g.cfg.noAdvertsPurchased |= (cash > 0);
				
			cash = g.inAppManager.countPurchasedItemsStartingWith("infiniteammo");
			g.cfg.infiniteAmmoPurchased |= (cash > 0);
			
			// Infinite ammo also grants no-ads, matching its product description.
			g.cfg.noAdvertsPurchased |= (cash > 0);
	
			cash = g.inAppManager.countPurchasedItemsStartingWith("unlockall");
			g.cfg.allUnlockedPurchased |= (cash > 0);
			
			// Unlock-all implies both infinite ammo and no-ads.
			g.cfg.infiniteAmmoPurchased |= (cash > 0);
			g.cfg.noAdvertsPurchased |= (cash > 0);
			
			if (totalDiners != g.cfg.cashBought)
				g.playerLog.addToLog("pdchange", totalDiners.ToString(), g.cfg.cashBought.ToString());
				
			
			//si es canvi, el grabam
			string buyStatus = string.Format("{0} {1} {2}", g.cfg.noAdvertsPurchased, g.cfg.infiniteAmmoPurchased, g.cfg.allUnlockedPurchased);
			if (buyStatus != lastInAppStatusString) 
			{
				g.playerLog.addToLog ("buystatus", buyStatus, (string)null);
				lastInAppStatusString = buyStatus;
			}
			
			if (g.cfg.iapLogAll)
				inAppErrorCallback(string.Format("inAppStatus changed ended: td {0}  ads {1}", totalDiners, g.cfg.noAdvertsPurchased));
		}
		
		public static void inAppErrorCallback(object sender, InAppDebugMessageEventArgs args)
		{
			inAppErrorCallback(args.msg);
		}
		
		public static void inAppErrorCallback(string msg)
		{
			// With iapAcumulateErrors at 3, three timestamped lines are sent as one log and the
			// buffer resets; at 1 or less, each message is sent at once.
			if (g.cfg.iapAcumulateErrors>1)
			{
				accumulatedString=accumulatedString + Snippets.ServerTime.getServerTimeAsSQLString() + "  ->  " + msg + "\r\n";
				accumulatedCount++;
				if (accumulatedCount>=g.cfg.iapAcumulateErrors)
				{ 
					TordeNo.Networking.NetSend.debugLog(-1, accumulatedString, "DEBUG_LOG");
					accumulatedCount=0;
					accumulatedString="";
				}
			}
			else
				TordeNo.Networking.NetSend.debugLog(-1, Snippets.ServerTime.getServerTimeAsSQLString() + "  ->  " + msg, "DEBUG_LOG");
				
		
		}
		
		public static int getRemainingCash()
		{
			// Example: free 5 + bought 50 + consumable 0 − spent 20 + bonus 0 + gifted 0 = 35;
			// unlock-all replaces any result with 999.
			int rem = g.cfg.cashFree + g.cfg.cashBought + g.cfg.consumableCashBought - g.cfg.cashSpent + g.cfg.cashBonus + g.cfg.cashRegalat;
			if (g.cfg.allUnlockedPurchased)
				rem=999;
			return rem;
		}
		
		public static void consumeCash(int cash)
		{
			g.cfg.cashSpent += cash;
		}
		
		
		
		
		public static void addReward(string rewardType, int amount)
		{
			// The credit is the configured rewardValue; amount only goes to the log.
			g.cfg.cashRegalat += g.cfg.rewardValue;
			g.playerLog.addToLog("rewardData", string.Format("{0} {1} {2}",rewardType,amount,g.cfg.rewardValue), (string)null);
		}
		
	}
}
