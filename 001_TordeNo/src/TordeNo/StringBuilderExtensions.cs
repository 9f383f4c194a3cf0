using System.Text;

namespace Snippets
{
	//! Formatted appends for a StringBuilder that is reused each frame (the online HUD).
	public static class StringBuilderExtensions
	{
		public static StringBuilder ConcatFormat<A>(this StringBuilder sb, string format, A arg)
		{
			return sb.AppendFormat(format, arg);
		}
	}
}
