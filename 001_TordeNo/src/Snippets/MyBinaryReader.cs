/*
 * Reads ints, bools, floats and vectors back from a byte array in the byte layout MyBinaryWriter
 * uses, advancing one cursor that setData resets to the start.
 */
using System;
using Microsoft.Xna.Framework;

namespace Snippets
{
	class MyBinaryReader
	{
		private byte[] data;
		private int dataLen;
		private int ptr;
		public void setData(byte[] data, int len)
		{
			this.data = data;
			this.dataLen = len;
			ptr = 0;
		}
		
		public string getDebugString()
		{
			int i;
			string str = "";
            for (i = 0; i < dataLen; i++)
            {
                str = str + string.Format("{0:X2}", data[i]);
                if ((i % 4) == 3)
                    str = str + " ";
            }
            return str;
		}
		
		public bool readBool()
		{
			return readInt()!=0;
		}
		
		/// <summary>
		/// Returns -1 without advancing when fewer than 4 bytes remain, which a caller cannot tell
		/// apart from a stored -1.
		/// </summary>
		public int readInt()
		{
			if (ptr > dataLen-4)
				return -1;
			return (ushort)data[ptr++] | data[ptr++] << 8 | data[ptr++] << 16 | data[ptr++] << 24;
		}
		
		public float readFloat()
		{
			float f = BitConverter.ToSingle (data, ptr);
			ptr += 4;
			return f;
		}
		
		public Vector2 readVector2()
		{
			Vector2 v = new Vector2();
			v.X = readFloat();
			v.Y = readFloat();
			return v;
		}
		
		public Vector3 readVector3()
		{
			Vector3 v = new Vector3();
			v.X = readFloat();
			v.Y = readFloat();
			v.Z = readFloat();
			return v;
		}
	}
}
