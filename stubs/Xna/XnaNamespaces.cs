// Stand-in for the XNA namespaces that MonoGame lacks (GamerServices, Net, Storage): the game's files only
// import them, and a namespace reaches other assemblies only through a type in it.
namespace Microsoft.Xna.Framework.GamerServices
{
	static class ImportedOnly
	{
	}
}

namespace Microsoft.Xna.Framework.Net
{
	static class ImportedOnly
	{
	}
}

namespace Microsoft.Xna.Framework.Storage
{
	static class ImportedOnly
	{
	}
}
