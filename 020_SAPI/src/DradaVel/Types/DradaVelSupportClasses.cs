using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Timers;

namespace DradaVel
{
	#region interface "IClient",
	/// <summary>
	/// Interface ("IClient",) to the Client
	/// </summary>
	[Guid("FB79C3D0-11F8-4e84-83DD-5499995E02F4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)] 
	public interface IClient
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		/// <summary>
		/// Client Code
		/// </summary>
		[DispId(1)] string Code {get;set;}
		/// <summary>
		/// Client Name
		/// </summary>
		[DispId(2)] string Name {get;set;}
		/// <summary>
		/// contact person, if any
		/// </summary>
		[DispId(3)] string Person {get;set;}
		/// <summary>
		/// City
		/// </summary>
		[DispId(4)] string City {get;set;}
		/// <summary>
		/// Business address
		/// </summary>
		[DispId(5)] string Street {get;set;}
		/// <summary>
		/// Remarks
		/// </summary>
		[DispId(6)] string Remarks {get;set;}
		/// <summary>
		/// Telephone number
		/// </summary>
		[DispId(7)] string Telephone {get;set;}
		/// <summary>
		/// ZIP code
		/// </summary>
		[DispId(8)] string Zip {get;set;}
		/// <summary>
		/// VAT number
		/// </summary>
		[DispId(9)] string VatNumber {get;set;}
		/// <summary>
		/// Timestamp of last backup
		/// </summary>
		[DispId(10)] DateTime BackupTS {get;set;}
		/// <summary>
		/// Timestamp of last change
		/// </summary>
		[DispId(11)] DateTime LastTimestamp {get;set;}
		/// <summary>
		/// True if invoice discounts should be rounded to swiss rounding basis
		/// </summary>
		[DispId(12)] bool IsDiscountSwissRounded {get;set;}
		/// <summary>
		/// True if invoice cash discounts should be rounded to swiss rounding basis
		/// </summary>
		[DispId(13)] bool IsKCSwissRounded {get;set;}
		/// <summary>
		/// True if client is a template
		/// </summary>
		[DispId(14)] bool IsTemplate {get;set;}
		/// <summary>
		/// True if invoice VAT should be rounded to swiss rounding basis
		/// </summary>
		[DispId(15)] bool IsVATSwissRounded {get;set;}
		/// <summary>
		/// True if VAT has to be calculated agreed (accrual basis within VAT period)
		/// </summary>
		[DispId(16)] bool VatAgreed {get;set;}
		/// <summary>
		/// True if VAT has to be calculated payment based (cash basis)
		/// </summary>
		[DispId(17)] bool VatPaymentBased {get;set;}
		/// <summary>
		/// Set to true to require VAT calculation and records
		/// </summary>
		[DispId(18)] bool VatRequired {get;set;}
		/// <summary>
		/// True if VAT has to be calculated using flat-rate methods
		/// </summary>
		[DispId(19)] bool VatSimplefied {get;set;}
		/// <summary>
		/// Collection of FiscalYear objects
		/// </summary>
		[DispId(20)] IData FiscalYears {get;}
		/// <summary>
		/// Collection of VatPeriod objects
		/// </summary>
		[DispId(21)] IData VatPeriods {get;}
		/// <summary>
		/// FID of Language reference
		/// </summary>
		[DispId(22)] int LanguageFID {get;set;}
		/// <summary>
		/// FID of Country reference
		/// </summary>
		[DispId(23)] int CountryFID {get;set;}
		/// <summary>
		/// FID of Currency reference
		/// </summary>
		[DispId(24)] int CurrencyFID {get;set;}
		/// <summary>
		/// ISO code of Client's base currency
		/// </summary>
		[DispId(25)] string CurrencyCode {get;set;}
		/// <summary>
		/// Collection of consolidated clients
		/// </summary>
		[DispId(26)] IData ConsolidatedClients {get;}
		/// <summary>
		/// Returns the GUID of the client database
		/// </summary>
		[DispId(27)] Guid GUID {get;}
		/// <summary>
		/// Returns true if the database is password protected
		/// </summary>
		[DispId(28)] bool IsPasswordProtected {get;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "IClientQueryManager",
	/// <summary>
	/// Interface IClientQueryManager
	/// </summary>
	[ComVisible(false)]
    public interface IClientQueryManager : IxtaVik.IQueryManager
    {
		/// <summary>
		/// ID for the active client
		/// </summary>
		int ClientID {get;}

		/// <summary>
		/// GUID for the active client
		/// </summary>
		Guid ClientGUID {get;}

		/// <summary>
		/// Name of the active client
		/// </summary>
		string ClientName {get;}

		/// <summary>
		/// Returns the active client object
		/// </summary>
		Client Client {get;}

		/// <summary>
		/// Returns the active fiscal year object
		/// </summary>
		FiscalYear FiscalYear {get;}

		/// <summary>
		/// Chart of accounts
		/// </summary>
		DataRowList<COA> COAs {get;}

		/// <summary>
		/// Collection of invoices
		/// </summary>
		DataRowList<Invoice> Invoices {get;}

		/// <summary>
		/// Provides an ISynchronizeInvoke interface for marshalling calls.
		/// </summary>
		System.ComponentModel.ISynchronizeInvoke SyncInvoke {get;}

		/// <summary>
		/// Loads the chart of accounts
		/// </summary>
		/// <returns>TzCommandError enumeration</returns>
		IxtaVik.TzCommandError LoadCOATree();

		/// <summary>
		/// Loads invoice records
		/// </summary>
		/// <returns>TzCommandError enumeration</returns>
		IxtaVik.TzCommandError LoadInvoices();

		/// <summary>
		/// Loads client records
		/// </summary>
		/// <returns>TzCommandError enumeration</returns>
		IxtaVik.TzCommandError LoadClients();

		/// <summary>
		/// Sets the active client object
		/// </summary>
		/// <param name="client">new client object</param>
		IxtaVik.TzCommandError SetGlobalClient(Client client);

		/// <summary>
		/// Sets the active fiscal year object
		/// </summary>
		/// <param name="fiscalYear">new fiscal year object</param>
		IxtaVik.TzCommandError SetGlobalFiscalYear(FiscalYear fiscalYear);
	}
	#endregion
	#region interface "ICostCenter",
	[Guid("A1648E4C-01B1-4bc4-9861-59A42361A217"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICostCenter
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		/// <summary>
		/// The cost center code
		/// </summary>
		[DispId(1)] string Code {get;set;}
		[DispId(2)] string Name {get;set;}
		[DispId(3)] string Comment {get;set;}
		[DispId(4)] IData Methods {get;}
		[DispId(5)] bool IsProject {get;set;}
		[DispId(6)] DateTime StartDate {get;set;}
		[DispId(7)] DateTime EndDate {get;set;}
		[DispId(8)] bool IsInactive {get;set;}
		[DispId(9)] bool IsGroup {get;set;}
		[DispId(10)] ICostCenter Group {get;set;}
		[DispId(11)] ICostCenter Parent {get;set;}
		[DispId(12)] IData Items {get;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "ICostCenterMethod",
	[Guid("3FCB1B8C-D3DC-483d-97AD-564F794C50C0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICostCenterMethod
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] int MasterFID {get;set;}
		[DispId(2)] int ChildFID {get;set;}
		[DispId(3)] decimal Percentage {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(4)] string ChildCode {get;}
		[DispId(5)] string ChildName {get;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "ICounterDetail",
	[Guid("96646A01-AFC3-48AB-9819-FB9891971DB7"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICounterDetail
	{
		[DispId(1)] bool State {get;set;}
		[DispId(2)] ICOATreeView COAItem {get;set;}
	}
	#endregion
	#region interface "ICountry",
	[Guid("1B88AAFD-F250-46fe-825E-B7A7BF7786F3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICountry
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] string Code {get;set;}
		[DispId(2)] string Name {get;set;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "ICreditor",
	/// <summary>
	/// Creditor record interface
	/// </summary>
	[Guid("F43319A2-95FD-4764-8F5E-12B31EC9885F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICreditor
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] int PartyFID {get;set;}
		[DispId(2)] int AccountFID {get;set;}
		[DispId(3)] int PayMethodFID {get;set;}
		[DispId(4)] int PayTermFID {get;set;}
		[DispId(5)] string FreeCode {get;set;}
		[DispId(6)] string OurCustomerNum {get;set;}
		[DispId(7)] bool IsInactiv {get;set;}
		[DispId(8)] decimal CreditLine {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(9)] IPerson Person {get;}
		[DispId(10)] IData PayMethods {get;}
		[DispId(11)] string BillerID {get;set;}
		[DispId(12)] string VatNumber {get;set;}
		[DispId(13)] bool NoDefaultVAT {get;set;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "ICurrency",
	[Guid("F987A9C5-CDBC-4a5e-A068-BE8D75071CB3"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICurrency
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] int AccountFID {get;set;}
		[DispId(2)] string IsoCode {get;set;}
		[DispId(3)] string Name {get;set;}
		[DispId(4)] string Symbol {get;set;}
		[DispId(5)] decimal Rate {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(6)] decimal Unit {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(7)] string AccountCode {get;}
		[DispId(8)] int ProfitAccountFID {get;set;}
		[DispId(9)] int LossAccountFID {get;set;}
		[DispId(10)] string ProfitAccountCode {get;}
		[DispId(11)] string LossAccountCode {get;}
		[DispId(12)] IData DailyRates {get;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "ICurrencyRate",
	[Guid("11A07750-26B3-4945-8614-3A0F9183E9E2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ICurrencyRate
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] int CurrencyFID {get;set;}
		[DispId(2)] decimal Rate {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(3)] DateTime DateFrom {get;set;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "IData",
	/// <summary>
	/// Generic collection interface
	/// </summary>
	[Guid("08CD6A9A-9522-4b75-BF3F-8D7BA2DEC45C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IData : IList
	{
		/// <summary>
		/// Gets the number of objects in the collection
		/// </summary>
		[DispId(0)] new int Count {get;}

		/// <summary>
		/// Gets the item for the given index value
		/// </summary>
		[DispId(1)] [return:MarshalAs(UnmanagedType.IDispatch)] object GetItem([In] int index);

		/// <summary>
		/// Resets the object enumerator
		/// </summary>
		[DispId(2)] void Reset();

		/// <summary>
		/// Moves to next object
		/// </summary>
		[DispId(3)] bool MoveNext();

		/// <summary>
		/// gets the currently enumerated object
		/// </summary>
		[DispId(4)] object Current {[return: MarshalAs(UnmanagedType.IDispatch)] get;}

		/// <summary>
		/// Adds object to collection
		/// </summary>
		/// <returns>index of object</returns>
		[DispId(5)] new int Add([In, MarshalAs(UnmanagedType.IDispatch)] object record);

		/// <summary>
		/// Removes (delists) object from collection
		/// </summary>
		[DispId(6)] new void Remove([In, MarshalAs(UnmanagedType.IDispatch)] object record);

		/// <summary>
		/// Clears the collection
		/// </summary>
		[DispId(7)] new void Clear();
	}
	#endregion
	#region interface "IDebtor",
	[Guid("7A3052C4-590F-423d-B86B-720EAA8696DF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IDebtor
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] int PartyFID {get;set;}
		[DispId(2)] int AccountFID {get;set;}
		[DispId(3)] int PayMethodFID {get;set;}
		[DispId(4)] int PayTermFID {get;set;}
		[DispId(5)] string FreeCode {get;set;}
		[DispId(6)] bool IsInactiv {get;set;}
		[DispId(7)] bool NoReminders {get;set;}
		[DispId(8)] bool NoRemindersFee {get;set;}
		[DispId(9)] decimal CreditLine {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(10)] IPerson Person {get;}
		[DispId(11)] IData PayMethods {get;}
		[DispId(12)] int MaxReminderLevel {get;set;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "IDefaults",
	[Guid("896FD090-9305-4FAA-A238-FBF86DE92769"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IDefaults
	{
		[DispId(1)] int DefSimpleNumRangeFID {get;}
		[DispId(2)] int DefCompoundNumRangeFID {get;}
		[DispId(3)] int DefPurchaseInvoiceNumRangeFID {get;}
		[DispId(4)] int DefSalesInvoiceNumRangeFID {get;}
		[DispId(5)] int DefPurchaseManualNumRangeFID {get;}
		[DispId(6)] int DefSalesManualNumRangeFID {get;}
		[DispId(7)] int DefPurchasePaymentRunNumRangeFID {get;}
		[DispId(8)] int DefSalesPaymentRunNumRangeFID {get;}
		[DispId(9)] int DefESRPaymentNumRangeFID {get;}
		int DefSimpleCurrNum {get;}
		int DefCompoundCurrNum {get;}
		int DefPurchaseInvoiceCurrNum {get;}
		int DefSalesInvoiceCurrNum {get;}
		int DefPurchaseManualCurrNum {get;}
		int DefSalesManualCurrNum {get;}
		int DefPurchasePaymentRunCurrNum {get;}
		int DefSalesPaymentRunCurrNum {get;}
		int DefESRPaymentCurrNum {get;}
	}
	#endregion
	#region interface "IDepreciation",
	[Guid("58970F69-D86C-43FF-A17B-AF458F217122"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)] 
	public interface IDepreciation
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] string Name {get;set;}
		[DispId(2)] decimal Rate {get;set;}
	}
	#endregion
	#region interface "IDocument",
	[Guid("EA971DDC-06E6-422E-A515-E20A76900DD6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)] 
	public interface IDocument
	{
		[DispId(1)] string FileName {get;}
		[DispId(2)] DateTime ModifyDate {get;}
		[DispId(3)] string Id {get;}
	}
	#endregion
	#region interface "IFiscalYear",
	[Guid("896E961E-0077-4b08-8B13-69C38D895F9E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFiscalYear
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] string Name {get;set;}
		[DispId(2)] DateTime DateFrom {get;set;}
		[DispId(3)] DateTime DateUntil {get;set;}
		[DispId(4)] DateTime DocDateFrom {get;set;}
		[DispId(5)] DateTime DocDateUntil {get;set;}
		[DispId(6)] bool Closed {get;set;}
		[DispId(7)] int ResultAccountFID {get;set;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "IFrTree",
	[Guid("12DD6E54-0F83-4A9C-ABA2-0CD41F425915"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)] 
	public interface IFrTree
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;}
		[DispId(1)] string Name {get;}
		[DispId(2)] int TreeType {get;}
		[DispId(3)] IData Nodes {get;}
	}
	#endregion
	#region interface "IFrTreeView",
	[Guid("1B526687-6091-4966-9265-D7273F92DCB6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFrTreeView
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;}
		[DispId(1)] string Name {get;}
		[DispId(2)] string Description {get;}
		[DispId(3)] int ItemType {get;}
		[DispId(4)] string Formula {get;}
		[DispId(5)] int FormulaType {get;}
		[DispId(6)] IData Nodes {get;}
	}
	#endregion
	#region interface "IInterest",
	[Guid("971818C4-AAC4-47C7-BEF8-B10D9BA6C3E6"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)] 
	public interface IInterest
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] string Name {get;set;}
	}
	#endregion
	#region interface "IInvoice",
	[Guid("F62F9A89-8324-40dd-8417-8AA0B01AF4E0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IInvoice
	{
		/// <summary>
		/// contains the unique ID, which is a GUID
		/// </summary>
		[DispId(0)] Guid ID {get;set;}
		[DispId(1)] int AuthorizerFID {get;set;}
		[DispId(2)] int PartyFID {get;set;}
		[DispId(3)] int PayMethodFID {get;set;}
		[DispId(4)] int PayTermFID {get;set;}
		[DispId(5)] int VatFID {get;set;}
		[DispId(6)] int PersonRoleFID {get;set;}
		[DispId(7)] DateTime InvoiceDate {get;set;}
		[DispId(8)] DateTime DueDate {get;set;}
		[DispId(9)] DateTime ModifyDate {get;set;}
		[DispId(10)] int InvoiceNum {get;set;}
		[DispId(11)] int ReminderLevel {get;set;}
		[DispId(12)] string FreeInvoiceNum {get;set;}
		[DispId(13)] string Text {get;set;}
		[DispId(14)] string PayslipCode {get;set;}
		[DispId(15)] decimal TotalAmount {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(16)] decimal TotalAmountFC {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(17)] decimal ExchangeRate {[return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set;}
		[DispId(18)] bool IsAuthorized {get;set;}
		[DispId(19)] bool NoReminders {get;set;}
		[DispId(20)] ITransaction Transaction {get;}
		[DispId(21)] int PartyNum {get;}
		[DispId(22)] string PayTermCode {get;}
		[DispId(23)] string AccountCode {get;}
		[DispId(24)] string CurrencyCode {get;}
		[DispId(25)] decimal Balance {[return: MarshalAs(UnmanagedType.Currency)] get;}
		[DispId(26)] decimal BalanceFC {[return: MarshalAs(UnmanagedType.Currency)] get;}
		[DispId(27)] string BarCode {get;set;}
		[DispId(28)] int CurrentReminderLevel {get;}
		[DispId(29)] DateTime CurrentReminderDate {get;}
		[DispId(30)] string PartyName {get;}
		[DispId(31)] string PartyShortName {get;}
		[DispId(32)] IData PaymentPostings {get;}
		[DispId(33)] string Remarks {get;set;}
		[DispId(34)] bool HasDocument {get;set;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
	#region interface "ILanguage",
	[Guid("55A97432-D65C-425a-A6F2-30BCA6BD6F07"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ILanguage
	{
		/// <summary>
		/// contains the unique ID, which is a (signed) integer referring to the database primary key
		/// </summary>
		[DispId(0)] int ID {get;set;}
		[DispId(1)] string Code {get;set;}
		[DispId(2)] string Name {get;set;}
		/// <summary>
		/// Reset all properties to initial values
		/// </summary>
		[DispId(100)] new void Reset();
	}
	#endregion
}
