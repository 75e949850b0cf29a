/*
 * Document type row with public fields: a sequential int id, an IsEdited flag, key and setting
 * values held as strings, and nine generic string fields, Field1 to Field9.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentTypeContract
	{
	
		public int SequentialId;
	
		public bool IsEdited;
	
		public String CompanyNumber;
	
		public String DocumentTypeNumber;
	
		public String Description;
	
		public String DebitCredit;
	
		public String Flag;
	
		public String IsActive;
	
		public String CreationPoint;
	
		public String VerifyLineItems;
	
		public String VerifyAccountLines;
	
		public String ExternalSystemId;
	
		public String Field1;
	
		public String Field2;
	
		public String Field3;
	
		public String Field4;
	
		public String Field5;
	
		public String Field6;
	
		public String Field7;
	
		public String Field8;
	
		public String Field9;
	}
}
