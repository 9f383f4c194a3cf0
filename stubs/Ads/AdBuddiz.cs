// Stand-in for the AdBuddiz ad network binding: the game's files only import its namespace (no ad is shown).
namespace AdBuddizBinding
{
	//! A namespace reaches the game's files only through a type in it.
	static class ImportedOnly
	{
	}
}
