/*
 * Reports a required service that was not available, naming its type.
 */
using System;

namespace Snippets
{
	public class ServiceUnavailableException : Exception
	{
		public ServiceUnavailableException(Type t)
			:base(String.Format("The required service {0} was not available.", t.Name))
		{
		}
	}
}
