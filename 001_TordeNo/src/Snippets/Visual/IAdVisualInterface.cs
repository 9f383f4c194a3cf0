/*
 * Declares the callback types for in-app purchase info, refresh and error messages, the ad fetch
 * status values, and own-ad age ratings whose values match the age in years.
 */
using System;
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Snippets
{
	delegate void InAppInfoRegisterCallback(String formattedPrice, String name, String productID);
	public delegate void InAppPurchasesRefreshedCallback();
	public delegate void InAppErrorMessageCallback(String msg);

	public enum FetchStatus
	{
		Initializing,
		Fetching,
		Fetched,
		NoAd,
		Served,
		Dismissed
	}

	enum OwnAdsAgeRating
	{
		AllAges = 0,
		Age12 = 12,
		Age16 = 16
	}
}
