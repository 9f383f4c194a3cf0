using System;
using System.Linq;
using System.Text;
using System.IO;

#pragma warning disable 1591

namespace Snippets
{
	//! Default key-value pair for holding KML data
	public class KmlKeyValue
	{
		public string key;
		public string value;
	}

	//! For reading KML files into memory
	/*!
		Reads KML structured files and keeps track of the line loaded. Has specific
		functions for initiating tabLevel counts and resetting multilevel KML files.
		\sa KMLWriter
	*/
	public class KMLReader
	{
		int currentLine = 1;
		int tabLevel;

		byte []headerData = new byte[maxKeyLength];
		byte []stringData = new byte[maxStringDataLength];

		int lastLength;

		bool isBase64Encoded;

		internal bool isKmlInsideKml;

		Stream input;

		const int CR = 13;
		const int maxKeyLength = 256;
		const int maxStringDataLength = 8192;

		//! Creates a new instance
		public KMLReader()
		{
			tabLevel = 0;
		}

		//! Creates a new instance and sets the input data.
		/*!
		  \param data       input data.
		*/
		public KMLReader(byte[] data)
		{
			tabLevel=0;
			setInputStream(new MemoryStream(data));
		}

		public KMLReader(Stream str)
		{
			setInputStream(str);
		}

		// Sets a new input file, rewinding offsets back to 0.
		public void setInputStream(Stream str)
		{
			tabLevel = 0;
			input = str;

			// Position at the beginning
			str.Seek(0, SeekOrigin.Begin);

			// Skip BOM if present
			long pos = str.Position;
			// Reads four bytes to look for a UTF-8 BOM, then seeks past it or back to the start.
			str.Read(headerData, 0, 4);
			if(headerData[0] == 0xEF && headerData[1] == 0xBB && headerData[2] == 0xBF)
				pos = 3;

			// Put pointer at the right position
			str.Seek(pos, SeekOrigin.Begin);
		}

		// Gets current line from file.
		public int getCurrentLine()
		{
			return currentLine;
		}

		//! Returns the status of the stream and the read key for the actual line.
		/*!
		  \param key        reference to the key.

		  Returns a KMLReaderStatus with the status of the stream
		  Returns also a string with the value of the read key.

		  Example:
		    tmpStatus = kml.readHeader(out key);
		*/
		// Reads a key from the file. Returns the status of the stream.

		//! Returns the status of the stream, the read key, and the length of the instance.
		/*!
		  \param key        reference to the key.
		  \param dataLength reference to the instance length.
		  Returns a KMLReaderStatus with the status of the stream.
		  Returns also a string with the value of the read key.
		  Returns also an integer with the length of the instance
		  (-1 if not is is a multiline instance).
		  ADVICE: readKey with keyname length (key-value), get the length of the connected value
		  and return the dataLength. This dataLength is also kept by the KMLReader instance.

		  Example:
		    tmpStatus = kml.readHeader(out key, out dataLength);
		*/
		// Reads a key from the file, and get its length from the description in the file. Returns the status of the stream.
		public KMLReaderStatus readHeader(out string key)
		{
			int dataLength = 0;
			return readHeader(out key, out dataLength);
		}

		public KMLReaderStatus readHeader(out string key, out int dataLength)
		{
			int n;
			int k, r;

			bool comaMode = false;
			bool multilinedMode = false;
			int spaceCounter = 0;

			key = "";
			dataLength = -1;
			lastLength = -1;
			isBase64Encoded = false;
			isKmlInsideKml = false;
			tabLevel = 0;
			// Leading whitespace sets tabLevel: a tab adds one level, four spaces add one, and CR
			// or LF resets it to zero.
			while(true)
			{
				r = input.Read(headerData, 0, 1);
				if(r == 0)
				{
					return KMLReaderStatus.KMLR_EOF;
				}

				if(headerData[0] == CR)
					currentLine++;

				if(headerData[0] == 9)
					tabLevel++;
				else if(headerData[0] == CR || headerData[0] == 10)
					tabLevel = 0;
				else if(headerData[0] == 32)
				{
					spaceCounter++;
					if(spaceCounter >= 4)
					{
						spaceCounter = 0;
						tabLevel++;
					}
				}
				else
				{
					break;
				}
			}

			// A line starting with '/' is a comment. lastLength is -1 here, so readString consumes
			// the rest of the line before the next header is read. Each consecutive comment line
			// adds one recursive call.
			if(headerData[0] == '/')
			{
				readString(-1);

				int f = 0;
				return readHeader(out key, out f);
			}

			// Any other first character makes the line invalid.
			if(headerData[0] != '{')
				return KMLReaderStatus.KMLR_ERROR;

			// The key ends at ',' (a length follows), '}' (a plain value), or '#}' (a multiline
			// value). For '{name#}' the key is "name#".
			n = 0;
			while(n < maxKeyLength)
			{
				r = input.Read(headerData, n, 1);
				if(headerData[n] == CR)
					currentLine++;
				if(headerData[n] == ',')
				{
					comaMode = true;
					break;
				}
				if(headerData[n] == '}')
					break;

				if(headerData[n] == '#')
				{
					// In a key starting with '/', '#' is an ordinary character.
					if(headerData[0] != '/')
					{
						multilinedMode = true;
						n++;
						r = input.Read(headerData, n, 1);
						if(headerData[n] == '}')
							break;

						return KMLReaderStatus.MalformedKmlFile;
					}
				}
				else if(r == 0)
					break;
				n++;
			}
			// Keys of 256 bytes or more are rejected.
			if(n >= maxKeyLength)
				return KMLReaderStatus.KMLR_KEY_TOO_BIG;

			key = Encoding.UTF8.GetString(headerData, 0, n);
			
			// Reads up to 9 characters before '}': an optional leading 'u' (Base64) or 'k' (KML
			// inside KML), then decimal digits. For example, "{data,u120}" gives length 120,
			// Base64. Other characters are not validated.
			if(comaMode)
			{
				lastLength = 0;
        n = 0;
				while(n < 10)
				{
					r = input.Read(headerData, n, 1);
					if(headerData[n] == CR)
						currentLine++;
					if(headerData[n] == '}')
						break;

					if((headerData[n] == 'u') && (n == 0))
					{
						isBase64Encoded = true;
					}
					else if((headerData[n] == 'k') && (n == 0)) // Es instrucción KML dentro de KML
					{
						isKmlInsideKml = true;
					}
					else
					{
						lastLength *= 10;
						lastLength += headerData[n] - '0';
					}
          n++;
				}
				// Throws instead of returning a status.
				if(n >= 10)
					throw new Exception("Binary data amount too big"); 

				dataLength = lastLength;
				return KMLReaderStatus.KMLR_OK;
			}
			else if(multilinedMode)
			{
				// The length is found by scanning ahead for the closing tag.
				lastLength = dataLength = getMultilineLength(key);
				if(dataLength == -1)
					return KMLReaderStatus.MalformedKmlFile;

				return KMLReaderStatus.KMLR_OK;
			}
			
			// Non-binary data {C} instruction.
			dataLength = lastLength = -1;

			return KMLReaderStatus.KMLR_OK;
		}

		/// <summary>
		/// Returns the number of bytes from the current position up to "{/key}", excluding tabs
		/// directly before the tag. The stream position is restored. For the body "ab\r\n\t{/t#}":
		/// 10 bytes read, minus one tab, minus 5 tag bytes gives 4.
		/// </summary>
		private int getMultilineLength(string key)
		{
			int keyPos = 0;
			int accumulatedLines = 0;

			long offset = input.Position;

			byte[] endKey = cpp.stringToBytes(string.Format("{1}/{0}{2}", key, '{', '}'));

			int miliBytesRead;
			byte cur;

			do
			{
				miliBytesRead = input.Read(headerData, 0, 1);
				cur = headerData[0];

				if(miliBytesRead == 0)
				{
					// Searching the closing key failed.
					input.Position = offset;
					return -1;
				}

				accumulatedLines++;

				if(endKey[keyPos] == cur)
					keyPos++;
				else keyPos=0;
			}
			while(keyPos != endKey.Length);

			input.Seek(input.Position - endKey.Length, SeekOrigin.Begin);

			while(true)
			{
				// Stop on file start.
				if(input.Position == 0)
					break;

				input.Seek(input.Position - 1, SeekOrigin.Begin);
				// endKey[0] is reused as a scratch byte. Only endKey.Length is still needed.
				endKey[0] = (byte)input.ReadByte();
				input.Seek(input.Position - 1, SeekOrigin.Begin);

				// Stop if it is not a tab.
				if(endKey[0] != 9)
					break;

				accumulatedLines-=1; // Since it's a tab.
			}

			// Rewinds so the body can be read with the computed length.
			input.Position = offset;

			return accumulatedLines - endKey.Length;
		}

		//! Function to read strings (is in KMLReader class) called readString without parameters.
		public string readString()
		{
			// Por ejemplo, las cadenas opcionales se deben leer por aquí.
			return readString(-1);
		}

		//! Function to read strings (is in KMLReader class) called readString, which need a data length to read the entire string.
		public string readString(int dataLength)
		{
			// -1 means use the length from the last header. If that is also -1, reads up to CR or
			// LF.
			if(dataLength == -1)
				dataLength = lastLength;

			int i, r2, cur;

			if(dataLength != -1)
			{
				// Lengths of 8192 or more get their own buffer. Shorter ones reuse stringData.
				if(dataLength >= maxStringDataLength)
				{
					byte[] data = new byte[dataLength];
					input.Read(data, 0, dataLength);
					for(i = 0; i < dataLength; i++)
					{
						if(data[i] == CR)
							currentLine++;
					}

					return Encoding.UTF8.GetString(data, 0, dataLength);
				}

				input.Read(stringData, 0, dataLength);

				for(i = 0; i < dataLength; i++)
				{
					if(stringData[i] == CR)
						currentLine++;
				}

				return Encoding.UTF8.GetString(stringData, 0, dataLength);
			}

			// Line mode: the terminator is consumed but not returned. After CRLF, the LF is
			// skipped by the next readHeader whitespace loop.
			i = 0;
			cur = maxStringDataLength;
			while(i < cur)
			{
				r2 = input.Read(stringData, (int)i, 1);
				if(stringData[i] == CR)
					currentLine++;

				if(stringData[i] == CR /*'\r'*/ || stringData[i] == 10 /*'\n'*/ || r2==0)
					break;
				i++;
			}

			return Encoding.UTF8.GetString(stringData, 0, i);
		}

		//! Function to skip bytes (is in KMLReader class) called skip without parameters.
		/*!
		  Example:

		  In this example, we skip a string of the input kml file.

		  KMLReader kml = new KMLReader(inputData); // create object of KMLReader class from data
		  string key;                               // create a variable of type string
		  string name;                              // The same
		  string email;                             // The same

		  if(kml.readHeader(out key) == KMLReaderStatus.KMLR_OK) // We have readed a key from inputData
		  {
		    if(key=="name")                       // We check if the key that we have just read is name
		      name = kml.readString();            //
		                                          // It is
		    else if(key=="email")                 // We check if the key that we have just read is email
		      email = kml.readString();           //
		    else                                  // If it is not name or email, is a key that we don't need, so:
		       kml.skip();                        // We skipped the string.
		  }
		*/
		public void skip()
		{
			skip(-1);
		}

		//! Function to skip bytes (is in KMLReader class) called skip, how need a integer with the number of bytes to skip as parameter.
		public void skip(int nBytes)
		{
			// A known length is skipped by seeking. Otherwise the rest of the line is consumed.
			if(nBytes == -1)
				nBytes = lastLength;

			if(nBytes != -1)
			{
				input.Seek(nBytes, SeekOrigin.Current);
			}
			else
			{
				// Por ejemplo, las cadenas opcionales se deben leer por aquí.
				readString();
			}
		}

		//! Function to read a integer (is in KMLReader class), each call read the last key in the input file from kml called "readInteger".
		public int readInteger()
		{
			string str;
			str = readString();
			return cpp.atoi(str);
		}

		//! Function to read a boolean (is in KMLReader class), each call read the last key in the input file from kml called "readBool".
		public bool readBool()
		{
			if(readInteger()==0)
				return false;
			return true;
		}

		//! Function to read a float (is in KMLReader class), each call read the last key in the input file from kml called "readFloat".
		public float readFloat()
		{
			return cpp.atof(readString());
		}

		//! Function to read a binary data (is in KMLReader class), each call read the last key in the input file from kml called "readBinaryData". Binary data need a pointer and a length to read it.
		public void readBinaryData(byte[] data, int length)
		{
			// Base64 data can only be decoded as a whole, through readBinaryData().
			if(isBase64Encoded)
				throw new Exception("Can't read a part when the data is Base64Encoded!");

			input.Read(data, 0, length);
			for(int i = 0; i < length; i++)
			{
				if(data[i] == CR)
					currentLine++;
			}
		}

		//! Function to read a binary data (is in KMLReader class), each call read the last key in the input file from kml called "readBinaryData".
		public byte[] readBinaryData()
		{
			// Only headers with a length, such as {key,N}, can be read this way.
			if(lastLength < 0)
				throw new Exception("ReadBinData " + lastLength);

			byte[] data = new byte[lastLength];
			input.Read(data, 0, lastLength);
			for(int i = 0; i < lastLength; i++)
			{
				if(data[i] == CR)
					currentLine++;
			}

			if(isBase64Encoded)
			{
				// lastLength is the encoded length. The decoded array is shorter.
				data = Convert.FromBase64String(cpp.bytesToString(data));
			}
			return data;
		}

		//! Function to read a serializable object with a key name called "readSerializedProperty". It is stored in XML as a binary block.
		public Object readSerializedProperty(Type typeofTipus)
		{
			if(lastLength == -1)
				throw new Exception("non binary KML serialization");

			try
			{
				byte[] data = new byte[lastLength];
				input.Read(data, 0, lastLength);
				for(int i = 0; i < lastLength; i++)
				{
					if(data[i] == CR)
						currentLine++;
				}

				MemoryStream ms = new MemoryStream(data);
				System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
				// Rejects XML that contains a DTD.
				settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
				using(System.Xml.XmlReader reader = System.Xml.XmlReader.Create(ms, settings))
				{
					return new System.Xml.Serialization.XmlSerializer(typeofTipus).Deserialize(reader);
				}
			}
			catch(Exception)
			{
				return null;
			}
		}

		//! Function that return a integer (is in KMLReader class) with the tab level counter for IO opertions from a kml file.
		public int getTabLevel()
		{
			return tabLevel;
		}
	}
}
