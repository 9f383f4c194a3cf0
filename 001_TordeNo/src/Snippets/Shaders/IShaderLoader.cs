/*
 * Declares a loader that returns effect bytecode, with four optional path arguments.
 */
using System;

namespace Snippets
{
	public interface IShaderLoader
	{
		byte[] getEffectToBytecode2(String xnaDebugPath = null, String xnaContentPath = null, String monogameDebugPath = null, String monogameContentPath = null);
    }
}
