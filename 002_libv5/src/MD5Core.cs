namespace MD5
{
	//! MD5 hashing, handed on to System.Security.Cryptography.
	public static class MD5Core
	{
		public static byte[] GetHash(byte[] data)
		{
			return System.Security.Cryptography.MD5.HashData(data);
		}

		//! The hash as 32 hexadecimal digits.
		public static string GetHashString(byte[] data)
		{
			return System.Convert.ToHexString(GetHash(data));
		}
	}
}
