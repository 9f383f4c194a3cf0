/*
 * Maps short country codes to rectangles inside one shared flag texture, so a caller can draw a
 * flag by pairing flagTexture with the rectangle that getFlagInfo returns. The static constructor
 * fills flagList with fixed code and rectangle pairs and then loads the texture. It runs once, the
 * first time any member of Flags is touched, so the list and the texture are both set before any
 * lookup returns. Lookups walk the list in order and compare codes exactly, and the class itself
 * never changes the list after construction.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Snippets;

namespace TordeNo
{
    /// <summary>
    /// Stores info from flag.png
    /// </summary>
    static class Flags
    {
        #region static fields
        /// <summary>
        /// List of flags (in the same order as the flag texture)
        /// </summary>
        public static List<Flag> flagList;

        /// <summary>
        /// Flag texture
        /// </summary>
        public static Texture2D flagTexture;
        #endregion

        #region constructors
        /// <summary>
        /// Runs before the first access to flagList, flagTexture or getFlagInfo, so there is no
        /// separate setup call. If anything in it throws, the runtime wraps the error in a
        /// TypeInitializationException and the type stays unusable for the rest of the process.
        /// </summary>
        static Flags()
        {
            // Each rectangle is an explicit pixel region of the texture, so lookups do not depend
            // on list position; the order only mirrors the image layout for whoever edits it.
            flagList = new List<Flag>();

            // in same order as flag.png
            flagList.Add(new Flag("AD", new Rectangle(0, 0, 46, 33)));     // Andorra
            // Entries in a row are packed edge to edge: AD spans width 46 from x 0, so AE starts
            // at x 46, and AE's width of 64 puts AL at 46 + 64 = 110. Changing one width means
            // shifting every later x in that row to match the image.
            flagList.Add(new Flag("AE", new Rectangle(46, 0, 64, 33)));     // Arab Emirates
            flagList.Add(new Flag("AL", new Rectangle(110, 0, 45, 33)));     // Albania
            flagList.Add(new Flag("AR", new Rectangle(155, 0, 64, 33)));     // Argentina
            flagList.Add(new Flag("AT", new Rectangle(219, 0, 48, 33)));     // Austria
            flagList.Add(new Flag("AU", new Rectangle(267, 0, 64, 33)));     // Australia
            flagList.Add(new Flag("AZ", new Rectangle(331, 0, 64, 33)));     // Azerbaijan

            flagList.Add(new Flag("BD", new Rectangle(395, 0, 53, 33)));     // Bangladesh
            flagList.Add(new Flag("BE", new Rectangle(448, 0, 38, 33)));     // Belgium
            flagList.Add(new Flag("BG", new Rectangle(486, 0, 48, 33)));     // Bulgaria
            flagList.Add(new Flag("BR", new Rectangle(534, 0, 46, 33)));     // Brasil
            flagList.Add(new Flag("BY", new Rectangle(580, 0, 64, 33)));     // Belarus

            flagList.Add(new Flag("CA", new Rectangle(644, 0, 64, 33)));     // Canada
            flagList.Add(new Flag("CH", new Rectangle(708, 0, 33, 33)));     // Switzerland
            flagList.Add(new Flag("CL", new Rectangle(741, 0, 48, 33)));     // Chile
            flagList.Add(new Flag("CN", new Rectangle(789, 0, 48, 33)));     // China
            flagList.Add(new Flag("CO", new Rectangle(837, 0, 48, 33)));     // Colombia
            flagList.Add(new Flag("CR", new Rectangle(885, 0, 53, 33)));     // Costa Rica
            // CT is only 32 pixels high, which leaves room for CU directly beneath it at y 32 in
            // the same column at x 938.
            flagList.Add(new Flag("CT", new Rectangle(938, 0, 48, 32)));     // CT
            flagList.Add(new Flag("CU", new Rectangle(938, 32, 64, 33)));     // Cuba

            // A new row starts at y 33, the height of the row above, and x returns to 0.
            flagList.Add(new Flag("CZ", new Rectangle(0, 33, 48, 33)));     // Czech
            flagList.Add(new Flag("DE", new Rectangle(48, 33, 53, 33)));     // Germany
            flagList.Add(new Flag("DK", new Rectangle(101, 33, 39, 33)));     // Denmark
            flagList.Add(new Flag("DO", new Rectangle(140, 33, 48, 33)));     // Dominican Republic
            flagList.Add(new Flag("DZ", new Rectangle(188, 33, 48, 33)));     // Algeria
            // ENG and later WAL are 29 pixels high rather than 33; IT at y 62 sits directly under
            // ENG, since 33 + 29 = 62.
            flagList.Add(new Flag("ENG", new Rectangle(236, 33, 48, 29)));     // England (but uk too)
            flagList.Add(new Flag("ES", new Rectangle(284, 33, 48, 33)));     // Spain
            flagList.Add(new Flag("FI", new Rectangle(332, 33, 52, 33)));     // Finland
            flagList.Add(new Flag("FR", new Rectangle(384, 33, 48, 33)));     // France
            flagList.Add(new Flag("GI", new Rectangle(432, 33, 64, 33)));     // Gibraltar kinda
            flagList.Add(new Flag("GR", new Rectangle(496, 33, 48, 33)));     // Greece
            flagList.Add(new Flag("HK", new Rectangle(544, 33, 48, 33)));     // Hong kong
            flagList.Add(new Flag("HR", new Rectangle(592, 33, 64, 33)));     // Croatia
            flagList.Add(new Flag("HU", new Rectangle(656, 33, 64, 33)));     // Hungary
            flagList.Add(new Flag("ID", new Rectangle(720, 33, 48, 33)));     // Indonesia
            flagList.Add(new Flag("IE", new Rectangle(768, 33, 64, 33)));     // Ireland
            flagList.Add(new Flag("IL", new Rectangle(832, 33, 44, 33)));     // Israel
            flagList.Add(new Flag("IN", new Rectangle(876, 33, 48, 33)));     // India
            // IR and NP come from x 924 and x 980 starting at y 65, outside the left-to-right run
            // of this row, so their coordinates must be checked against the image rather than
            // inferred from their neighbours.
            flagList.Add(new Flag("IR", new Rectangle(924, 65, 56, 33)));     // Iran
            flagList.Add(new Flag("IT", new Rectangle(236, 62, 48, 33)));     // Italy

            flagList.Add(new Flag("JP", new Rectangle(0, 66, 46, 33)));     // Japan
            flagList.Add(new Flag("KR", new Rectangle(46, 66, 48, 33)));     // Korea
            flagList.Add(new Flag("KZ", new Rectangle(94, 66, 64, 33)));     // Kazakhstan

            flagList.Add(new Flag("LT", new Rectangle(158, 66, 64, 33)));     // Lithuania
            flagList.Add(new Flag("LU", new Rectangle(284, 66, 53, 33)));     // Luxembourg
            flagList.Add(new Flag("LV", new Rectangle(337, 66, 64, 33)));     // Latvia

            flagList.Add(new Flag("MM", new Rectangle(401, 66, 57, 33)));     // Myanmar
            flagList.Add(new Flag("MT", new Rectangle(458, 66, 48, 33)));     // Malta
            flagList.Add(new Flag("MX", new Rectangle(506, 66, 56, 33)));     // Mexico
            flagList.Add(new Flag("MY", new Rectangle(562, 66, 64, 33)));     // Malaysia

            flagList.Add(new Flag("NL", new Rectangle(626, 66, 48, 33)));     // Netherlands
            flagList.Add(new Flag("NO", new Rectangle(674, 66, 44, 33)));     // Norway
            flagList.Add(new Flag("NP", new Rectangle(980, 65, 28, 33)));     // Nepal
            flagList.Add(new Flag("NZ", new Rectangle(718, 66, 64, 33)));     // NEW ZEALAND

            flagList.Add(new Flag("PE", new Rectangle(782, 66, 48, 33)));     // Peru
            flagList.Add(new Flag("PH", new Rectangle(830, 66, 64, 33)));     // Philippines
            // PK, and later PL, PPP, UK, US and UY, also break the row pattern with their own y
            // values; each rectangle stands on its own.
            flagList.Add(new Flag("PK", new Rectangle(222, 95, 48, 33)));     // Pakistan
            flagList.Add(new Flag("PL", new Rectangle(894, 98, 51, 33)));     // Poland
            flagList.Add(new Flag("PPP", new Rectangle(945, 98, 48, 32)));
            flagList.Add(new Flag("PR", new Rectangle(0, 99, 48, 33)));     // Puerto Rico
            flagList.Add(new Flag("PT", new Rectangle(48, 99, 48, 33)));     // Portugal
            flagList.Add(new Flag("RO", new Rectangle(96, 99, 48, 33)));     // Romania
            flagList.Add(new Flag("RS", new Rectangle(144, 99, 48, 33)));     // Serbia

            flagList.Add(new Flag("RU", new Rectangle(270, 99, 48, 33)));     // Russia
            flagList.Add(new Flag("SCO", new Rectangle(318, 99, 53, 33)));     // Scotland (but street view too)
            flagList.Add(new Flag("SE", new Rectangle(371, 99, 51, 33)));     // Sweden
            flagList.Add(new Flag("SG", new Rectangle(422, 99, 48, 33)));     // Singapore
            flagList.Add(new Flag("SI", new Rectangle(470, 99, 64, 33)));     // Slovenia
            flagList.Add(new Flag("SK", new Rectangle(534, 99, 48, 33)));     // Slovakia
            flagList.Add(new Flag("SN", new Rectangle(582, 99, 48, 33)));     // Senegal

            flagList.Add(new Flag("TH", new Rectangle(630, 99, 48, 33)));     // Thailand
            flagList.Add(new Flag("TIB", new Rectangle(678, 99, 48, 33)));     // Tibet
            flagList.Add(new Flag("TR", new Rectangle(726, 99, 48, 33)));     // Turkey
            flagList.Add(new Flag("TW", new Rectangle(774, 99, 48, 33)));     // Taiwan

            flagList.Add(new Flag("UA", new Rectangle(822, 99, 48, 33)));     // Ukraine
            flagList.Add(new Flag("UK", new Rectangle(192, 128, 64, 33)));     // UK
            flagList.Add(new Flag("US", new Rectangle(945, 130, 60, 33)));     // United states
            flagList.Add(new Flag("UY", new Rectangle(870, 131, 48, 33)));     // Uruguay
            flagList.Add(new Flag("VE", new Rectangle(0, 132, 48, 33)));     // Venezuela
            flagList.Add(new Flag("VN", new Rectangle(48, 132, 48, 33)));     // Vietnam
            flagList.Add(new Flag("WAL", new Rectangle(96, 132, 48, 29)));     // Wales (but UK too)
            flagList.Add(new Flag("ZA", new Rectangle(144, 132, 48, 33)));     // South Africa

            // Loaded after the list is built. The rectangles are only meaningful against this
            // image, so replacing the asset means updating every rectangle above.
            loadFlagTexture();
        }
        #endregion

        #region private methods
        private static void loadFlagTexture()
        {
            // Whatever Tools.safeLoadTexture2D returns is stored as is; getFlagInfo never looks at
            // the texture, so a lookup can succeed whatever was loaded.
            flagTexture = Tools.safeLoadTexture2D("img/flags");
        }


        #endregion

        #region public methods
        /// <summary>
        /// Returns flag data
        /// </summary>
        /// <param name="countryCode">Country code</param>
        /// <returns>Null if not found, else texture + rectangle</returns>
        public static Flag getFlagInfo(string countryCode)
        {
            // A null or empty code gets the same null result as an unknown code, without scanning.
            if (string.IsNullOrEmpty(countryCode))
            {
                return null;
            }

            // A linear scan with an ordinal, case-sensitive comparison, so "de" does not match
            // "DE". If two entries shared a code, the earlier one would always be returned.
            foreach (var item in flagList)
            {
                if (item.countryCode == countryCode)
                {
                    return item;
                }
            }

            // Unknown codes such as "XX" fall through to here, so callers must check for null
            // before reading the rectangle.
            return null;
        }
        #endregion
    }
}
