/*
 * Public fields that mirror ServiceException's message, error number, stack trace and reference
 * objects, with no constructor logic.
 */
using System.Collections.Generic;

namespace Com.Priterel.InfoShareService.Json
{
	public class ServiceExceptionInternal
	{
		public string Message;
		public int ErrorNumber;
		public string StackTrace;
		public List<ReferenceObjectContract> ReferenceObjects;
	}
}
