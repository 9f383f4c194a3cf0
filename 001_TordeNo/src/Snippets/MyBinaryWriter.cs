/*
 * Packs ints, bools, floats and vectors into a fixed buffer sized at construction, for
 * MulticastRoom to send and MyBinaryReader to read; clear resets the cursor so one buffer can be
 * reused.
 */
using Microsoft.Xna.Framework;

namespace Snippets
{
	public class MyBinaryWriter
	{
		private byte[] data;
		private int ptr;

		public MyBinaryWriter(int maxSize){
            data = new byte[maxSize];
		}
		public string getDebugString()
		{
			int i;
			string str = "";
            for (i = 0; i < ptr; i++)
            {
                str = str + string.Format("{0:X2}", data[i]);
                if ((i % 4) == 3)
                    str = str + " ";
            }
            return str;
		}
		
		public void clear()
		{
			ptr = 0;
		}
		
		/// <summary>
		/// Hands out the internal array itself plus the used length, so a later write or clear
		/// changes what the caller holds.
		/// </summary>
		public void getInfo(out byte[] data, out int len)
		{
			data = this.data;
			len = this.ptr;
		}

        public void write(int value)
        {
			// A write that would not fit is skipped silently: with maxSize 1012, after 253 ints
			// ptr is 1012 and every later write does nothing.
			if (ptr > data.Length-4)
				return;
			data[ptr++] = (byte)(value & 0xff);
			data[ptr++] = (byte)((value>>8) & 0xff);
			data[ptr++] = (byte)((value>>16) & 0xff);
			data[ptr++] = (byte)((value>>24) & 0xff);
        }

        public void write(bool b)
        {
            if (b)
            {
                write(1);
            }
            else
            {
                write(0);
            }
        }

        public void write(float value)
        {
			if (ptr > data.Length-4)
				return;
			// Floats go in the machine's byte order, the order BitConverter.ToSingle in
			// MyBinaryReader reads.
			unsafe
			{	
				fixed (byte*p = data) {
					*(float*)(p+ptr) = value;
				}
			}
			ptr+=4;
        }
		
		public void write(Vector2 v)
		{
			if (ptr > data.Length - 8)
				return;
			unsafe
			{	
				fixed (byte *p = data) {
					byte *p2 = p + ptr;
					*(float*)p2 = v.X;
					*(float*)(p2+4) = v.Y;
				}
			}
			ptr+=8;
		}
		
		public void write(Vector3 v)
		{
			if (ptr > data.Length - 12)
				return;
			unsafe
			{	
				fixed (byte *p = data) {
					byte *p2 = p + ptr;
					*(float*)p2 = v.X;
					*(float*)(p2+4) = v.Y;
					*(float*)(p2+8) = v.Z;
				}
			}
			ptr+=12;
		}
	}
}
