/*
 * Update form of that link: every value field except Update has a bool beside it, named after the
 * field with Specified added.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentTypePurchaseOrderItemTypeUpdateContract
	{
	
		/// <summary>
		/// Update is a string and has no Specified flag of its own.
		/// </summary>
		public String Update;
	
		public String CompanyNumber;
	
		public String DocumentTypeNumber;
	
		public String DocumentTypePurchaseOrderItemType;
	
		public String ExternalSystemId;
	
		public bool CompanyNumberSpecified;
	
		public bool DocumentTypeNumberSpecified;
	
		public bool DocumentTypePurchaseOrderItemTypeSpecified;
	
		public bool ExternalSystemIdSpecified;
	}
}
