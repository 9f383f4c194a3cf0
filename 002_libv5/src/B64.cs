/*
 * Base64 text helpers: enc turns a string into bytes with cpp.stringToBytes and encodes them, dec
 * reverses this and returns null on any exception, and tryDec returns the input unchanged when dec
 * fails.
 */
using System;


namespace Snippets
{
    public static class B64
    {
        public static String enc(String str) {
            return Convert.ToBase64String(cpp.stringToBytes(str));
        }

        public static String dec(String str, bool convertBackslashes = false) {
            try {
                var c =cpp.bytesToString(Convert.FromBase64String(str));

                if (convertBackslashes) {
                    c = c.Replace("\\n", "\n");
                    c = c.Replace("\\r", "\r");
                    c = c.Replace("\\t", "\t");
                }

                return c;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Plain text that happens to be valid Base64, such as "abcd", is still decoded.
        /// </summary>
        public static String tryDec(string str, bool convertBackslashes=false) {
            string res = dec(str, convertBackslashes);

            if (res == null)
                return str;
            return res;
        }
    }
}
