namespace Com.Priterel.InfoShareService.Json
{
	using System;

	/// <summary>
	/// Wraps the encrypted string result under one field named after its operation.
	/// </summary>
	public class EncryptStringResultInternal
	{
	
		public String EncryptStringResult;
	}
}
