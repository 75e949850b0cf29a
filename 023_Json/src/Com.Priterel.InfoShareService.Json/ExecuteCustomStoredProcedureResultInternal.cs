namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Wraps the stored procedure result contract under one field named after its operation.
	/// </summary>
	public class ExecuteCustomStoredProcedureResultInternal
	{
	
		public CustomStoredProcedureResultContract ExecuteCustomStoredProcedureResult;
	}
}
