/*
 * Update form of DocumentTypeContract. It drops SequentialId and IsEdited and keeps the row's
 * other value fields as strings. Most of those fields are paired with a bool named after the field
 * with Specified added.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentTypeUpdateContract
	{
	
		/// <summary>
		/// Update is a string with no Specified flag beside it.
		/// </summary>
		public String Update;
	
		public String CompanyNumber;
	
		public String DocumentTypeNumber;
	
		public String Description;
	
		public String DebitCredit;
	
		public String Flag;
	
		public String IsActive;
	
		/// <summary>
		/// CreationPoint is the only data field here without a matching CreationPointSpecified flag
		/// among those below.
		/// </summary>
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
	
		/// <summary>
		/// The Specified flags follow the value fields in the same order, one flag per field name.
		/// </summary>
		public bool CompanyNumberSpecified;
	
		public bool DocumentTypeNumberSpecified;
	
		public bool DescriptionSpecified;
	
		public bool DebitCreditSpecified;
	
		public bool FlagSpecified;
	
		public bool IsActiveSpecified;
	
		public bool VerifyLineItemsSpecified;
	
		public bool VerifyAccountLinesSpecified;
	
		public bool ExternalSystemIdSpecified;
	
		public bool Field1Specified;
	
		public bool Field2Specified;
	
		public bool Field3Specified;
	
		public bool Field4Specified;
	
		public bool Field5Specified;
	
		public bool Field6Specified;
	
		public bool Field7Specified;
	
		public bool Field8Specified;
	
		public bool Field9Specified;
	}
}
