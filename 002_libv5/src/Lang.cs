using System;
#if NETFX_CORE
using Windows.Storage;
using Windows.Storage.Streams;
#endif

using Snippets;

namespace Snippets
{
    public static class Lang
    {
        static TranslationPack defaultLanguage = null;
        static TranslationPack currentLanguage = null;
        public static String currentLanguageCode = null;

        
        public static void initializeXML(String englishFilename, String defaultLangFilename, string _currentLanguageCode) {

                defaultLanguage = new TranslationPack();
                defaultLanguage.loadFromXML(englishFilename);

                currentLanguage = new TranslationPack();
                currentLanguage.loadFromXML(defaultLangFilename);

                currentLanguageCode = _currentLanguageCode;
        }


        
        public static string getText(String key) {
            string r = null;

            if (currentLanguage != null) {
                r = currentLanguage.getText(key);

                if (!String.IsNullOrEmpty(r)) {
                    return r;
                }
            }

            if (defaultLanguage != null) {
                r = defaultLanguage.getText(key);
                if(! String.IsNullOrEmpty(r)) {
                    return r;
                }
            }

            return key;
        }
        
    }
}
