/*
 * Exchange rate row: company, currency, reference and a From and To range. Factor, unit and rate
 * are all held as strings rather than numbers. It also carries a sequential id, an edit flag and
 * Field1 to Field9.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class ExchangeRateContract
	{
	
		public int SequentialId;
	
		public bool IsEdited;
	
		public String CompanyNumber;
	
		public String Currency;
	
		public String Reference;
	
		public String From;
	
		public String To;
	
		/// <summary>
		/// Factor, Unit and Rate are strings, so any numeric parsing happens outside this class.
		/// </summary>
		public String Factor;
	
		public String Unit;
	
		public String Rate;
	
		public String CreationPoint;
	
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
