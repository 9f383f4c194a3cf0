using System;
using System.Text;
using System.Globalization;
using System.Threading.Tasks;

namespace Snippets
{
	// Se ponen aquí las funciones a toda pastilla de la librería libc.
	// Seguramente se añadirán más funciones aquí con el tiempo, pero sólo
	// si son de este estilo.
	[System.Diagnostics.DebuggerStepThrough()]
	public class cpp
	{
		/// <summary>
		/// Fixed en-US formatting makes "1.5" parse the same under any machine culture.
		/// </summary>
		public static System.Globalization.NumberFormatInfo format = new System.Globalization.CultureInfo("en-US").NumberFormat;
		public static System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");

		// Stuff for fast random number generation.
		static Random rndNumber = new Random();


		//! Transforms a string to a floating point value, formated in the american style.
		public static float atof(string str, float defaultValue = 0f)
		{
			// Only the empty string returns early. A trailing f or F, as in "1.5f", is removed
			// before parsing.
			if(str == "")
				return defaultValue;

			if(str.EndsWith("f") || str.EndsWith("F"))
				str = str.Substring(0, str.Length - 1);

			// Any parse error returns defaultValue.
			try { return Convert.ToSingle(str, format); }
			catch { return defaultValue; }
		}

		//! Transforms a string to a floating point value, formated in the currentCulture style.
		public static float atof_currentCulture(string str, float defaultValue = 0f)
		{
			if(str == "")
				return defaultValue;

			// Uses the current culture, which also accepts thousands separators. "1,5" is 15 under
			// en-US and 1.5 under de-DE.
			try { return Convert.ToSingle(str); }
			catch { return defaultValue; }
		}

		//! Transforms a string to a double value, formated in the american style.
		public static double atod(string str, double defaultValue = 0d)
		{
			if(str == "")
				return defaultValue;

			try { return Convert.ToDouble(str, format); }
			catch { return defaultValue; }
		}

		//! Transforms a string to a boolean value. Returns true for "true", "yes" and non-zero integers; false otherwise.
		public static bool atob(string str)
		{
			if(str == null)
				return false;

			// Matching ignores case. Other text falls through to atoi, so "2" is true and "abc" is
			// false.
			str = str.ToLower();

			if(str == "false")
				return false;
			else if(str == "true")
				return true;
			else if(str == "no")
				return false;
			else if(str == "yes")
				return true;
			else if(atoi(str) == 0)
				return false;
			else
				return true;
		}

		//! Gets an integer from a string. Returns defaultValue on error.
		public static int atoi(string str, int defaultValue = 0)
		{
			// Null, empty and whitespace-only strings return defaultValue.
			if(string.IsNullOrWhiteSpace(str))
				return defaultValue;

			// Decimals are not accepted: "1.5" returns defaultValue.
			try { return Convert.ToInt32(str, format); }
			catch(Exception) { return defaultValue; }
		}

		//! Gets an unsigned integer from a string. Returns defaultValue on error.
		public static uint atoui(string str, uint defaultValue)
		{
			if(string.IsNullOrWhiteSpace(str))
				return defaultValue;

			try { return Convert.ToUInt32(str, format); }
			catch(Exception) { return defaultValue; }
		}

		//! Gets an long integer from a string. Returns defaultValue on error.
		public static long atol(string str, long defaultValue)
		{
			if(string.IsNullOrWhiteSpace(str))
				return defaultValue;

			try { return Convert.ToInt64(str, format); }
			catch(Exception) { return defaultValue; }
		}

		//! Converts a UTF8 string into a Byte array.
		public static Byte[] stringToBytes(string str)
		{
			if(str == null)
				return null;

			return Encoding.UTF8.GetBytes(str);
		}

		//! Converts a Byte array containing a string in UTF8 format into a proper C# string.
		public static string bytesToString(Byte[] data)
		{
			if(data == null)
				return null;

			return Encoding.UTF8.GetString(data, 0, data.Length);
		}


		//! Returns the absolute value
		public static int abs(int value)
		{
			return (value < 0) ? -value : value;
		}

		//! Returns the absolute value
		public static float abs(float value)
		{
			return (value < 0) ? -value : value;
		}

		//! Returns a non-negative integer random value.
		public static int rand()
		{
			return rndNumber.Next();
		}

		//! Returns an integer random value, between 0 and v2.
		public static int rand(int v2)
		{
			float p = fRand();
			// Truncates toward zero: for v2 = 10 and p = 0.73 the result is 7.
			return (int)(v2 * p);
		}

		//! Returns an integer random value, from v1 up to v2.
		public static int randBetween(int v1, int v2)
		{
			float p = fRand();
			// For 0 and 100 with p = 0.456 the result is 45.
			return (int)(( (float)v1 ) + (((float)v2) - ((float)v1)) * p);
		}

		//! Returns a random value, between 0 and 1.
		public static float fRand()
		{
			return (float)rndNumber.NextDouble();
		}

		//! Returns a random value, between 0 and max.
		public static float fRand(float max)
		{
			return fRand() * max;
		}

		//! Returns a random value, between min and max.
		public static float fRandBetween(float min, float max)
		{
			float prop = fRand();
			return (min + prop * (max-min));
		}

		//! Returns a random boolean value.
		public static Boolean randBool()
		{
			return fRand() < 0.5f;
		}

		//! Returns true if a random number between 0 and 100 is less than percentatgeProbabilitats.
		public static Boolean chance(int percentatgeProbabilitats)
		{
			// chance(30) is true when the truncated draw is below 30.
			return randBetween(0, 100) < percentatgeProbabilitats;
		}

		//! Converts a short from network byte order to host byte order.
		public static UInt16 htons(UInt16 val)
		{
			// Assumes host is little endian
			return System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(val);
		}

		//! Converts an int from network byte order to host byte order.
		public static Int32 htonl(Int32 val)
		{
			// Assumes host is little endian
			return System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(val);
		}

		//! Removes the extension from a filename
		public static String removeExtension(String filename)
		{
			int i = filename.LastIndexOf('.');
			// The dot must come after the last slash or backslash. "a/b.txt" gives "a/b", and
			// "dir.x/file" stays unchanged.
			if(i != -1 && i > filename.LastIndexOfAny(new char[] { '/', '\\' }))
				return filename.Substring(0, i);
			else
				return filename;
		}

		/**
		 * @brief Usar para indicar que una posible warning puede ignorarse
		 *
		 * @param o el objeto o variable
		 *
		 * utilizado para evitar warnings de compilador (por ejemplo, la advertencia
		 * de una variable que no se usa) usando una linie adicional de código para
		 * indicar que se ignorará dicha variable
		 * @note la notación aquí es estática solo por conveniencia de uso.
		 */
		[System.Diagnostics.Conditional("DEBUG")]
		public static void unused(object o)
		{
		}

		/**
		 * @brief Dummy await that Unity doesn't. So we can Wait for Unity async
		 *
		 * @return Task
		 */
		public static Task<int> unusedAwait()
		{
			// Returns an already completed task.
			return Task.FromResult(0);
		}

		//! Sleep a number of miliseconds.
		/*!
		  \param number of miliseconds to sleep
		*/
		/*!
		  \sa Sleep, Wait y Thread.
		*/
		public static void sleep(int milis)
		{
			ThreadTools.sleep(milis);
		}

	}
}
