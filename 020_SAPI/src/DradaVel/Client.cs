/*
 * Represents one client row as a COM-visible object that COM callers see through IClient by
 * default. Besides scalar settings mapped one-to-one onto client table columns, it owns three
 * lists of fiscal years, VAT periods and consolidated clients; nothing here adds to them, and each
 * is exposed both as a typed DataRowList and as IData for COM. The current fiscal year and VAT
 * period are not stored as objects: each getter looks up the ID held in a client column inside the
 * matching list. Reset clears the row and all three lists together, so those lookups return null
 * until the lists are filled again.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// ComDefaultInterface makes IClient the interface COM clients get by default, since
    /// ClassInterfaceType.None generates no class interface.
    /// </summary>
    [Guid("B70E8C8F-8D12-4181-9ADA-087B01888071"), ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IClient))]
    public class Client : TzDataRow, IClient
    {
        /// <summary>
        /// Created by field initializers, which C# runs before any constructor body, so the lists
        /// already exist when the copying constructor calls Import.
        /// </summary>
        private DataRowList<FiscalYear> fiscalYears = new DataRowList<FiscalYear>();
        private DataRowList<VATPeriod> vatPeriods = new DataRowList<VATPeriod>();
        private DataRowList<Client> consolidatedClientList = new DataRowList<Client>();

        public Client()
      : base(TzTable.TADC_TABLE_CLIENT)
        {
        }

        /// <summary>
        /// Binds the row to the client table first, then copies values from the given row through
        /// Import; this constructor itself adds nothing to the three lists.
        /// </summary>
        public Client(TzDataRow row)
          : base(TzTable.TADC_TABLE_CLIENT)
        {
            this.Import(row);
        }

        /// <summary>
        /// Clears the base row state and then the three lists, so FiscalYear and VATPeriod return
        /// null afterwards; isCurrent is not a column and keeps its value.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.fiscalYears.Clear();
            this.vatPeriods.Clear();
            this.consolidatedClientList.Clear();
        }

        /// <summary>
        /// Returns null when no fiscal years are loaded; otherwise the one whose ID equals the
        /// current fiscal year column, falling back to the last list entry when none matches. For
        /// example, with IDs 3, 5 and 7 loaded, a column value of 5 gives year 5 and a value of 9
        /// gives year 7. The column is read again for each entry the search compares.
        /// </summary>
        public IFiscalYear FiscalYear
        {
            get
            {
                return this.FiscalYears.Count == 0 ? null : this.FiscalYears.Find(x => x.ID == this[TzClientFrnFilter.TADC_FTCLNT_CURRENT_FISCAL_YEAR].IntValue) ?? this.FiscalYears.Last();
            }
        }

        /// <summary>
        /// Same lookup as FiscalYear over the VAT periods and the current VAT period column, with
        /// the same null and last-entry fallbacks.
        /// </summary>
        public IVATPeriod VATPeriod
        {
            get
            {
                return this.VatPeriods.Count == 0 ? null : this.VatPeriods.Find(x => x.ID == this[TzClientFrnFilter.TADC_FTCLNT_CURRENT_VAT_PERIOD].IntValue) ?? this.VatPeriods.Last();
            }
        }

        public DataRowList<FiscalYear> FiscalYears
        {
            get { return this.fiscalYears; }
        }

        public DataRowList<VATPeriod> VatPeriods
        {
            get { return this.vatPeriods; }
        }

        public DataRowList<Client> ConsolidatedClients
        {
            get { return this.consolidatedClientList; }
        }

        /// <summary>
        /// The IData members hand out the same list instances as the typed properties, so changes
        /// made through either view show up in both.
        /// </summary>
        IData IClient.FiscalYears
        {
            get { return this.fiscalYears; }
        }

        IData IClient.VatPeriods
        {
            get { return this.vatPeriods; }
        }

        IData IClient.ConsolidatedClients
        {
            get { return this.consolidatedClientList; }
        }

        /// <summary>
        /// Internal row values kept in TzClientFrnFilter columns and reachable only from inside
        /// this assembly.
        /// </summary>
        internal int space
        {
            get { return this[TzClientFrnFilter.TADC_FTCLNT_SPACE].IntValue; }
            set { this[TzClientFrnFilter.TADC_FTCLNT_SPACE].Value = value; }
        }

        internal int originalID
        {
            get { return this[TzClientFrnFilter.TADC_FTCLNT_ORIGINALID].IntValue; }
            set { this[TzClientFrnFilter.TADC_FTCLNT_ORIGINALID].Value = value; }
        }

        /// <summary>
        /// Kept in a plain auto-property rather than a column, and only code in this assembly can
        /// set it.
        /// </summary>
        public bool isCurrent { get; internal set; }

        /// <summary>
        /// Stored as a Guid column, separate from the integer ID.
        /// </summary>
        public Guid GUID
        {
            get { return this[TzClientFilter.TADC_CLNT_GUID].GuidValue; }
            set { this[TzClientFilter.TADC_CLNT_GUID].Value = value; }
        }

        public string Code
        {
            get { return this[TzClientFilter.TADC_CLNT_CODE].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_CODE].Value = value; }
        }

        public string Name
        {
            get { return this[TzClientFilter.TADC_CLNT_COMPANY_NAME].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_COMPANY_NAME].Value = value; }
        }

        public string Person
        {
            get { return this[TzClientFilter.TADC_CLNT_CONTACT_PERSON].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_CONTACT_PERSON].Value = value; }
        }

        public string City
        {
            get { return this[TzClientFilter.TADC_CLNT_CITY].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_CITY].Value = value; }
        }

        public string Street
        {
            get { return this[TzClientFilter.TADC_CLNT_STREET].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_STREET].Value = value; }
        }

        public string Remarks
        {
            get { return this[TzClientFilter.TADC_CLNT_NOTES].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_NOTES].Value = value; }
        }

        public string Telephone
        {
            get { return this[TzClientFilter.TADC_CLNT_TELEPHONE].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_TELEPHONE].Value = value; }
        }

        public string Zip
        {
            get { return this[TzClientFilter.TADC_CLNT_ZIP].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_ZIP].Value = value; }
        }

        public string VatNumber
        {
            get { return this[TzClientFilter.TADC_CLNT_VATNUMBER].StringValue; }
            set { this[TzClientFilter.TADC_CLNT_VATNUMBER].Value = value; }
        }

        public DateTime BackupTS
        {
            get { return this[TzClientFilter.TADC_CLNT_BACKUP_TS].DateTimeValue; }
            set { this[TzClientFilter.TADC_CLNT_BACKUP_TS].Value = value; }
        }

        public DateTime LastTimestamp
        {
            get { return this[TzClientFilter.TADC_CLNT_LAST_TIMESTAMP].DateTimeValue; }
            set { this[TzClientFilter.TADC_CLNT_LAST_TIMESTAMP].Value = value; }
        }

        public bool IsDiscountSwissRounded
        {
            get { return this[TzClientFilter.TADC_CLNT_USE_SWISS_ROUNDED_DISCOUNT_AMOUNT].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_USE_SWISS_ROUNDED_DISCOUNT_AMOUNT].Value = value; }
        }

        public bool IsKCSwissRounded
        {
            get { return this[TzClientFilter.TADC_CLNT_USE_SWISS_ROUNDED_AMOUNT].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_USE_SWISS_ROUNDED_AMOUNT].Value = value; }
        }

        public bool IsTemplate
        {
            get { return this[TzClientFilter.TADC_CLNT_ISTEMPLATE].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_ISTEMPLATE].Value = value; }
        }

        public bool IsVATSwissRounded
        {
            get { return this[TzClientFilter.TADC_CLNT_USE_SWISS_ROUND_VAT_AMOUNT].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_USE_SWISS_ROUND_VAT_AMOUNT].Value = value; }
        }

        /// <summary>
        /// These four VAT flags map onto the columns whose keys end in START, each read as a
        /// boolean.
        /// </summary>
        public bool VatAgreed
        {
            get { return this[TzClientFilter.TADC_CLNT_VAT_AGREED_RATE_START].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_VAT_AGREED_RATE_START].Value = value; }
        }

        public bool VatPaymentBased
        {
            get { return this[TzClientFilter.TADC_CLNT_VAT_PAYMENT_BASED_START].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_VAT_PAYMENT_BASED_START].Value = value; }
        }

        public bool VatRequired
        {
            get { return this[TzClientFilter.TADC_CLNT_VAT_REQUIRED_START].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_VAT_REQUIRED_START].Value = value; }
        }

        public bool VatSimplefied
        {
            get { return this[TzClientFilter.TADC_CLNT_VAT_SIMPLIFIED_START].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_VAT_SIMPLIFIED_START].Value = value; }
        }

        public int LanguageFID
        {
            get { return this[TzClientFrnFilter.TADC_FTCLNT_LANGUAGE_FID].IntValue; }
            set { this[TzClientFrnFilter.TADC_FTCLNT_LANGUAGE_FID].Value = value; }
        }

        public int CountryFID
        {
            get { return this[TzClientFrnFilter.TADC_FTCLNT_COUNTRY_FID].IntValue; }
            set { this[TzClientFrnFilter.TADC_FTCLNT_COUNTRY_FID].Value = value; }
        }

        public int CurrencyFID
        {
            get { return this[TzClientFrnFilter.TADC_FTCLNT_CURRENCY_FID].IntValue; }
            set { this[TzClientFrnFilter.TADC_FTCLNT_CURRENCY_FID].Value = value; }
        }

        public string CurrencyCode
        {
            // Despite the property name, this maps to the currency name column; the getter reads
            // it through StringTrimValue while the setter stores the value as given.
            get { return this[TzClientFrnFilter.TADC_FTCLNT_CURRENCY_NAME].StringTrimValue; }
            set { this[TzClientFrnFilter.TADC_FTCLNT_CURRENCY_NAME].Value = value; }
        }

        // Zusatzeinstellungen
        public bool CreditorFreeInvoiceNumberUniqueAndAscending
        {
            // Creditor and debtor settings use separate boolean columns, with CREDIT and DEBT keys
            // respectively.
            get { return this[TzClientFilter.TADC_CLNT_FREEINVOICENUMBER_UNIQUE_ASC_CREDIT].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_FREEINVOICENUMBER_UNIQUE_ASC_CREDIT].Value = value; }
        }
        public bool DebtorFreeInvoiceNumberUniqueAndAscending
        {
            get { return this[TzClientFilter.TADC_CLNT_FREEINVOICENUMBER_UNIQUE_ASC_DEBT].BooleanValue; }
            set { this[TzClientFilter.TADC_CLNT_FREEINVOICENUMBER_UNIQUE_ASC_DEBT].Value = value; }
        }

        /// <summary>
        /// Read-only flags taken from TzClientFrnFilter columns; this class offers no way to set
        /// them.
        /// </summary>
        public bool IsPasswordProtected
        {
            get { return this[TzClientFrnFilter.TADC_FTCLNT_PROTECTPASSWORD_ACTIVE].BooleanValue; }
        }

        public bool IsLastUsedClient
        {
            get { return this[TzClientFrnFilter.TADC_FTCLNT_IS_LAST_USED_CLIENT].BooleanValue; }
        }

        /// <summary>
        /// Uses the inherited ToStringMethod delegate when one is assigned, passing this client to
        /// it; otherwise returns the company name.
        /// </summary>
        public override string ToString()
        {
            return this.ToStringMethod == null ? this.Name : this.ToStringMethod(this);
        }

        #region IObbenixData Members

        /// <summary>
        /// Forwards to the inherited ID so IClient callers and direct callers share one value.
        /// </summary>
        int IClient.ID
        {
            get
            {
                return this.ID;
            }
            set
            {
                this.ID = value;
            }
        }
        #endregion
    }
}
