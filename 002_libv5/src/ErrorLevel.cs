namespace Snippets
{
	//! Severity of an ErrorManager entry; All selects every level when listing.
	public enum ErrorLevel
	{
		Warning,
		Error,
		All
	}
}
