using System.IO;

namespace Snippets
{
	//! In a C# style, extends the MemoryStream functionality to include encryption and decryption
	public static class _MemoryStreamEncryption
	{
		//! Encrypts a MemoryStream. Returns a new MemoryStream, or null on failure.
		public static MemoryStream getEncryptedMemoryStream(this MemoryStream ms, string key)
		{
			try
			{
				Encryption enc = new Encryption();
				// ToArray takes a copy, so the in-place encryption leaves the source stream
				// unchanged.
				return new MemoryStream( enc.encryptToArray(ms.ToArray(), key) );
			}
			catch
			{
				return null;
			}
		}

		//! Decrypts a MemoryStream. Returns a new MemoryStream, or null on failure.
		public static MemoryStream getDecryptedMemoryStream(this MemoryStream ms, string key)
		{
			try
			{
				Encryption enc = new Encryption();
				bool correct;
				byte[] data = enc.decryptToArray(ms.ToArray(), key, out correct);
				// A wrong password, or null or short input, gives null instead of scrambled data.
				if(!correct)
					return null;

				return new MemoryStream( data );
			}
			catch
			{
				return null;
			}
		}
	}
}
