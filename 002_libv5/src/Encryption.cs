using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Snippets
{
	//! Encryption of strings and byte arrays.
	/*! 
		Main entrance point for data encryption. Converts from string or byte 
		array to an encrypted data array or a Base64 encoded string, and the 
		encrypted data back to decrypted string or array. Decryption methods 
		also return a bool of the "hash matching" to find out if the right 
		password has been used. All decryption methods return both the 
		decrypted data (possibly at a wrong state) and the bool.
		\sa _MemoryStreamEncryption
 
		 Estructura del buffer de encriptado:
		
		 - int startBitDorraren: 4 bytes
		 - textHash: 16 bytes
		 - data: variable.
	*/
	public class Encryption
	{
		//! The actual encryption function for the Dorraren cypher.
		/*!
		  \param data array origin, encrypted in place.
		  \params _key Byte key to be used.
		  \returns the index token pointing at the bit following the last one used in the encryption, since we need it to decrypt the data afterwards.
		*/
		private int dorrarenEncrypt(byte[] data, byte[] _key)
		{
			int cur;
			int j;
			int k;

			byte aux;

			CyclicKey ck = new CyclicKey(_key);
			for(k = 0; k < 1; k++)
			{
				for(j = 0; j < data.Length; j++)
				{
					// Each byte consumes exactly four key bits, in this order: rotate right by
					// one, first XOR mask, second XOR mask, swap with the previous byte. The
					// decryption must consume them in the exact reverse order.
					if(ck.getBit())
						data[j] = (byte)(((data[j] >> 1) & 0x7f) | ((data[j] << 7) & 0x80));

					if(ck.getBit())
						data[j] = (byte) ((int)data[j] ^ 0xB6);

					if(ck.getBit())
						data[j] = (byte) ((int)data[j] ^ 0x39);

					if(ck.getBit())
					{
						// The first byte swaps with the last one, before the last byte has been
						// processed itself.
						cur = j-1;
						if(cur < 0)
							cur = data.Length - 1;

						// Swap
						aux = data[j];
						data[j] = data[cur];
						data[cur] = aux;
					}
				}
			}

			// Token after 4 bits per byte, modulo the key length. With a 16-byte key (128 bits),
			// 10 bytes give 40 and 40 bytes give 160 mod 128 = 32.
			return ck.getCurrentBit();
		}

		//! Decrypts an array of data.
		/*!
		  \param data Encrypted array.
		  \param _key Decryption key.
		  \params firstBit the bit token returned by the encryption.
		*/
		// Desencripta al propio array, sin tocar la longitud
		private void decryptToString(byte[] data, byte[] _key, int firstBit)
		{
			int cur;
			int j;
			int k;

			byte aux;

			CyclicKey ck = new CyclicKey(_key);
			// Starts where encryption stopped, so each getPreviousBit returns the bit that getBit
			// used for the matching step.
			ck.setCurrentBit(firstBit);
			for(k = 0; k < 1; k++)
			{
				// Walks the bytes from last to first and undoes the four steps in reverse: swap,
				// second mask, first mask, rotate left.
				for(j = data.Length-1; j >= 0 ; j--)
				{
					if(ck.getPreviousBit())
					{
						cur = j-1;
						if(cur < 0)
							cur = data.Length - 1;

						// Swap
						aux = data[j];
						data[j] = data[cur];
						data[cur] = aux;
					}

					if(ck.getPreviousBit())
						data[j] = (byte) ((int)data[j] ^ 0x39);

					if(ck.getPreviousBit())
						data[j] = (byte) ((int)data[j] ^ 0xB6);

					if(ck.getPreviousBit())
						data[j] = (byte)(((data[j] << 1) & 0xfe) | ((data[j] >> 7) & 0x1));
				}
			}
		}

		//! Encrypts a string and stores it to a byte array of the right length.
		/*!
		  \param inputString Input string.
		  \param maskedPassword Password for the encryption.			  

			The data will be stored in the output array in the following format:
 
			 - \b int \b startBitDorraren: 4 bytes - The bit token of the DORRAREN key. They are stored in little endian format.
			 - \b textHash: 16 bytes - The MD5 hashing of the original data.
			 - \b variable \b data - Encrypted data.
		*/
		public byte[] encryptToArray(string inputString, string maskedPassword)
		{
			// Converts the string to UTF8 for later encryption.
			byte[] data = Encoding.UTF8.GetBytes(inputString);

			return encryptToArray(data, maskedPassword);
		}

		//! Encrypts a string and stores it to a Base64 encoded string.
		/*!
		  \param inputString Input string.
		  \param maskedPassword Password for the encryption.			  

			The data will be stored in the following format before the Base64 encoding:
 
			 - \b int \b startBitDorraren: 4 bytes - The bit token of the DORRAREN key. They are stored in little endian format.
			 - \b textHash: 16 bytes - The MD5 hashing of the original data.
			 - \b variable \b data - Encrypted data.
		*/
		public string encryptToBase64(string inputString, string maskedPassword)
		{
			// Converts the string to UTF8 for later encryption.
			Byte[] data = Encoding.UTF8.GetBytes(inputString);

			return encryptToBase64(data, maskedPassword);
		}

		//! Encrypts a data array. Returns the encrypted data encoded in Base64.
		public string encryptToBase64(byte[] data, string maskedPassword)
		{
			// Encripta y lo lleva a base64 para que se lleve bien con HTTP, etc.
			return Convert.ToBase64String(encryptToArray(data, maskedPassword));
		}

		//! Encrypts a data array and stores it to a byte array of the right length. Used as the actual internal encryption by  _MemoryStreamEncryption and the simple string encryption methods.
		/*!
		  \param data Input data array. It gets encrypted in place.
		  \param maskedPassword Password for the encryption.			  

			The data will be stored in the output array in the following format:
 
			 - \b int \b startBitDorraren: 4 bytes - The bit token of the DORRAREN key. They are stored in little endian format.
			 - \b textHash: 16 bytes - The MD5 hashing of the original data.
			 - \b variable \b data - Encrypted data.
		*/
		public byte[] encryptToArray(byte[] data, string maskedPassword)
		{
			int i;

			// Encripta la contraseña, para que además de estar trucada mediante una operación
			// no fácilmente deducible del texto, no contenga las palabras originales.
			string L1 = "";
			for(i = 0; i < maskedPassword.Length; i++)
			{
				// Reverses the password character by character, so "abc" becomes "cba".
				// decryptToArray must apply the same reversal or the key will differ.
				L1 += maskedPassword.Substring(maskedPassword.Length - 1 - i,1);
			}

			// Hashea la contraseña con MD5
			byte[] K1 = MD5.MD5Core.GetHash(Encoding.UTF8.GetBytes(L1));

			// Encripta el contenido.
			byte[] aux = MD5.MD5Core.GetHash(data);
			int startBitDorraren = dorrarenEncrypt(data, K1);

			//Create the array to store the encrypted data.
			byte[] ret = new byte[data.Length + aux.Length + 4];
			aux.CopyTo(ret, 4);
			data.CopyTo(ret, 4 + aux.Length);

			//Stores the bit token of the key in the first four bytes as an i32, in little endian format.
			ret[0]=(byte)( startBitDorraren        & 0xff);
			ret[1]=(byte)((startBitDorraren >>  8) & 0xff);
			ret[2]=(byte)((startBitDorraren >> 16) & 0xff);
			ret[3]=(byte)((startBitDorraren >> 24) & 0xff);

			return ret;	
		}

		//! Reads the encrypted string from an encrypted string in Base64 format.
		public string decryptToString(string encryptedStringB64, string maskedPassword, out bool correctDecryption)
		{
			// Revierte el Base64, si es que está en Base64.
			byte[] encryptedData = Convert.FromBase64String(encryptedStringB64);

			// LLama a la función desencriptadora real.
			return decryptToString(encryptedData, maskedPassword, out correctDecryption);
		}

		//! Reverts the data encryption into the original string.
		public string decryptToString(byte[] encryptedData, string maskedPassword, out bool correctDecryption)
		{
			// Llama a la función intermedia.
			byte[] ret = decryptToArray(encryptedData, maskedPassword, out correctDecryption);

			// Null when the input is null or shorter than 20 bytes.
			if(ret == null)
				return null;

			return Encoding.UTF8.GetString(ret, 0, ret.Length);
		}

		public byte[] decryptToArray(string encryptedData, string maskedPassword, out bool correctDecryption)
		{
			// Revierte el Base64, si es que está en Base64.
			byte[] encryptedData2 = Convert.FromBase64String(encryptedData);

			// LLama a la función desencriptadora real.
			return decryptToArray(encryptedData2, maskedPassword, out correctDecryption);			
		}

		//! Decrypts the data. Returns a byte[] of the right length, regardless of whether the decryption was correct or not.
		public byte[] decryptToArray(byte[] encryptedData, string maskedPassword, out bool correctDecryption)
		{
			string L1;
			int i;

			int longitudBloqueCifrado = 0;

			correctDecryption = false;
			// Every early return leaves correctDecryption false.
			if(encryptedData == null)
				return null;

			// Si el array que nos han pasado es tan pequeño que no puede llevar ni hashing,
			// salimos inmediatamente con fallo.
			if(encryptedData.Length < (4 + 16))
				return null;

			// Encripta la contraseña, para que además de estar trucada mediante una operación
			// no fácilmente deducible del texto, no contenga las palabras originales.
			L1 = "";
			// Must mirror the password reversal in encryptToArray.
			for(i = 0; i < maskedPassword.Length; i++)
			{
				L1 += maskedPassword.Substring(maskedPassword.Length - 1 - i, 1);
			}

			// Hashea la contraseña con MD5.
			byte[] K1 = MD5.MD5Core.GetHash(Encoding.UTF8.GetBytes(L1));

			// Recupera el bit de la clave guardado al cifrar.
			longitudBloqueCifrado = (int)encryptedData[0] + ((int)encryptedData[1]) * 256 + ((int)encryptedData[2]) * 256 * 256 + ((int)encryptedData[3]) * 256 * 256 * 256;
			
			// Copia los datos a un nuevo array y los desencripta.
			byte[] data = new byte[encryptedData.Length-(4 + 16)];
			for(i = 0; i < data.Length; i++)
			{
				data[i] = (byte)(encryptedData[i + ( 4 + 16)]);
			}

			// Desencripta al propio array.
			decryptToString(data, K1, longitudBloqueCifrado);

			// Obtiene el hashing del propio texto.
			byte[] aux = MD5.MD5Core.GetHash(data);

			// Comprueba si el hashing cifrado es igual que el real.
			for(i=0; i < 16; i++)
			{
				if(aux[i] != encryptedData[4 + i])
				{
					break;
				}
			}

			// i reaches 16 only when all 16 bytes matched.
			if(i != 16)
				correctDecryption = false;
			else
				correctDecryption = true;

			// Devuelve los datos, sean correctos o no.
			return data;
		}
	}
}
