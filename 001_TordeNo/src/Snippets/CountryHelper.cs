/*
 * Maps country codes to English names and back, using one flat array in which each code is
 * followed by its name. Both lookups return their input when it is not found, so an unknown code
 * or name passes through unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace Snippets
{
    //! Country codes and their English names, for the places the game has a flag for.
    static class CountryHelper
    {
        /// <summary>
        /// Entries come in pairs: the code at an even index and its name at the next odd index. The
        /// length must stay even, because getCountryCodeList halves it and getCountryCode reads i +
        /// 1.
        /// </summary>
        static readonly string[] countries = {
            "AD", "Andorra", "AE", "United Arab Emirates", "AL", "Albania", "AR", "Argentina", "AT", "Austria",
            "AU", "Australia", "AZ", "Azerbaijan", "BD", "Bangladesh", "BE", "Belgium", "BG", "Bulgaria",
            "BR", "Brazil", "BY", "Belarus", "CA", "Canada", "CH", "Switzerland", "CL", "Chile",
            "CN", "China", "CO", "Colombia", "CR", "Costa Rica", "CT", "Catalonia", "CU", "Cuba",
            "CZ", "Czech Republic", "DE", "Germany", "DK", "Denmark", "DO", "Dominican Republic", "DZ", "Algeria",
            "ENG", "England", "ES", "Spain", "FI", "Finland", "FR", "France", "GI", "Gibraltar",
            "GR", "Greece", "HK", "Hong Kong", "HR", "Croatia", "HU", "Hungary", "ID", "Indonesia",
            "IE", "Ireland", "IL", "Israel", "IN", "India", "IR", "Iran", "IT", "Italy",
            "JP", "Japan", "KR", "South Korea", "KZ", "Kazakhstan", "LT", "Lithuania", "LU", "Luxembourg",
            "LV", "Latvia", "MM", "Myanmar", "MT", "Malta", "MX", "Mexico", "MY", "Malaysia",
            "NL", "Netherlands", "NO", "Norway", "NP", "Nepal", "NZ", "New Zealand", "PE", "Peru",
            "PH", "Philippines", "PK", "Pakistan", "PL", "Poland", "PR", "Puerto Rico", "PT", "Portugal",
            "RO", "Romania", "RS", "Serbia", "RU", "Russia", "SCO", "Scotland", "SE", "Sweden",
            "SG", "Singapore", "SI", "Slovenia", "SK", "Slovakia", "SN", "Senegal", "TH", "Thailand",
            "TIB", "Tibet", "TR", "Turkey", "TW", "Taiwan", "UA", "Ukraine", "UK", "United Kingdom",
            "US", "United States", "UY", "Uruguay", "VE", "Venezuela", "VN", "Vietnam", "WAL", "Wales",
            "ZA", "South Africa"
        };

        public static List<string> getCountryCodeList()
        {
            // Takes entries 0, 2, 4 and so on, so list position i is array index 2i; for example,
            // position 1 is "AE" at index 2.
            return Enumerable.Range(0, countries.Length / 2).Select(i => countries[i * 2]).ToList();
        }

        //! The country's name, or the code itself if it is not known.
        public static string getCountryName(string code)
        {
            // The search covers names as well as codes and is case-sensitive, so "es" finds
            // nothing.
            int i = System.Array.IndexOf(countries, code);
            // Only an even index is a code: "ES" gives "Spain", while "Spain" is found at an odd
            // index and comes back unchanged.
            return i >= 0 && i % 2 == 0 ? countries[i + 1] : code;
        }

        //! The code of a country name given by getCountryName.
        public static string getCountryCode(string name)
        {
            // Steps over the names only, comparing them exactly; the first pair whose name matches
            // wins.
            for (int i = 0; i < countries.Length; i += 2)
                if (countries[i + 1] == name)
                    return countries[i];
            // An unknown name comes back as itself, so a code that getCountryName passed through
            // unchanged maps back to the same code.
            return name;
        }
    }
}
