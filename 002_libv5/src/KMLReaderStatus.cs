namespace Snippets
{
	//! Result of KMLReader.readHeader. None, Ok and KMLR_OK all mean that a key was read.
	public enum KMLReaderStatus
	{
		None = 0,
		Ok = None,
		KMLR_OK = None,
		KMLR_EOF,
		KMLR_ERROR,
		KMLR_KEY_TOO_BIG,
		MalformedKmlFile
	}
}
