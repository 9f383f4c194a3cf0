/*
 * Plain data types shared by the in-app purchase wrappers: product and purchase records that carry
 * the platform's own object untyped, a manually configured product entry, and event argument
 * classes.
 */
using System;
using System.Diagnostics;

namespace Snippets
{
    [DebuggerDisplay("{name} {productID} {formattedPrice}")] 
    public class InAppInfo
    {
        public string formattedPrice;
        public string productID;
        public string name;
        /// <summary>
        /// Holds the platform's product object; the Android wrapper casts it back to Product when
        /// buying.
        /// </summary>
        public Object product;
        public string currencyCode;
        public string currencySymbol;


        // a way to print sign for euro etc since some phones can't print it in our font
        public string getPrintableCurrencyName(KFont4 font)
        {
            // Example: symbol "€" that the font cannot print, with code "EUR", gives " EUR"; with
            // neither field set the result is "".
            if (currencySymbol != null && font.allCharactersPrintable(currencySymbol))
                return currencySymbol;
            if (currencyCode != null)
                return " " + currencyCode;
            return "";
        }
    }

    [DebuggerDisplay("{productID} {description}")]
    public class ManualInAppInfo
    {
        public string productID;
        public string description;
        public bool consumable;
    }

    public class PurchaseInfo
    {
        public string productID;
        /// <summary>
        /// Holds the platform purchase object, cast back when consuming.
        /// </summary>
        public System.Object purchase;
    }

    public class InAppDebugMessageEventArgs : EventArgs
    {
        public string msg;

        public InAppDebugMessageEventArgs(string _msg)
        {
            msg = _msg;
        }
    }

    public class InAppPurchasedEventArgs : EventArgs
    {
        public string productID;
    }
}
