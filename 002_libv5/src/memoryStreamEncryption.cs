/*
 * Extension methods that encrypt or decrypt a MemoryStream's whole contents with a string key
 * through Encryption, returning a new stream, or null on any failure.
 */
using System.Linq;

using System.IO;

namespace Snippets
{
    public static class MemoryStreamEncryption
    {
        public static MemoryStream getEncryptedMemoryStream(this MemoryStream ms, string key)
        {
            try{
                Encryption ec = new Encryption();
                // ToArray copies every byte regardless of the source Position, and the new stream
                // starts at position 0 and cannot grow.
                MemoryStream msEncrypted = new MemoryStream(ec.encryptToArray(ms.ToArray(), key));
                return msEncrypted;
            }
            catch{
                // Every exception becomes null, so callers must null-check.
                return null;
            }
        }

        public static MemoryStream getDecryptedMemoryStream(this MemoryStream ms, string key)
        {
            try{
                Encryption ec = new Encryption();
                bool success;
                byte[] data = ec.decryptToArray(ms.ToArray(), key, out success);
                // A reported decryption failure also yields null rather than partial data.
                if (!success)
                    return null;
                MemoryStream msDecrypted = new MemoryStream(data);
                return msDecrypted;
            }
            catch{
                return null;
            }
        }
    }
}
