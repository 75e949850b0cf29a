/*
 * Declares the dispatch-only COM interfaces through which automation clients read and write
 * business records: number ranges, parties and their people, payment methods, terms and types,
 * payments and their details, postings, transactions, reports and filters, users and groups, and
 * VAT codes. No behaviour lives here; each interface only fixes a Guid and a DispId for every
 * member, and those numbers are what a COM caller actually binds to. Several interfaces hand out
 * others: IParty returns IPerson, IDebtor and ICreditor, IPayment returns ITransaction, and
 * IReport.CreateReportFilter returns IReportFilter. Money and rate values mostly cross the
 * boundary as COM CURRENCY rather than DECIMAL.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{

    /// <summary>
    /// The Guid is the interface identity COM sees, and InterfaceIsIDispatch means callers reach
    /// members only through IDispatch, by name or by DispId, never through a vtable. Changing the
    /// Guid or renumbering a DispId changes the contract for any client already built against it.
    /// </summary>
    [Guid("2A91A519-FD85-4edd-A802-3A4CD4E5DE20")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INumRange
    {
        /// <summary>
        /// DispId 0 is the COM default member (DISPID_VALUE), so a late-bound caller that uses the
        /// object itself as a value receives ID.
        /// </summary>
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        string Code { get; set; }

        [DispId(2)]
        string Name { get; set; }

        [DispId(3)]
        int FiscalYearFID { get; set; }

        [DispId(4)]
        int StartNum { get; set; }

        [DispId(5)]
        int CurrNum { get; set; }

        /// <summary>
        /// IsDefault has no setter, so a COM caller can read it but cannot put it; whatever it
        /// reports comes from the implementing class.
        /// </summary>
        [DispId(6)]
        bool IsDefault { get; }

        /// <summary>
        /// Reset is pinned to DispId 100, the same number it carries on every interface in this
        /// file that declares it, well above the property numbers that start at 0.
        /// </summary>
        [DispId(100)]
        void Reset();
    }

    /// <summary>
    /// Unlike INumRange, IPartner declares no Reset member.
    /// </summary>
    [Guid("9B4E4182-3AFA-4A7D-8317-F95261C22105")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPartner
    {
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        string Description { get; set; }

        /// <summary>
        /// Participation has no Currency marshaling attribute, so unlike the amounts further down
        /// it crosses as the default COM DECIMAL and is not held to four decimal places.
        /// </summary>
        [DispId(3)]
        decimal Participation { get; set; }
    }

    /// <summary>
    /// Besides its writable contact and address fields, IParty exposes read-only links to other
    /// interfaces and read-only codes.
    /// </summary>
    [Guid("4D57FF81-A8EB-4f84-8696-508D20FF3D06")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IParty
    {
        #region Properties
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        int CountryFID { get; set; }

        [DispId(2)]
        int LanguageFID { get; set; }

        [DispId(3)]
        string ShortName { get; set; }

        [DispId(4)]
        string Name { get; set; }

        [DispId(5)]
        string Line1 { get; set; }

        [DispId(6)]
        string Line2 { get; set; }

        [DispId(7)]
        string City { get; set; }

        [DispId(8)]
        string Address1 { get; set; }

        [DispId(9)]
        string Address2 { get; set; }

        [DispId(10)]
        string AddressBlock { get; set; }

        [DispId(11)]
        string Email { get; set; }
        
        [DispId(12)]
        string Remarks { get; set; }

        [DispId(13)]
        string Telefax { get; set; }

        [DispId(14)]
        string Telephone { get; set; }
        
        [DispId(15)]
        string Web { get; set; }

        [DispId(16)]
        bool IsPrivate { get; set; }

        [DispId(17)]
        int PartyNum { get; set; }

        [DispId(18)]
        string FreePartyNum { get; set; }

        /// <summary>
        /// IsHaveDebtor and IsHaveCreditor are read-only; a COM caller cannot put them.
        /// </summary>
        [DispId(19)]
        bool IsHaveDebtor { get; }

        [DispId(20)]
        bool IsHaveCreditor { get; }

        /// <summary>
        /// Person, Debtor and Creditor return other dispatch interfaces, so a script can chain
        /// calls such as Person.LastName. None has a setter, so a caller cannot swap the linked
        /// object.
        /// </summary>
        [DispId(21)]
        IPerson Person { get; }
    
        [DispId(22)]
        IDebtor Debtor { get; }
 
        [DispId(23)]
        ICreditor Creditor { get; }

        /// <summary>
        /// CountryCode and LanguageCode are read-only strings, while CountryFID and LanguageFID at
        /// DispIds 1 and 2 are writable ints. A caller changes the int values, not these codes.
        /// </summary>
        [DispId(24)]
        string CountryCode { get; }

        [DispId(25)]
        string LanguageCode { get; }

        [DispId(26)]
        string Zip { get; set; }
        
        [DispId(27)]
        string UID { get; set; }
        #endregion

        [DispId(100)]
        void Reset();
    }

    /// <summary>
    /// IPayMethod holds only writable scalar fields plus Reset; it returns no other interface.
    /// </summary>
    [Guid("548C704A-6A7A-4ec5-8DF1-AC76A6354C0A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayMethod
    {
        #region Properties
        [DispId(0)]
        int ID 
        { 
            get; 
            set; 
        }

        [DispId(1)]
        int PartyFID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        int AccountFID 
        { 
            get; 
            set; 
        }

        [DispId(3)]
        int BankAccountFID 
        { 
            get; 
            set; 
        }

        [DispId(4)]
        int BankFID 
        { 
            get; 
            set; 
        }

        [DispId(5)]
        int PayTypeFID 
        { 
            get; 
            set; 
        }

        [DispId(6)]
        string AccountNum 
        { 
            get; 
            set; 
        }

        [DispId(7)]
        string Name 
        { 
            get; 
            set; 
        }

        [DispId(8)]
        string PayslipCode 
        { 
            get; 
            set; 
        }

        [DispId(9)]
        int PersonRoleFID 
        { 
            get; 
            set; 
        }

        [DispId(10)]
        string MandanteID 
        { 
            get; 
            set; 
        }

        [DispId(11)]
        DateTime DateOfSigning 
        { 
            get; 
            set; 
        }

        #endregion

        [DispId(100)]
        void 
        Reset();
    }

    /// <summary>
    /// In IPayTerm, Details at DispId 4 is the only member that returns another interface.
    /// </summary>
    [Guid("9AFC88A9-B617-4e8e-834B-89AF46D0FCC0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayTerm
    {
        #region Properties
        [DispId(0)]
        int 
        ID 
        { 
            get; 
            set; 
        }

        [DispId(1)]
        string 
        Code 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        string 
        Description 
        { 
            get; 
            set; 
        }

        [DispId(3)]
        int 
        DueDays 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Details is read-only: a caller works with the returned IData object but has no put to
        /// replace it.
        /// </summary>
        [DispId(4)]
        IData 
        Details { 
            get; 
        }
        #endregion

        [DispId(100)]
        void 
        Reset();
    }

    /// <summary>
    /// Interface of the PayTermDetail class
    /// </summary>
    [Guid("38266276-3218-45f3-AFF1-B586CEF19C24")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayTermDetail
    {
        #region Properties
        [DispId(0)]
        int 
        ID 
        { 
            get; 
            set; 
        }
        
        [DispId(1)]
        int 
        PayTermFID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        int 
        WithinDays 
        {
            get;
            set;
        }

        [DispId(3)]
        decimal 
        Discount 
        { 
            // CURRENCY is a 64-bit integer scaled by 10,000, so it carries exactly four decimal
            // places. For example, a discount of 2.5 crosses as 25000. Magnitudes are limited to
            // about 922 trillion. A value needing a fifth decimal place cannot cross unchanged.
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            // The setter needs its own param attribute because the return attribute above covers
            // only the getter; without it a put would use default DECIMAL marshaling.
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }
        #endregion

        [DispId(100)]
        void                        
        Reset();
    }

    /// <summary>
    /// Interface of the PayType class
    /// </summary>
    [Guid("DD81C63A-3EB1-43a2-BA57-6A7D9472A094")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayType
    {
        #region Properties
        /// <summary>
        /// IPayType carries PersonRoleFID, a field name also used on IPayMethod, IPayment and
        /// IPerson.
        /// </summary>
        [DispId(0)]
        int 
        ID 
        { 
            get; 
            set; 
        }

        [DispId(1)]
        int 
        PersonRoleFID 
        { 
            get; 
            set; 
        }
        
        [DispId(2)]
        string 
        Name 
        { 
            get; 
            set; 
        }
        
        /// <summary>
        /// IsManual is writable; a COM bool crosses as VARIANT_BOOL, where true is -1 and false is
        /// 0.
        /// </summary>
        [DispId(3)]
        bool 
        IsManual 
        { 
            get; 
            set; 
        }
        #endregion

        [DispId(100)]
        void 
        Reset();
    }

    /// <summary>
    /// Interface of the Payment class
    /// </summary>
    [Guid("695F635B-BEB0-4f87-AD39-692C8333AAA0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayment
    {
        #region Properties
        /// <summary>
        /// IPayment is keyed by a Guid, as are IPaymentDetail, IPosting, ITransaction and IReport,
        /// while the party, pay method, term and type interfaces use int IDs.
        /// </summary>
        [DispId(0)]
        Guid 
        ID 
        { 
            get; 
            set; 
        }
        
        [DispId(1)]
        int 
        AccountFID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        int 
        PartyFID 
        { 
            get; 
            set; 
        }
        
        [DispId(3)]
        int 
        PersonRoleFID 
        { 
             get; 
            set; 
        }

        [DispId(4)]
        string 
        Text 
        { 
            get; 
            set; 
        }

        [DispId(5)]
        int 
        PaymentTransactionTypeFID 
        { 
            get; 
            set; 
        }

        [DispId(6)]
        decimal 
        Amount 
        { 
            // Amount, AmountFC and PaymentRate have getters only, so a COM caller can read these
            // values on a payment but never put them.
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
        }

        [DispId(7)]
        decimal 
        AmountFC 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
        }

        [DispId(8)]
        decimal 
        PaymentRate 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
        }

        /// <summary>
        /// PaymentNum through InvoiceCount are read-only. PartyFID at DispId 2 is the writable
        /// party field; PartyNum, PartyName, PartyShortName and FreePartyNum can only be read.
        /// </summary>
        [DispId(9)]
        int 
        PaymentNum 
        { 
            get; 
        }

        [DispId(10)]
        string 
        AccountCode 
        { 
            get; 
        }

        [DispId(11)]
        string 
        AccountName 
        { 
            get; 
        }

        [DispId(12)]
        string 
        CurrencyCode 
        { 
            get; 
        }

        [DispId(13)]
        int 
        CurrencyFID 
        { 
            get; 
        }

        [DispId(14)]
        int    
        PartyNum 
        { 
            get; 
        }

        [DispId(15)]
        string 
        PartyName 
        {
            get; 
        }

        [DispId(16)]
        string 
        PartyShortName 
        { 
            get; 
        }

        [DispId(17)]
        string 
        FreePartyNum 
        { 
            get; 
        }

        [DispId(18)]
        int    
        InvoiceCount 
        { 
            get; 
        }

        /// <summary>
        /// Transaction returns the ITransaction interface declared below and has no setter.
        /// </summary>
        [DispId(19)]
        ITransaction 
        Transaction { 
            get; 
        }
        
        /// <summary>
        /// PaymentDetails returns an IData object; with no setter, a caller cannot replace it.
        /// </summary>
        [DispId(20)]
        IData 
        PaymentDetails { 
            get; 
        }
        #endregion

        /// <summary>
        /// PayInvoice takes the invoice as an [In] interface pointer, which is passed into the
        /// callee only. The int result is whatever the implementing class returns. Unlike
        /// PayInvoiceCustom, it takes no amounts.
        /// </summary>
        [DispId(21)]
        int 
        PayInvoice
        (
            [In]		
            IInvoice Invoice
        );
        
        /// <summary>
        /// Each of the four amounts is marked Currency, so every one is limited to four decimal
        /// places on the way in. The parameter names match PayAmount, PayAmountFC, Discount and
        /// WriteOff on IPaymentDetail. DispIds 21 and 22 continue after the properties, so Reset
        /// keeps 100.
        /// </summary>
        [DispId(22)]
        int 
        PayInvoiceCustom
        (
            [In]    
            IInvoice invoice, 
            [In,MarshalAs(UnmanagedType.Currency)]        
            decimal payAmount, 
            [In,MarshalAs(UnmanagedType.Currency)]        
            decimal payAmountFC, 
            [In,MarshalAs(UnmanagedType.Currency)]        
            decimal discountAmount, 
            [In,MarshalAs(UnmanagedType.Currency)]        
            decimal writeOffAmount
        );

        [DispId(100)]
        void 
        Reset();
    }

    /// <summary>
    /// Interface of the PaymentDetail class
    /// </summary>
    [Guid("F26DE712-651A-45c1-8D05-AC3693AF8EE2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPaymentDetail
    {
        #region Properties
        /// <summary>
        /// IPaymentDetail uses Guid keys; PaymentFID is a Guid, the same type as IPayment.ID.
        /// </summary>
        [DispId(0)]
        Guid ID 
        { 
            get; 
            set; 
        }

        [DispId(1)]
        Guid PaymentFID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Invoice is settable as an interface, and InvoiceFID below is separately settable as a
        /// Guid.
        /// </summary>
        [DispId(2)]
        IInvoice Invoice 
        { 
            get;
            set;
        }

        [DispId(3)]
        Guid InvoiceFID 
        { 
            get; 
            set; 
        }

        [DispId(4)]
        string Text 
        { 
            get; 
            set; 
        }

        [DispId(5)]
        decimal 
        PayAmount 
        { 
            // PayAmount, PayAmountFC, Discount, WriteOff and PaymentRate are all readable and
            // writable here, and all marshal as Currency in both directions.
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(6)]
        decimal 
        PayAmountFC 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(7)]
        decimal 
        Discount 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(8)]
        decimal 
        WriteOff 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }
        
        /// <summary>
        /// Because PaymentRate also travels as Currency, a rate such as 1.0825 fits exactly, but
        /// any rate with five or more decimal places cannot cross unchanged.
        /// </summary>
        [DispId(9)]
        decimal 
        PaymentRate 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }
        #endregion

        [DispId(100)]
        void 
        Reset();
    }

   /// <summary>
    /// Interface of the Person class
    /// </summary>
    [Guid("D28CACD3-0702-4227-8E4A-56A504DEED90")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPerson
    {
        #region Properties
        /// <summary>
        /// IPerson is the type IParty.Person returns; all of its members here are writable strings,
        /// ints or a bool, plus Reset.
        /// </summary>
        [DispId(0)]
        int 
        ID 
        { 
            get; 
            set; 
        }

        [DispId(1)]
        int 
        PartyFID 
        { 
            get; 
            set; 
        }
        
        /// <summary>
        /// PersonRoleFID is an int here, as it is on IPayMethod, IPayType and IPayment.
        /// </summary>
        [DispId(2)]
        int 
        PersonRoleFID 
        { 
             get; 
            set; 
        }

        [DispId(3)]
        string 
        FirstName 
        { 
            get; 
            set; 
        }

        [DispId(4)]
        string 
        MiddleName 
        { 
            get; 
            set; 
        }

        [DispId(5)]
        string 
        LastName 
        { 
            get; 
            set; 
        }

        [DispId(6)]
        string 
        Email 
        { 
            get; 
            set; 
        }
        
        [DispId(7)]
        string 
        JobTitle 
        { 
            get; 
            set; 
        }

        [DispId(8)]
        string        
        Mobile 
        { 
            get; 
            set; 
        }

        [DispId(9)]
        string        
        Salutation 
        { 
            get; 
            set; 
        }

        [DispId(10)]
        string        
        Telephone 
        { 
            get; 
            set; 
        }

        [DispId(11)]
        string        
        Title 
        { 
            get; 
            set; 
        }

        [DispId(12)]
        string 
        TitleSuffix 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// ObsoleteAttribute only warns .NET code compiled against this interface; COM callers
        /// still reach IsMale at DispId 13 with no warning.
        /// </summary>
        [DispId(13)]
        [Obsolete]
        bool 
        IsMale 
        { 
            get; 
            set; 
        }
        #endregion

        [DispId(100)]
        void 
        Reset();
    }

    /// <summary>
    /// Interface of the Posting class
    /// </summary>
    [Guid("AF2C93BD-6795-4493-A4B6-DFEFDB24DF0F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPosting
    {
        #region Properties
        /// <summary>
        /// IPosting's ID, TransactionFID and InvoiceFID are Guids. TransactionFID has the same type
        /// as ITransaction.ID.
        /// </summary>
        [DispId(0)]
        Guid ID 
        { 
            get; 
            set; 
        }

        [DispId(1)]
        Guid TransactionFID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        Guid InvoiceFID 
        {
            get;
            set;
        }

        /// <summary>
        /// The account, VAT, cost center and posting type fields are plain writable ints.
        /// </summary>
        [DispId(3)]
        int AccountFID 
        { 
            get;
            set; 
        }

        [DispId(4)]
        int ContraAccountFID 
        { 
            get;
            set; 
        }

        [DispId(5)]
        int VatFID 
        { 
            get;
            set; 
        }

        [DispId(6)]
        int VatAccountFID 
        {
            get;
            set;
        }

        [DispId(7)]
        int CostCenterFID 
        {
            get; 
            set;
        }

        [DispId(8)]
        int PostingTypeFID 
        { 
            get;
            set; 
        }

        [DispId(9)]
        decimal 
        Amount 
        { 
            // Amount through VatQuote are readable and writable and each marshals as four-decimal
            // CURRENCY in both directions. This includes ExchangeRate, VatPercent and VatQuote, so
            // those ratios are cut to the same precision as money.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(10)]
        decimal 
        FcAmount 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(11)]
        decimal 
        ExchangeRate 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(12)]
        decimal 
        VatAmount 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(13)]
        decimal 
        VatFcAmount 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(14)]
        decimal 
        VatPercent 
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        [DispId(15)]
        decimal 
        VatQuote 
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        [DispId(16)]
        string 
        Text 
        { 
            get;
            set; 
        }

        [DispId(17)]
        string 
        FreeCode 
        { 
            get;
            set; 
        }

        /// <summary>
        /// IsDebit, IsInclusive and IsInvisible are writable flags that cross as VARIANT_BOOL.
        /// </summary>
        [DispId(18)]
        bool 
        IsDebit 
        { 
            get;
            set; 
        }

        [DispId(19)]
        bool 
        IsInclusive 
        { 
            get;
            set; 
        }

        [DispId(20)]
        bool 
        IsInvisible 
        { 
            get;
            set; 
        }

        /// <summary>
        /// PostingIndex is the last writable member; everything from PartyNum to InvoiceDate is
        /// read-only.
        /// </summary>
        [DispId(21)]
        int 
        PostingIndex 
        { 
            get;
            set; 
        }

        /// <summary>
        /// PartyNum, FreePartyNum and PartyName are read-only here, matching the read-only party
        /// fields on IPayment.
        /// </summary>
        [DispId(22)]
        int 
        PartyNum 
        { 
            get;
        }

        [DispId(23)]
        string 
        FreePartyNum 
        { 
            get; 
        }

        [DispId(24)]
        string 
        PartyName 
        { 
            get; 
        }

        [DispId(25)]
        int 
        InvoiceNum 
        { 
            get; 
        }

        [DispId(26)]
        string 
        FreeInvoiceNum 
        { 
            get;
        }

        /// <summary>
        /// InvoiceDate is read-only and, like every DateTime here, crosses as an automation DATE
        /// without a DateTimeKind.
        /// </summary>
        [DispId(27)]
        DateTime 
        InvoiceDate 
        { 
            get; 
        }
        #endregion

        [DispId(100)]
        void 
        Reset();

        /// <summary>
        /// CalcAmounts sits at DispId 101, just after Reset. Its amount is marshaled as Currency on
        /// the way in, so only four decimal places reach the implementation, and isRounding crosses
        /// as VARIANT_BOOL.
        /// </summary>
        [DispId(101)]
        void 
        CalcAmounts
        (
            [In,MarshalAs(UnmanagedType.Currency)]	
            decimal amount,			
            [In]				
            bool    isRounding
        );
    }

    /// <summary>
    /// IRepLanguage numbers its DispIds from 1, so it has no DispId 0 default member. All three
    /// members are read-only, and it declares no Reset.
    /// </summary>
    [Guid("617245E4-998C-40C6-89B8-2663A98CB37D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRepLanguage
    {
        #region Properties
        [DispId(1)]
        int 
        ID 
        { 
            get; 
        }
        
        [DispId(2)]
        string 
        Code 
        { 
            get; 
        }
        
        [DispId(3)]
        string 
        Name 
        { 
            get; 
        }
        #endregion
    }

    /// <summary>
    /// IReport also starts at DispId 1, so it has no default member. Its ID is a Guid, and Name and
    /// Type are writable.
    /// </summary>
    [Guid("82F26631-15FE-48D1-A8EB-81EDCE508183")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReport
    {
        #region Properties
        [DispId(1)]
        Guid 
        ID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        string 
        Name 
        { 
            get; 
            set; 
        }

        [DispId(3)]
        int 
        Type 
        { 
            get; 
            set; 
        }
        #endregion

        /// <summary>
        /// CreateReportFilter continues the property numbering at DispId 4 and returns an
        /// IReportFilter. The interface type does not show which concrete filter comes back.
        /// </summary>
        [DispId(4)]
        IReportFilter 
        CreateReportFilter();
    }

    /// <summary>
    /// IReportFilter holds two writable settings; ITransactionListReportFilter below extends it.
    /// </summary>
    [Guid("997A3233-4E86-43FE-8725-4625D61B78D2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReportFilter
    {
        #region Properties
        [DispId(1)]
        bool 
        PrintCurrentDate 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        string 
        AdditionalTitle 
        { 
            get; 
            set; 
        }
        #endregion
    }

    /// <summary>
    /// IReportJob has only a writable int ID and Name, with DispIds starting at 1.
    /// </summary>
    [Guid("04C04E65-C77D-487C-856F-1C89BF162FEF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReportJob
    {
        #region Properties
        [DispId(1)]
        int 
        ID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        string 
        Name 
        { 
            get; 
            set; 
        }
        #endregion
    }

    /// <summary>
    /// Interface of the Transaction class
    /// </summary>
    [Guid("6854EC4C-0B06-4559-84CD-DF1B9EE53C33")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITransaction
    {
        #region Properties
        /// <summary>
        /// ITransaction is the type IPayment.Transaction returns, and its Guid ID has the same type
        /// as IPosting.TransactionFID.
        /// </summary>
        [DispId(0)]
        Guid ID 
        { 
            get; 
            set; 
        }

        [DispId(1)]
        int FiscalYearFID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        int UserFID 
        {
            get; 
            set; 
        }
        
        [DispId(3)]
        int TransactionTypeFID 
        {
            get; 
            set; 
        }

        [DispId(4)]
        string DocType 
        {
            get; 
            set; 
        }

        [DispId(5)]
        int DocNum 
        {
            get; 
            set; 
        }
        
        [DispId(6)]
        DateTime DocDate 
        {
            get; 
            set; 
        }
        
        /// <summary>
        /// ModifyDate and IsConfirmed have getters only, so a COM caller cannot put them.
        /// </summary>
        [DispId(7)]
        DateTime ModifyDate
        {
            get; 
        }
        
        [DispId(8)]
        bool IsConfirmed
        {
            get; 
        }
        
        /// <summary>
        /// Postings returns an IData object and has no setter.
        /// </summary>
        [DispId(9)]
        IData 
        Postings { 
            get; 
        }
  
        /// <summary>
        /// NumRangeFID is writable and has the same int type as INumRange.ID.
        /// </summary>
        [DispId(10)]
        int NumRangeFID
        {
            get; 
            set; 
        }
        #endregion

        [DispId(100)]
        void 
        Reset();
    }

    /// <summary>
    /// ITransactionListReportFilter extends IReportFilter and adds a date range and a
    /// TransactionTypeFID, all writable.
    /// </summary>
    [Guid("B6302505-EAE7-48C8-8389-E5F2096E7900")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITransactionListReportFilter : IReportFilter
    {
        #region Properties
        /// <summary>
        /// DateFrom and DateUntil cross as automation DATE values, so any time-of-day part travels
        /// with them but DateTimeKind does not.
        /// </summary>
        [DispId(1)]
        DateTime DateFrom 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        DateTime 
        DateUntil 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// TransactionTypeFID has the same name and int type as the field on ITransaction.
        /// </summary>
        [DispId(3)]
        int 
        TransactionTypeFID 
        { 
            get; 
            set; 
        }
        #endregion
    }

    /// <summary>
    /// Interface of the UserAccount class
    /// </summary>
    [Guid("BB8DB614-C783-4FB1-B4D9-E45A215CFFB7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUserAccount
    {
        #region Properties
        /// <summary>
        /// IUserAccount starts its DispIds at 1, so it has no default member, and it declares no
        /// Reset.
        /// </summary>
        [DispId(1)]
        int 
        ID 
        { 
            get; 
            set; 
        }

        [DispId(3)]
        string 
        Name 
        { 
            get;
            set; 
        }

        [DispId(4)]
        string 
        Login 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// LoginTime has a getter only, so a COM caller can read it but not put it.
        /// </summary>
        [DispId(5)]
        DateTime 
        LoginTime 
        { 
            get; 
        }
        
        [DispId(6)]
        string 
        Street 
        { 
            get; 
            set; 
        }
        
        [DispId(7)]
        string 
        ZipCode 
        { 
            get; 
            set; 
        }
        
        [DispId(8)]
        string 
        City 
        { 
            get; 
            set; 
        }
        
        [DispId(9)]
        string 
        Country 
        { 
            get; 
            set; 
        }
        
        [DispId(10)]
        string 
        BusinessEMail 
        { 
            get; 
            set; 
        }
        
        [DispId(11)]
        string 
        BusinessEMail2 
        { 
            get; 
            set; 
        }
        
        [DispId(12)]
        string 
        PrivateEMail 
        { 
            get; 
            set; 
        }
        
        [DispId(13)]
        string 
        BusinessPhone 
        { 
            get; 
            set; 
        }
        
        [DispId(14)]
        string 
        MobilePhone 
        { 
            get; 
            set; 
        }
        
        [DispId(15)]
        string 
        UserGroup 
        {
            get; 
            set; 
        }
        
        /// <summary>
        /// LocLanguageCode is a read-only int, not a string.
        /// </summary>
        [DispId(16)]
        int 
        LocLanguageCode 
        { 
            get; 
        }
        #endregion
    }

    /// <summary>
    /// IUserGroup has four writable members, including the IsSystem flag, with no Reset and no
    /// default member.
    /// </summary>
    [Guid("E6A64E01-AE90-4549-AF9E-15CEED3FED4E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUserGroup
    {
        #region Properties
        [DispId(1)]
        int 
        ID 
        { 
            get; 
            set; 
        }

        [DispId(2)]
        string 
        Name 
        { 
            get; 
            set; 
        }

        [DispId(3)]
        string 
        Description 
        { 
            get; 
            set; 
        }

        [DispId(4)]
        bool 
        IsSystem 
        { 
            get; 
            set; 
        }
        #endregion
    }

    /// <summary>
    /// Interface of the Vat class
    /// </summary>
    [Guid("5A0132DE-A8D0-44f9-955A-7041721B153F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVAT
    {
        #region Properties
        /// <summary>
        /// ID at DispId 0 is the default member of IVAT.
        /// </summary>
        [DispId(0)]
        int ID
        {
            get; 
            set; 
        }

        /// <summary>
        /// AccountFID and AccountCode are read-only, so a COM caller cannot change the VAT code's
        /// account through this interface.
        /// </summary>
        [DispId(1)]
        int AccountFID 
        { 
            get; 
        }

        [DispId(2)]
        string Code 
        {
            get; 
            set; 
        }

        [DispId(3)]
        string Description 
        { 
            get; 
            set; 
        }   
        
        [DispId(4)]
        bool IsInclusive 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// IsInputTax is read-only, while IsInclusive above is writable.
        /// </summary>
        [DispId(5)]
        bool IsInputTax 
        { 
            get; 
        }

        [DispId(6)]
        decimal 
        Quote 
        { 
            // Quote and Rate marshal as CURRENCY in both directions, so they are limited to four
            // decimal places like the VAT fields on IPosting.
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(7)]
        decimal 
        Rate 
        { 
            [return: MarshalAs(UnmanagedType.Currency)]
            get; 
            [param: MarshalAs(UnmanagedType.Currency)]
            set; 
        }

        [DispId(8)]
        int VatPeriodFID 
        { 
            get; 
            set; 
        }

        [DispId(9)]
        string AccountCode 
        { 
            get; 
        }
        #endregion

        /// <summary>
        /// Reset uses DispId 100, like the other interfaces that declare it.
        /// </summary>
        [DispId(100)]
        void 
        Reset();
    }
}
