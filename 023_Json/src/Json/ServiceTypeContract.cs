/*
 * Record of a service type: number, description, origin and external id strings, an edited flag,
 * and nine generic string fields, Field1 to Field9.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class ServiceTypeContract
	{
		public bool IsEdited;
		public string ServiceTypeNumber;
		public string Description;
		public string CreationPoint;
		public string ExternalSystemId;
		public string Field1;
		public string Field2;
		public string Field3;
		public string Field4;
		public string Field5;
		public string Field6;
		public string Field7;
		public string Field8;
		public string Field9;
	}
}
