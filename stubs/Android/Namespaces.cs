// Stand-in for Android namespaces that the files only import; a namespace reaches other
// assemblies only through a type in it.
namespace Android.Media
{
	static class ImportedOnly
	{
	}
}

namespace Android.Graphics.Drawables
{
	static class ImportedOnly
	{
	}
}

namespace Android.Database
{
	static class ImportedOnly
	{
	}
}
