using System;
using System.IO;

namespace Snippets
{
	//! Gives the bytes of a compiled effect in Content (the MonoGame build first), or null when there is none; the debug paths are the developer machine's.
	public class ShaderLoader : IShaderLoader
	{
		public byte[] getEffectToBytecode2(String xnaDebugPath = null, String xnaContentPath = null, String monogameDebugPath = null, String monogameContentPath = null)
		{
			foreach (string fn in new[] { monogameContentPath, xnaContentPath })
			{
				MemoryStream ms = fn == null ? null : FileIO.readContentFile(fn);
				if (ms != null)
					return ms.ToArray();
			}
			return null;
		}
	}
}
