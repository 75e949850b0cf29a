/*
 * Client row with address, VAT and rounding flags, and default language, country and currency. It
 * also holds the fiscal years, VAT periods and consolidated clients loaded for the client.
 * FiscalYear picks the working year from FiscalYears by the internal fiscalYearFID. Reset creates
 * the three lists empty and sets both timestamps before calling base.Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Data.SqlTypes;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IClient))]
	[Guid("F31263C9-4DB3-48F0-A083-AD9E1E52CA7B")]
	[ComVisible(true)]
	[Map("Client")]
	public class Client : TzDataRow<int>, IClient
	{
		#region Properties
		[Map("clientID")]							public override int ID { get { return base.ID; } set { base.ID = value; } }
		[Map("code")]								public string Code{ get; set; }
		[Map("name")]								public string Name{ get; set; }
		[Map("person")]								public string Person{ get; set; }
		[Map("city")]								public string City{ get; set; }
		[Map("street")]								public string Street{ get; set; }
		[Map("remarks")]							public string Remarks{ get; set; }
		[Map("telephone")]							public string Telephone{ get; set; }
		[Map("zip")]								public string Zip{ get; set; }
		[Map("vatNumber")]							public string VatNumber{ get; set; }
		[Map("backupTS")]							public System.DateTime BackupTS{ get; set; }
		[Map("lastTimestamp")]						public System.DateTime LastTimestamp{ get; set; }
		[Map("isDiscountSwissRounded")]				public bool IsDiscountSwissRounded{ get; set; }
		[Map("isKCSwissRounded")]					public bool IsKCSwissRounded{ get; set; }
		[Map("isTemplate")]							public bool IsTemplate{ get; set; }
		[Map("isVATSwissRounded")]					public bool IsVATSwissRounded{ get; set; }
		[Map("vatAgreed")]							public bool VatAgreed{ get; set; }
		[Map("vatPaymentBased")]					public bool VatPaymentBased{ get; set; }
		[Map("vatRequired")]						public bool VatRequired{ get; set; }
		[Map("vatSimplefied")]						public bool VatSimplefied{ get; set; }
		[Map("defLanguageFID")]						public int LanguageFID{ get; set; }
		[Map("defCountryFID")]						public int CountryFID{ get; set; }
		[Map("defCurrencyFID")]						public int CurrencyFID{ get; set; }
		[Map("currencyCode")]						public string CurrencyCode{ get; set; }
		/// <summary>
		/// Internal values kept apart from the Map-tagged columns; fiscalYearFID controls which
		/// year the FiscalYear getter returns.
		/// </summary>
		[MapHide]
		internal Guid GUID { get; set; }
		[MapHide]
        internal int originalID { get; set; }
        [MapHide]
		internal int fiscalYearFID { get; set; }
		[MapHide]
		internal bool removeDMS { get; set; }

		[MapHide]
		public List<FiscalYear> FiscalYears { get; set; }

		[MapHide]
		IList IClient.FiscalYears { get { return this.FiscalYears ; } }
		
		[MapHide]
		public List<VATPeriod> VatPeriods { get; set; }

		[MapHide]
		IList IClient.VatPeriods { get { return VatPeriods; } }
		
		/// <summary>
		/// Typed as IList, so any list type can be assigned here, although Reset puts a
		/// List&lt;Client&gt; in it.
		/// </summary>
		[MapHide]
		public IList ConsolidatedClients { get; set; }
		[MapHide]
		IList IClient.ConsolidatedClients { get { return this.ConsolidatedClients; }}

		/// <summary>
		/// With no years the result is null. A fiscalYearFID of -1 picks the last entry, and any
		/// other value searches by ID. For years 3, 5 and 7 in that order, -1 gives year 7, 5 gives
		/// year 5, and 9 gives null because List.Find returns null when nothing matches.
		/// FiscalYears must not be null, or reading Count throws.
		/// </summary>
		[MapHide]
		public FiscalYear FiscalYear 
		{
			get 
			{
				int count = this.FiscalYears.Count;

				if(count == 0)
					return null;

				if(this.fiscalYearFID != -1)
					return this.FiscalYears.Find(x => x.ID == this.fiscalYearFID);
				else
					return this.FiscalYears[count - 1];
			}
		}

		#endregion
		
		#region Methods
		public override void Reset()
		{
			this.FiscalYears = new List<FiscalYear>();
			this.VatPeriods = new List<VATPeriod>();
			this.ConsolidatedClients = new List<Client>();
			// SqlDateTime.MinValue is the earliest value a SQL Server datetime accepts, unlike
			// DateTime.MinValue, so these defaults can be stored as they are.
			BackupTS = SqlDateTime.MinValue.Value;
			this.LastTimestamp = SqlDateTime.MinValue.Value;
			base.Reset();
		}

		public override string ToString()
		{
			return Name;
		}
		#endregion
	}
}
