namespace Com.Priterel.InfoShareService.Json
{
	using System;

	/// <summary>
	/// Maps one subject id to the array of access operation ids it is allowed.
	/// </summary>
	public class EffectiveAccesRightsContract
	{
	
		public String SubjectId;
	
		public String[] AllowedAccessOperationId;
	}
}
