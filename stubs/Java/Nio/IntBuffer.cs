// Stand-in for Java.Nio.IntBuffer: an int array with a position.
namespace Java.Nio
{
	public class IntBuffer : Java.Lang.Object
	{
		internal int[] array;
		internal int position;

		public static IntBuffer Wrap(int[] array)
		{
			return new IntBuffer { array = array };
		}

		public IntBuffer Rewind()
		{
			position = 0;
			return this;
		}
	}
}
