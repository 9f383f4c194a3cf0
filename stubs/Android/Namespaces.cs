// Stand-in for Android namespaces that the files only import.
namespace Android.Media
{
}

namespace Android.Graphics.Drawables
{
}

namespace Android.Database
{
}
