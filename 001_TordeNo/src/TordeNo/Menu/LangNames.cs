namespace TordeNo.Menu
{
	//! A language MenuLang offers: the name shown and the code of its text file (text/{code}.xml).
	class LangNames
	{
		public string name;
		/// <summary>
		/// Doubles as the button id and the value stored in selectedLanguage.
		/// </summary>
		public string code;
	}
}
