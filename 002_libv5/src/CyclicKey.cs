namespace Snippets
{
	//! Internal use.
	/*!
		Keeps a long cyclic encryption key. An individual bit can be asked any number 
		of times.
	*/
	public class CyclicKey
	{
		//! Constructor. _key must be a sequence of random bits.
		public CyclicKey(byte[] _key)
		{
			key = _key;
			nBit = 0;
			nByte = 0;
		}

		//! Takes the next bit of the key, and iterates through the cycle.
		public bool getBit()
		{
			bool retVal;

			// Bits are read least significant first within each byte. After bit 7 of the last byte
			// the position wraps to bit 0 of byte 0.
			int v = (1 << nBit);
			if((key[nByte] & v) != 0)
				retVal = true;
			else
				retVal = false;

			nBit++;
			if(nBit >= 8)
			{
				nBit = 0;
				nByte++;
				if(nByte >= key.Length)
				{
					nByte = 0;
				}
			}

			return retVal;
		}

		//! Takes the previous bit of the key, and iterates through the cycle.
		public bool getPreviousBit()
		{
			// Steps back before reading, so this returns the bit that the last getBit call
			// returned.
			nBit--;
			if(nBit < 0)
			{
				nBit = 7;
				nByte--;
				if(nByte < 0)
				{
					nByte = key.Length - 1;
				}
			}

			bool retVal;

			int v = (1 << nBit);
			if((key[nByte] & v) != 0)
				retVal = true;
			else
				retVal = false;

			return retVal;
		}

		//! Returns the actual number of bit.
		public int getCurrentBit()
		{
			// Global bit index: byte 2, bit 5 gives 21.
			return (nByte << 3) + nBit;
		}
		
		//! Sets the next checked number of bit.
		public void setCurrentBit(int actualBit)
		{
			// Inverse of getCurrentBit. It is not wrapped, so the value must lie in 0 to
			// key.Length*8-1.
			nBit = actualBit & 7;
			nByte = actualBit / 8;
		}

		//! The key data.
		private byte[] key;

		//! Actual position in the key.
		int nByte, nBit;
	}
}
