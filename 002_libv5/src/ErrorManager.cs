using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Snippets
{
	[DebuggerDisplay("{warningCount} Warnings {errorCount} Errors")]
	public class ErrorManager
	{
		private int errorCount = 0;
		private int warningCount = 0;

		private string currentFile = null;

		// El registro de errores
		List<ErrorEntry> errorList = new List<ErrorEntry>();

		/// <summary>
		/// A line or ch of -1 means the entry has no position.
		/// </summary>
		class ErrorEntry
		{
			public ErrorLevel level;
			public String message;
			public String fileName;
			public int line;
			public int ch;
		}

		//! Añade un aviso a la lista. Devuelve el ErrorManager para poder encadenar mensajes.
		/*!
		  Una forma de usarlo es la siguiente:
		  errorMan.addError("mensaje 1").addError("mensaje2").addWarning("mensaje3").
		*/
		public ErrorManager addWarning(string msg, int line = -1, int ch = -1)
		{
			// Stores currentFile as it is at the time of the call.
			errorList.Add(new ErrorEntry(){level = ErrorLevel.Warning, message = msg, fileName = currentFile, line = line, ch = ch});
			warningCount++;
			return this;
		}

		//! Añade un error a la lista. Devuelve el ErrorManager para poder encadenar mensajes.
		/*!
		  Una forma de usarlo es la siguiente:
		  errorMan.addError("mensaje 1").addError("mensaje2").addWarning("mensaje3").
		*/
		public ErrorManager addError(string msg, int line = -1, int ch = -1)
		{
			errorList.Add(new ErrorEntry(){level = ErrorLevel.Error, message = msg, fileName = currentFile, line = line, ch = ch});
			errorCount++;
			return this;
		}

		//! Returns the error list as a string. Repeated messages are listed only once.
		public string getPrintableErrorList(int maxItems = 99999, ErrorLevel level = ErrorLevel.All)
		{
			// maxItems limits the entries examined, not the lines output. Skipped or duplicate
			// entries still count toward it.
			if(maxItems > errorList.Count)
				maxItems = errorList.Count;

			string ret = "";
			for(int i = 0; i < maxItems; i++)
			{
				switch(errorList[i].level)
				{
				case ErrorLevel.Warning:
					// continue skips to the next entry in the for loop, not out of the switch.
					if(level != ErrorLevel.All && level != ErrorLevel.Warning)
						continue;
						string msg = errorList[i].message;
						if(errorList[i].line != -1)
							msg += string.Format (" at line {0}, ch {1}", errorList[i].line, errorList[i].ch);

						msg += "\n";
						// Duplicates are detected by text, including the position suffix and
						// newline, against everything already collected.
						if(ret.Contains(msg))
							continue;
						ret += msg;
					break;
				case ErrorLevel.Error:
					if(level != ErrorLevel.All && level != ErrorLevel.Error)
						continue;
						msg = errorList[i].message;
						if(errorList[i].line != -1)
							msg += string.Format (" at line {0}, ch {1}", errorList[i].line, errorList[i].ch);

						msg += "\n";
							if(!ret.Contains(msg))
								ret += msg;
					break;
				// Entries of any other level are never printed.
				default:
					continue;
				}
			}

			return ret;
		}

		//! Returns true if there's at least one error in the list.
		public bool hasErrors()
		{
			// Uses the counters, not the list length.
			return (errorCount > 0);
		}

		//! Returns true if there is at least one warning in the list.
		public bool hasWarnings()
		{
			return (warningCount > 0);
		}

		//! Returns true if there is at least one warning or error in the list.
		public bool hasWarningsOrErrors()
		{
			return (warningCount > 0) || (errorCount > 0);
		}
	}
}
