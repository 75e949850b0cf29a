/*
 * Update form of ExchangeRateContract. It drops SequentialId, IsEdited and CreationPoint. Every
 * remaining value field except Update is paired with a bool of the same name plus Specified.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class ExchangeRateUpdateContract
	{
	
		/// <summary>
		/// Update itself has no Specified flag.
		/// </summary>
		public String Update;
	
		public String CompanyNumber;
	
		public String Currency;
	
		public String Reference;
	
		public String From;
	
		public String To;
	
		public String Factor;
	
		public String Unit;
	
		public String Rate;
	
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
		/// The flags list the value fields in declaration order, from CompanyNumber through Field9.
		/// </summary>
		public bool CompanyNumberSpecified;
	
		public bool CurrencySpecified;
	
		public bool ReferenceSpecified;
	
		public bool FromSpecified;
	
		public bool ToSpecified;
	
		public bool FactorSpecified;
	
		public bool UnitSpecified;
	
		public bool RateSpecified;
	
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
