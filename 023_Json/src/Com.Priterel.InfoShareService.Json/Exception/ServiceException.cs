/*
 * Exception type that carries a numeric error code, a separate stack-trace string and a list of
 * reference objects. Each constructor sets only the values it takes, so an unset ErrorNumber stays
 * 0 and an unset StackTrace or ReferenceObjects stays null.
 */
using System;
using System.Collections.Generic;

namespace Com.Priterel.InfoShareService.Json
{
	public class ServiceException : Exception
	{
		public int ErrorNumber { get; set; }
		/// <summary>
		/// This property hides the inherited Exception.StackTrace, so code that holds the object as
		/// an Exception reads the runtime trace and not this string.
		/// </summary>
		public string StackTrace { get; set; }
		public List<ReferenceObjectContract> ReferenceObjects { get; set; }

		public ServiceException(string message, int errorNumber) : base(message)
		{
			ErrorNumber = errorNumber;
		}

		public ServiceException(string message, Exception innerException, string stackTrace) : base(message, innerException)
		{
			StackTrace = stackTrace;
		}

		public ServiceException(string message, int errorNumber, string stackTrace) : base(message)
		{
			ErrorNumber = errorNumber;
			StackTrace = stackTrace;
		}

		public ServiceException(string message, int errorNumber, string stackTrace, List<ReferenceObjectContract> referenceObjects) : base(message)
		{
			ErrorNumber = errorNumber;
			StackTrace = stackTrace;
			ReferenceObjects = referenceObjects;
		}
	}
}
