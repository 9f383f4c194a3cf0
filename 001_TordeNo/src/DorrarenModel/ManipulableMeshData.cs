namespace Snippets
{
	//! A mesh's vertex data as plain floats, for code that reads or changes vertices.
	/*!
		The format (the k3d {vsFormat}) names the vertex elements in order, one letter each:
		P position (3 floats), N normal (3), T texture coordinate (2), C colour (4 bytes),
		B blend indices (4 bytes), W blend weights (4 floats). An empty format means "PNT".
	*/
	public class ManipulableMeshData
	{
		public float[] vsData;
		//! Size of one vertex, in 4-byte units.
		public int stride;
		//! Where the position starts in a vertex, in 4-byte units.
		public int positionIndex;

		static readonly int[] elementSizes = { 3, 3, 2, 1, 1, 4 };

		public void setFormat(string format)
		{
			if (string.IsNullOrEmpty(format))
				format = "PNT";
			stride = 0;
			positionIndex = 0;
			foreach (char c in format)
			{
				if (c == 'P')
					positionIndex = stride;
				int i = "PNTCBW".IndexOf(c);
				if (i >= 0)
					stride += elementSizes[i];
			}
		}
	}
}
