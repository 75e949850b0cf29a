/*
 * Wraps a client record in a TzDataRow and owns three child lists: fiscal years, VAT periods and
 * consolidated clients. Scalar properties read and write row columns keyed by TzClientFilter or
 * TzClientFrnFilter. The lists are plain members that Reset clears together with the row.
 * FiscalYear picks one entry from FiscalYears using the fiscalYearFID column, falling back to the
 * last year. The class is COM-visible with IClient as its default interface, and the IData views
 * of the lists are explicit interface members returning the same list objects.
 */
namespace DradaVel
{
    using System;
    using System.Runtime.InteropServices;
    using PelvaTor;
    using IxtaVik;

    /// <summary>
    /// Class Client
    /// </summary>    
    [Guid(CGuid.Client)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IClient))]
    public class Client : TzDataRow, IClient
    {
        /// <summary>
        /// Created with the object and never replaced, so references handed out by FiscalYears,
        /// VatPeriods and ConsolidatedClients stay valid across Reset, which only empties them.
        /// </summary>
        DataRowList<FiscalYear> fiscalYears = new DataRowList<FiscalYear>();
        DataRowList<VATPeriod> vatPeriods = new DataRowList<VATPeriod>();
        DataRowList<Client> consolidatedClientList = new DataRowList<Client>();

        /// <summary>
        /// Constructor Client
        /// </summary>
        public Client() : base(TzTable.Client) { }

        /// <summary>
        /// Constructor Client
        /// </summary>
        public Client(TzDataRow row)
            : base(TzTable.Client)
        {
            // Builds the row through the base TzTable.Client constructor first, then loads the
            // given row's data with Import.
            this.Import(row);
        }

        /// <summary>
        /// Calls the base Reset before clearing the lists, so a reused Client drops both what
        /// base.Reset clears and its child collections. Without the clears, the fiscal years and
        /// VAT periods of the previous data would remain.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            fiscalYears.Clear();
            vatPeriods.Clear();
            consolidatedClientList.Clear();
        }

        public override string ToString()
        {
            // A ToStringMethod delegate, when set, replaces the text entirely; otherwise the name
            // is returned.
            if (ToStringMethod != null)
                return ToStringMethod(this);
            
            string strDbID = this[TzClientFrnFilter.dbID].StringTrimValue;
            return Name;
        }

        /// <summary>
        /// Property space
        ///<para>Client space number</para>
        /// </summary>
        internal int space
        {
            // Internal and keyed by TzClientFrnFilter, so space and originalID are hidden from COM
            // and outside callers but still stored in the row.
            get { return this[TzClientFrnFilter.space].IntValue; }
            set { this[TzClientFrnFilter.space].Value = value; }
        }

        /// <summary>
        /// Property originalID
        ///<para>Client original ID number</para>
        /// </summary>
        internal int originalID
        {
            get { return this[TzClientFrnFilter.originalID].IntValue; }
            set { this[TzClientFrnFilter.originalID].Value = value; }
        }

        /// <summary>
        /// Property isCurrent
        ///<para>Current Client  in use now</para>
        /// </summary>
        public bool isCurrent
        {
            // Not a row column. It is an auto-property that only code in this assembly can set,
            // and Reset leaves it untouched.
            get;
            internal set;
        }

        /// <summary>
        /// Property GUID
        /// </summary>
        public Guid GUID
        {
            // Read with GuidValue and written as a Guid object; the setter does no conversion of
            // its own.
            get { return this[TzClientFilter.GUID].GuidValue; }
            set { this[TzClientFilter.GUID].Value = value; }
        }

        /// <summary>
        /// Property FiscalYear
        /// </summary>
        public IFiscalYear FiscalYear
        {
            get
            {
                // Returns null for a client with no fiscal years in the list, before the
                // fiscalYearFID column is consulted.
                int count = FiscalYears.Count;
                if (count == 0) return null;

                // A fiscalYearFID of -1 means no year is selected. Any other value is looked up by
                // ID, and if no year in the list has that ID, the result is whatever Find yields
                // for a miss rather than the last year.
                if (this[TzClientFrnFilter.fiscalYearFID].IntValue != -1)
                {
                    return FiscalYears.Find(x => x.ID == this[TzClientFrnFilter.fiscalYearFID].IntValue);
                }

                // Falls back to the last list entry: with three years loaded and fiscalYearFID -1,
                // count is 3 and index 2 is returned. The choice therefore depends on the order in
                // which the list was filled.
                return FiscalYears[count - 1];
            }
        }

        /// <summary>
        /// Property Code
        /// <para>Client code</para>
        /// </summary>
        public string Code
        {
            get { return this[TzClientFilter.code].StringValue; }
            set { this[TzClientFilter.code].Value = value; }
        }

        /// <summary>
        /// Property Name
        /// Client business name
        /// </summary>
        public string Name
        {
            get { return this[TzClientFilter.name].StringValue; }
            set { this[TzClientFilter.name].Value = value; }
        }

        /// <summary>
        /// Property Person
        /// Contact person details
        /// </summary>
        public string Person
        {
            get { return this[TzClientFilter.person].StringValue; }
            set { this[TzClientFilter.person].Value = value; }
        }

        /// <summary>
        /// Property City
        /// </summary> 
        public string City
        {
            get { return this[TzClientFilter.city].StringValue; }
            set { this[TzClientFilter.city].Value = value; }
        }

        /// <summary>
        /// Property Street
        /// </summary> 
        public string Street
        {
            get { return this[TzClientFilter.street].StringValue; }
            set { this[TzClientFilter.street].Value = value; }
        }

        /// <summary>
        /// Property Remarks
        /// Free form entry
        /// </summary> 
        public string Remarks
        {
            get { return this[TzClientFilter.remarks].StringValue; }
            set { this[TzClientFilter.remarks].Value = value; }
        }

        /// <summary>
        /// Property Telephone
        /// </summary> 
        public string Telephone
        {
            get { return this[TzClientFilter.telephone].StringValue; }
            set { this[TzClientFilter.telephone].Value = value; }
        }

        /// <summary>
        /// Property Zip
        /// <para>Zip code</para>
        /// </summary> 
        public string Zip
        {
            get { return this[TzClientFilter.zip].StringValue; }
            set { this[TzClientFilter.zip].Value = value; }
        }

        /// <summary>
        /// Property VAT number
        /// </summary> 
        public string VatNumber
        {
            get { return this[TzClientFilter.vatNumber].StringValue; }
            set { this[TzClientFilter.vatNumber].Value = value; }
        }

        /// <summary>
        /// Property BackupTS
        /// <para>Backup timestamp</para>
        /// </summary>
        public DateTime BackupTS
        {
            // BackupTS and LastTimestamp are DateTime columns read through DateTimeValue. Nothing
            // here updates them when other properties change, so they change only when set
            // explicitly.
            get { return this[TzClientFilter.backupTS].DateTimeValue; }
            set { this[TzClientFilter.backupTS].Value = value; }
        }

        /// <summary>
        /// Property LastTimestamp
        /// <para>Data modification timestamp</para>
        /// </summary>
        public DateTime LastTimestamp
        {
            get { return this[TzClientFilter.lastTimestamp].DateTimeValue; }
            set { this[TzClientFilter.lastTimestamp].Value = value; }
        }

        /// <summary>
        /// Property IsDiscountSwissRounded
        /// <para>Discount is swiss rounded</para>
        /// </summary>
        public bool IsDiscountSwissRounded
        {
            // The rounding and VAT flags below are independent booleans. No property here enforces
            // combinations among them, such as VatPaymentBased together with VatAgreed.
            get { return this[TzClientFilter.isDiscountSwissRounded].BooleanValue; }
            set { this[TzClientFilter.isDiscountSwissRounded].Value = value; }
        }

        /// <summary>
        /// Property IsKCSwissRounded
        /// <para>KC is swiss rounded</para>
        /// </summary>
        public bool IsKCSwissRounded
        {
            get { return this[TzClientFilter.isKCSwissRounded].BooleanValue; }
            set { this[TzClientFilter.isKCSwissRounded].Value = value; }
        }

        /// <summary>
        /// Property IsTemplate
        /// <para>Client Data Is Template</para>
        /// </summary>
        public bool IsTemplate
        {
            get { return this[TzClientFilter.isTemplate].BooleanValue; }
            set { this[TzClientFilter.isTemplate].Value = value; }
        }

        /// <summary>
        /// Property IsVATSwissRounded
        /// <para>VAT is swiss rounded</para>
        /// </summary>
        public bool IsVATSwissRounded
        {
            get { return this[TzClientFilter.isVATSwissRounded].BooleanValue; }
            set { this[TzClientFilter.isVATSwissRounded].Value = value; }
        }

        /// <summary>
        /// Property VatAgreed
        /// <para>Vat Agreed</para>
        /// </summary>
        public bool VatAgreed
        {
            get { return this[TzClientFilter.vatAgreed].BooleanValue; }
            set { this[TzClientFilter.vatAgreed].Value = value; }
        }

        /// <summary>
        /// Property VatPaymentBased
        /// <para>Payment Based Vat calculation</para>
        /// </summary>
        public bool VatPaymentBased
        {
            get { return this[TzClientFilter.vatPaymentBased].BooleanValue; }
            set { this[TzClientFilter.vatPaymentBased].Value = value; }
        }

        /// <summary>
        /// Property VatRequired
        /// <para>Vat Required</para>
        /// </summary>
        public bool VatRequired
        {
            get { return this[TzClientFilter.vatRequired].BooleanValue; }
            set { this[TzClientFilter.vatRequired].Value = value; }
        }

        /// <summary>
        /// Property VatSimplefied
        /// <para>Vat Simplefied</para>
        /// </summary>
        public bool VatSimplefied
        {
            get { return this[TzClientFilter.vatSimplefied].BooleanValue; }
            set { this[TzClientFilter.vatSimplefied].Value = value; }
        }

        /// <summary>
        /// Property LanguageFID
        /// </summary>
        public int LanguageFID
        {
            // LanguageFID, CountryFID and CurrencyFID map to the columns defLanguageFID,
            // defCountryFID and defCurrencyFID, not to columns with their own names.
            get { return this[TzClientFrnFilter.defLanguageFID].IntValue; }
            set { this[TzClientFrnFilter.defLanguageFID].Value = value; }
        }


        /// <summary>
        /// Property CountryFID
        /// </summary>
        public int CountryFID
        {
            get { return this[TzClientFrnFilter.defCountryFID].IntValue; }
            set { this[TzClientFrnFilter.defCountryFID].Value = value; }
        }

        /// <summary>
        /// Property CurrencyFID
        /// </summary>
        public int CurrencyFID
        {
            get { return this[TzClientFrnFilter.defCurrencyFID].IntValue; }
            set { this[TzClientFrnFilter.defCurrencyFID].Value = value; }
        }

        /// <summary>
        /// Property CurrencyCode
        /// </summary>
        public string CurrencyCode
        {
            // Uses StringTrimValue, unlike the other string properties of this class, so the
            // currency code comes back through the trimming accessor.
            get { return this[TzClientFrnFilter.currencyCode].StringTrimValue; }
            set { this[TzClientFrnFilter.currencyCode].Value = value; }
        }

        public bool IsPasswordProtected
        {
            // Read-only with no setter, so this flag can only come from the loaded row.
            get { return this[TzClientFrnFilter.isPasswordProtected].BooleanValue; }
        }

        /// <summary>
        /// Property FiscalYears
        /// </summary>
        public DataRowList<FiscalYear> FiscalYears { get { return fiscalYears; } }

        /// <summary>
        /// Property VatPeriods
        /// </summary>
        public DataRowList<VATPeriod> VatPeriods { get { return vatPeriods; } }

        /// <summary>
        /// Property ConsolidatedClients
        /// </summary>
        public DataRowList<Client> ConsolidatedClients { get { return consolidatedClientList; } }

        /// <summary>
        /// These explicit IClient members hand out the same list instances as the typed properties,
        /// typed as IData, so changes made through either view are seen by both.
        /// </summary>
        IData IClient.FiscalYears { get { return fiscalYears; } }

        IData IClient.VatPeriods { get { return vatPeriods; } }

        IData IClient.ConsolidatedClients { get { return consolidatedClientList; } }
    }
}
