/*
 * Defines the JSON data shapes exchanged with a remote service, and one client,
 * UserTableServiceInf, that calls the service's user-table operations. The shapes are plain
 * classes of public fields with no logic. Many describe records, settings or requests, while each
 * ...ResultInternal class has exactly one field, whose name is the class name without Internal.
 * UserTableServiceInf inherits from ServiceBase, sets interfaceName to UserTable in every
 * constructor, and fills a MethodParameter with named arguments for each call. Calls that return a
 * value go through CallServiceWithAnswer typed to the return type; calls that return nothing go
 * through CallServiceRaw with an operation name and the JSON from GetJsonInput.
 */
namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// The Update...ResultInternal wrappers from here down differ only in their field's name and
	/// type. With no attribute renaming it, the field name is the JSON key that a name-based
	/// serializer matches, so the class name and field name change together.
	/// </summary>
	public class UpdateDocumentTypePurchaseOrderItemTypesResultInternal
	{
public RequestResultContract UpdateDocumentTypePurchaseOrderItemTypesResult;
}

	public class UpdateDocumentTypesResultInternal
	{
public RequestResultContract UpdateDocumentTypesResult;
}

	public class UpdateExchangeRatesResultInternal
	{
public RequestResultContract UpdateExchangeRatesResult;
}

	/// <summary>
	/// This wrapper carries a FolderContract rather than a RequestResultContract. The process,
	/// remote folder, search folder and watch list wrappers below likewise carry their own contract
	/// types.
	/// </summary>
	public class UpdateFolderResultInternal
	{
public FolderContract UpdateFolderResult;
}

	/// <summary>
	/// The nine wrappers numbered 1 through 9 share one shape; the digit appears in both the class
	/// name and the field name.
	/// </summary>
	public class UpdateFreeAccountAssignmentDimensions1ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions1Result;
}

	public class UpdateFreeAccountAssignmentDimensions2ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions2Result;
}

	public class UpdateFreeAccountAssignmentDimensions3ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions3Result;
}

	public class UpdateFreeAccountAssignmentDimensions4ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions4Result;
}

	public class UpdateFreeAccountAssignmentDimensions5ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions5Result;
}

	public class UpdateFreeAccountAssignmentDimensions6ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions6Result;
}

	public class UpdateFreeAccountAssignmentDimensions7ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions7Result;
}

	public class UpdateFreeAccountAssignmentDimensions8ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions8Result;
}

	public class UpdateFreeAccountAssignmentDimensions9ResultInternal
	{
public RequestResultContract UpdateFreeAccountAssignmentDimensions9Result;
}

	public class UpdateGlAccountsResultInternal
	{
public RequestResultContract UpdateGlAccountsResult;
}

	public class UpdateInvestmentsResultInternal
	{
public RequestResultContract UpdateInvestmentsResult;
}

	public class UpdateMasterDataCompaniesResultInternal
	{
public RequestResultContract UpdateMasterDataCompaniesResult;
}

	public class UpdateProcessResultInternal
	{
public ProcessContract UpdateProcessResult;
}

	public class UpdateProductsResultInternal
	{
public RequestResultContract UpdateProductsResult;
}

	public class UpdateProjectsResultInternal
	{
public RequestResultContract UpdateProjectsResult;
}

	public class UpdateRemoteFolderResultInternal
	{
public RemoteFolderContract UpdateRemoteFolderResult;
}

	public class UpdateSearchFolderResultInternal
	{
public SearchFolderContract UpdateSearchFolderResult;
}

	public class UpdateServiceTypesResultInternal
	{
public RequestResultContract UpdateServiceTypesResult;
}

	public class UpdateTaxCodesResultInternal
	{
public RequestResultContract UpdateTaxCodesResult;
}

	public class UpdateTermsOfPaymentsResultInternal
	{
public RequestResultContract UpdateTermsOfPaymentsResult;
}

	public class UpdateTranslatedContentsResultInternal
	{
public RequestResultContract UpdateTranslatedContentsResult;
}

	public class UpdateVehiclesResultInternal
	{
public RequestResultContract UpdateVehiclesResult;
}

	public class UpdateVendorBankDetailsResultInternal
	{
public RequestResultContract UpdateVendorBankDetailsResult;
}

	public class UpdateVendorsResultInternal
	{
public RequestResultContract UpdateVendorsResult;
}

	public class UpdateWatchListResultInternal
	{
public WatchListContract UpdateWatchListResult;
}

	/// <summary>
	/// The three upload wrappers hold a plain string, so no structure is imposed on the returned
	/// text.
	/// </summary>
	public class UploadFileBase64ResultInternal
	{
public string UploadFileBase64Result;
}

	public class UploadFileBytesLargeResultInternal
	{
public string UploadFileBytesLargeResult;
}

	public class UploadFileBytesResultInternal
	{
public string UploadFileBytesResult;
}

	/// <summary>
	/// Access rights are held as strings, not enum values, so any value the JSON carries passes
	/// through unchanged.
	/// </summary>
	public class UserAccessRightsContract
	{
public string ProtectionDomainId;
public string[] AccessRights;
}

	/// <summary>
	/// All flags here are bool, so a flag absent from the JSON keeps the default false rather than
	/// becoming null.
	/// </summary>
	public class UserContract
	{
public string Id;
public string LoginName;
public string DisplayName;
public string Email;
public bool HasEmailNotification;
public string Domain;
public string PhoneNumber;
public string Language;
public bool Obsolete;
public bool Active;
public bool NamedUser;
public bool ApplicationUser;
public bool LoginWithoutPassword;
public bool LoginWithInternalPassword;
public bool LoginWithWindowsUser;
public bool LoginWithCertificate;
public bool CanChangeLanguage;
public bool CanExecuteDefaultSearch;
public bool CanChangeOptions;
}

	/// <summary>
	/// SessionCount is a long here, as on UserStoreContract and WatchListsContract.
	/// </summary>
	public class UserInterfaceSettingsStoreContract
	{
public CustomButtonContract[] CustomButtons;
public long SessionCount;
}

	/// <summary>
	/// Date and LogEntryTypeEnum are strings; no date or enum parsing happens in these classes.
	/// </summary>
	public class UserLogEntryContract
	{
public string Id;
public string Date;
public string ClientComputerName;
public string ClientIP;
public string LogEntryTypeEnum;
}

	/// <summary>
	/// The three folder settings are FolderPathContract references and stay null when their keys
	/// are absent.
	/// </summary>
	public class UserSettingsContract
	{
public FolderPathContract LastSelectedFolderPath;
public bool ShowSearchOptionButton;
public FolderPathContract FolderForPublicSearches;
public FolderPathContract FolderForPrivateSearches;
public string PossibleTwoWayAuthenticationType;
public string LastUsedImportTemplateId;
}

	/// <summary>
	/// Users and Groups are separate arrays. OwnUserId is a plain string, and nothing here links it
	/// to an entry in Users.
	/// </summary>
	public class UserStoreContract
	{
public UserContract[] Users;
public GroupContract[] Groups;
public string OwnUserId;
public long SessionCount;
}

	public class UserTableColumnInfoContract
	{
}

	/// <summary>
	/// The UserTable...ResultInternal wrappers use the same types as the same-named methods on
	/// UserTableServiceInf return: int for delete and count, string[][] for export and records,
	/// string[] for table names, and UserTableInfoContract for table info.
	/// </summary>
	public class UserTableDeleteRecordsResultInternal
	{
public int UserTableDeleteRecordsResult;
}

	public class UserTableExportDataResultInternal
	{
/// <summary>
/// string[][] is a jagged array: each inner array can have its own length, so reading code cannot
/// assume a rectangular grid.
/// </summary>
public string[][] UserTableExportDataResult;
}

	public class UserTableGetAllTableNamesResultInternal
	{
public string[] UserTableGetAllTableNamesResult;
}

	public class UserTableGetRecordsCountResultInternal
	{
public int UserTableGetRecordsCountResult;
}

	public class UserTableGetRecordsResultInternal
	{
public string[][] UserTableGetRecordsResult;
}

	public class UserTableGetTableInfoResultInternal
	{
public UserTableInfoContract UserTableGetTableInfoResult;
}

	/// <summary>
	/// Only the access rights list is modelled, as strings. The same type is returned by
	/// UserTableGetTableInfo and taken by UserTableUpdateTable.
	/// </summary>
	public class UserTableInfoContract
	{
public string[] UserTableAccessRightsEnumList;
}

/// <summary>
/// Declares no fields of its own. interfaceName is inherited from ServiceBase, and every call goes
/// through the ServiceBase helpers CallServiceWithAnswer or CallServiceRaw.
/// </summary>
public class UserTableServiceInf : ServiceBase
{
	/// <summary>
	/// Each constructor forwards its arguments to the SetBaseURL overload with the same parameters,
	/// then sets interfaceName. All three use the same literal, so a change to that name must be
	/// made in each of them.
	/// </summary>
	public UserTableServiceInf(string baseURL)
	{
		SetBaseURL(baseURL);
		interfaceName = "UserTable";
	}
	/// <summary>
	/// windowsAuthentication goes only to SetBaseURL; this class does not read it again.
	/// </summary>
	public UserTableServiceInf(string baseURL, bool windowsAuthentication)
	{
		SetBaseURL(baseURL, windowsAuthentication);
		interfaceName = "UserTable";
	}
	/// <summary>
	/// useNtlm, like windowsAuthentication, is handed to SetBaseURL and not kept here.
	/// </summary>
	public UserTableServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
	{
		SetBaseURL(baseURL, windowsAuthentication, useNtlm);
		interfaceName = "UserTable";
	}

/// <summary>
/// Adds each argument under a string key that repeats the parameter's name, then returns what
/// CallServiceWithAnswer yields for string[][]. The keys are literals, so renaming a C# parameter
/// does not change the key that is sent.
/// </summary>
public string[][] UserTableExportData(string connectionId, string userTable, bool addColumnHeaders)
{
	// MethodBase.GetCurrentMethod returns this method's own metadata, so the MethodParameter
	// describes UserTableExportData without a name literal. Copying this block into another method
	// makes it describe that method instead.
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	methodParameter.AddParameter("addColumnHeaders", addColumnHeaders);
	return CallServiceWithAnswer<string[][]>(methodParameter);
}

/// <summary>
/// A raw whereClause string and a structured whereClauseElements array are both sent, and likewise
/// for ordering. This method passes both as given and does not check that only one is filled or
/// that they agree.
/// </summary>
public string[][] UserTableGetRecords(string connectionId, string userTable, string whereClause, string orderByClause, bool addColumnHeaders, WhereClauseElementContract[] whereClauseElements, OrderByClauseElementContract[] orderByClauseElements)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	methodParameter.AddParameter("whereClause", whereClause);
	methodParameter.AddParameter("orderByClause", orderByClause);
	methodParameter.AddParameter("addColumnHeaders", addColumnHeaders);
	methodParameter.AddParameter("whereClauseElements", whereClauseElements);
	methodParameter.AddParameter("orderByClauseElements", orderByClauseElements);
	return CallServiceWithAnswer<string[][]>(methodParameter);
}

/// <summary>
/// Count and delete take the same four arguments in the same order, and both return the int from
/// CallServiceWithAnswer&lt;int&gt;.
/// </summary>
public int UserTableGetRecordsCount(string connectionId, string userTable, string whereClause, WhereClauseElementContract[] whereClauseElements)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	methodParameter.AddParameter("whereClause", whereClause);
	methodParameter.AddParameter("whereClauseElements", whereClauseElements);
	return CallServiceWithAnswer<int>(methodParameter);
}

/// <summary>
/// The filter is passed exactly as given; a null or empty whereClause is sent unchanged, and which
/// rows are removed is decided outside this method.
/// </summary>
public int UserTableDeleteRecords(string connectionId, string userTable, string whereClause, WhereClauseElementContract[] whereClauseElements)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	methodParameter.AddParameter("whereClause", whereClause);
	methodParameter.AddParameter("whereClauseElements", whereClauseElements);
	return CallServiceWithAnswer<int>(methodParameter);
}

/// <summary>
/// Methods with no result call CallServiceRaw with the operation name as a literal. Renaming the C#
/// method does not change that literal, so the two must be kept matching by hand.
/// </summary>
public void UserTableInsertRecord(string connectionId, string userTable, string[] record)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	methodParameter.AddParameter("record", record);
	// Whatever CallServiceRaw returns is not used here.
	CallServiceRaw("UserTableInsertRecord", methodParameter.GetJsonInput());
}

/// <summary>
/// deleteAllValues and firstRowContainsColumnHeaders are passed through without being read; values
/// is sent as one argument in a single call.
/// </summary>
public void UserTableImportData(string connectionId, string userTable, string[][] values, bool deleteAllValues, bool firstRowContainsColumnHeaders)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	methodParameter.AddParameter("values", values);
	methodParameter.AddParameter("deleteAllValues", deleteAllValues);
	methodParameter.AddParameter("firstRowContainsColumnHeaders", firstRowContainsColumnHeaders);
	CallServiceRaw("UserTableImportData", methodParameter.GetJsonInput());
}

/// <summary>
/// Takes only the connection id and returns the array from CallServiceWithAnswer&lt;string[]&gt;.
/// </summary>
public string[] UserTableGetAllTableNames(string connectionId)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	return CallServiceWithAnswer<string[]>(methodParameter);
}

/// <summary>
/// Although its name lacks the UserTable prefix, this method follows the same calling pattern.
/// commandType is a string, so its allowed values are not checked here.
/// </summary>
public CustomStoredProcedureResultContract ExecuteCustomStoredProcedure(string connectionId, string storedProcedureName, DBParameterContract[] parameters, string commandType, bool addColumnNamesAsFirstRow)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("storedProcedureName", storedProcedureName);
	methodParameter.AddParameter("parameters", parameters);
	methodParameter.AddParameter("commandType", commandType);
	methodParameter.AddParameter("addColumnNamesAsFirstRow", addColumnNamesAsFirstRow);
	return CallServiceWithAnswer<CustomStoredProcedureResultContract>(methodParameter);
}

/// <summary>
/// The header array is sent as given, with no check for duplicate or empty names.
/// addAutoIncrementColumn and protectionDomainId go out alongside it.
/// </summary>
public void UserTableCreateTable(string connectionId, string userTable, string[] columnHeaders, bool addAutoIncrementColumn, string protectionDomainId)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	methodParameter.AddParameter("columnHeaders", columnHeaders);
	methodParameter.AddParameter("addAutoIncrementColumn", addAutoIncrementColumn);
	methodParameter.AddParameter("protectionDomainId", protectionDomainId);
	CallServiceRaw("UserTableCreateTable", methodParameter.GetJsonInput());
}

/// <summary>
/// Only the connection id and table name are sent, and this method has no confirmation step before
/// the call.
/// </summary>
public void UserTableDropTable(string connectionId, string userTable)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	CallServiceRaw("UserTableDropTable", methodParameter.GetJsonInput());
}

/// <summary>
/// The returned contract is the same type that UserTableUpdateTable takes, so a contract read here
/// can be changed and passed to it.
/// </summary>
public UserTableInfoContract UserTableGetTableInfo(string connectionId, string userTable)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTable", userTable);
	return CallServiceWithAnswer<UserTableInfoContract>(methodParameter);
}

/// <summary>
/// Unlike the other calls, this one sends no separate userTable argument, only the connection id
/// and the whole userTableInfo object.
/// </summary>
public void UserTableUpdateTable(string connectionId, UserTableInfoContract userTableInfo)
{
	MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
	methodParameter.AddParameter("connectionId", connectionId);
	methodParameter.AddParameter("userTableInfo", userTableInfo);
	CallServiceRaw("UserTableUpdateTable", methodParameter.GetJsonInput());
}

}

	/// <summary>
	/// The result is a bare bool, and false is also the value if the key is absent.
	/// </summary>
	public class ValidateDocumentSignatureResultInternal
	{
public bool ValidateDocumentSignatureResult;
}

	/// <summary>
	/// SequentialId and IsEdited appear on the record contracts but not on their Update contracts.
	/// IsActive is a string, not a bool.
	/// </summary>
	public class VehicleContract
	{
public int SequentialId;
public bool IsEdited;
public string CompanyNumber;
public string VehicleNumber;
public string Description;
public string ShortDescription;
public string PersonInCharge;
public string IsActive;
public string ExternalSystemId;
public string CreationPoint;
public string Field1;
public string Field2;
public string Field3;
public string Field4;
public string Field5;
public string Field6;
public string Field7;
public string Field8;
public string Field9;
}

	/// <summary>
	/// Bundles a RequestResultContract, a HasEditedEntries flag and the record array; the vendor
	/// bank details and vendor result contracts repeat this three-part shape.
	/// </summary>
	public class VehiclesResultContract
	{
public RequestResultContract RequestResult;
public bool HasEditedEntries;
public VehicleContract[] Vehicles;
}

	/// <summary>
	/// Mirrors VehicleContract's string fields minus SequentialId and IsEdited, and adds Update.
	/// Each string field is paired with a bool named after it plus Specified, except Update and
	/// CreationPoint, which have no flag.
	/// </summary>
	public class VehicleUpdateContract
	{
public string Update;
public string CompanyNumber;
public string VehicleNumber;
public string Description;
public string ShortDescription;
public string PersonInCharge;
public string IsActive;
public string ExternalSystemId;
public string CreationPoint;
public string Field1;
public string Field2;
public string Field3;
public string Field4;
public string Field5;
public string Field6;
public string Field7;
public string Field8;
public string Field9;
/// <summary>
/// The flags are separate from the values. A bool defaults to false, so a flag left unset stays
/// false whether or not its string field is filled.
/// </summary>
public bool CompanyNumberSpecified;
public bool VehicleNumberSpecified;
public bool DescriptionSpecified;
public bool ShortDescriptionSpecified;
public bool PersonInChargeSpecified;
public bool IsActiveSpecified;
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

	/// <summary>
	/// IsMainBankConnection is a string. The bank fields repeat the names used on VendorContract.
	/// </summary>
	public class VendorBankDetailsContract
	{
public int SequentialId;
public bool IsEdited;
public string CompanyNumber;
public string VendorNumber;
public string VendorBankDetailsNumber;
public string IsMainBankConnection;
public string BankName;
public string BankNumber;
public string BankAccountNumber;
public string Swift;
public string IBAN;
public string CreationPoint;
public string ExternalSystemId;
public string Field1;
public string Field2;
public string Field3;
public string Field4;
public string Field5;
public string Field6;
public string Field7;
public string Field8;
public string Field9;
}

	public class VendorBankDetailsResultContract
	{
public RequestResultContract RequestResult;
public bool HasEditedEntries;
public VendorBankDetailsContract[] VendorBankDetails;
}

	/// <summary>
	/// Same pattern as VehicleUpdateContract: every string field except Update and CreationPoint
	/// has a matching Specified flag.
	/// </summary>
	public class VendorBankDetailsUpdateContract
	{
public string Update;
public string CompanyNumber;
public string VendorNumber;
public string VendorBankDetailsNumber;
public string IsMainBankConnection;
public string BankName;
public string BankNumber;
public string BankAccountNumber;
public string Swift;
public string IBAN;
public string CreationPoint;
public string ExternalSystemId;
public string Field1;
public string Field2;
public string Field3;
public string Field4;
public string Field5;
public string Field6;
public string Field7;
public string Field8;
public string Field9;
public bool CompanyNumberSpecified;
public bool VendorNumberSpecified;
public bool VendorBankDetailsNumberSpecified;
public bool IsMainBankConnectionSpecified;
public bool BankNameSpecified;
public bool BankNumberSpecified;
public bool BankAccountNumberSpecified;
public bool SwiftSpecified;
public bool IBANSpecified;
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

	/// <summary>
	/// Discount percentages, periods and rounding settings are strings, so no number parsing or
	/// range check happens in this class.
	/// </summary>
	public class VendorContract
	{
public int SequentialId;
public bool IsEdited;
public string CompanyNumber;
public string VendorNumber;
public string Description;
public string DiscountPercent1;
public string DiscountPeriod1;
public string DiscountPercent2;
public string DiscountPeriod2;
public string NetPeriod;
public string Name1;
public string Name2;
public string Street1;
public string Street2;
public string CountryCode;
public string PostalCode;
public string City;
public string VATNumber;
public string CurrencyCode;
public string TelephoneNumber;
public string FaxNumber;
public string Email;
public string BankName;
public string BankNumber;
public string BankAccountNumber;
public string Swift;
public string IBAN;
public string IsCpd;
public string PaymentBlock;
public string HasDirectDebit;
public string IsActive;
public string CreationPoint;
public string TermsOfPaymentNumber;
public string TaxNumber;
public string VatAmountRounding;
public string QuantityDeviations;
public string ExternalReference;
public string ExternalSystemId;
public string GlAccountNumber;
public string Field1;
public string Field2;
public string Field3;
public string Field4;
public string Field5;
public string Field6;
public string Field7;
public string Field8;
public string Field9;
public string AccountTemplateNumber;
}

	public class VendorsResultContract
	{
public RequestResultContract RequestResult;
public bool HasEditedEntries;
public VendorContract[] Vendors;
}

	/// <summary>
	/// Same pattern again: each string field except Update and CreationPoint has a Specified flag,
	/// including AccountTemplateNumber at the end.
	/// </summary>
	public class VendorUpdateContract
	{
public string Update;
public string CompanyNumber;
public string VendorNumber;
public string Description;
public string DiscountPercent1;
public string DiscountPeriod1;
public string DiscountPercent2;
public string DiscountPeriod2;
public string NetPeriod;
public string Name1;
public string Name2;
public string Street1;
public string Street2;
public string CountryCode;
public string PostalCode;
public string City;
public string VATNumber;
public string CurrencyCode;
public string TelephoneNumber;
public string FaxNumber;
public string Email;
public string BankName;
public string BankNumber;
public string BankAccountNumber;
public string Swift;
public string IBAN;
public string IsCpd;
public string PaymentBlock;
public string HasDirectDebit;
public string IsActive;
public string CreationPoint;
public string TermsOfPaymentNumber;
public string TaxNumber;
public string VatAmountRounding;
public string QuantityDeviations;
public string ExternalReference;
public string ExternalSystemId;
public string GlAccountNumber;
public string Field1;
public string Field2;
public string Field3;
public string Field4;
public string Field5;
public string Field6;
public string Field7;
public string Field8;
public string Field9;
public string AccountTemplateNumber;
public bool CompanyNumberSpecified;
public bool VendorNumberSpecified;
public bool DescriptionSpecified;
public bool DiscountPercent1Specified;
public bool DiscountPeriod1Specified;
public bool DiscountPercent2Specified;
public bool DiscountPeriod2Specified;
public bool NetPeriodSpecified;
public bool Name1Specified;
public bool Name2Specified;
public bool Street1Specified;
public bool Street2Specified;
public bool CountryCodeSpecified;
public bool PostalCodeSpecified;
public bool CitySpecified;
public bool VATNumberSpecified;
public bool CurrencyCodeSpecified;
public bool TelephoneNumberSpecified;
public bool FaxNumberSpecified;
public bool EmailSpecified;
public bool BankNameSpecified;
public bool BankNumberSpecified;
public bool BankAccountNumberSpecified;
public bool SwiftSpecified;
public bool IBANSpecified;
public bool IsCpdSpecified;
public bool PaymentBlockSpecified;
public bool HasDirectDebitSpecified;
public bool IsActiveSpecified;
public bool TermsOfPaymentNumberSpecified;
public bool TaxNumberSpecified;
public bool VatAmountRoundingSpecified;
public bool QuantityDeviationsSpecified;
public bool ExternalReferenceSpecified;
public bool ExternalSystemIdSpecified;
public bool GlAccountNumberSpecified;
public bool Field1Specified;
public bool Field2Specified;
public bool Field3Specified;
public bool Field4Specified;
public bool Field5Specified;
public bool Field6Specified;
public bool Field7Specified;
public bool Field8Specified;
public bool Field9Specified;
public bool AccountTemplateNumberSpecified;
}

	/// <summary>
	/// FileLength is a long, so lengths beyond the int range fit. HashValue is plain text, and no
	/// algorithm is named here.
	/// </summary>
	public class VerifyOptionsContract
	{
public long FileLength;
public string HashValue;
}

	/// <summary>
	/// ModificationCount is an int while Version is a string, so versions are not compared
	/// numerically in this class.
	/// </summary>
	public class VersionItemContract
	{
public string Id;
public string Date;
public string User;
public int ModificationCount;
public string Version;
public string Comment;
public string VersionModificationTypeEnum;
public string InternalName;
}

	/// <summary>
	/// Items are held inline, and each points to an object by an ObjectTypeEnum string and an
	/// ObjectId. HasReadableObjects is a separate flag and is not derived from the items here.
	/// </summary>
	public class WatchListContract
	{
public string Id;
public string Name;
public string CreationDate;
public string ChangeDate;
public WatchListItemContract[] WatchListItems;
public bool HasReadableObjects;
}

	public class WatchListItemContract
	{
public string Id;
public string ObjectTypeEnum;
public string ObjectId;
}

	/// <summary>
	/// Pairs the lists with a SessionCount, as the user store and UI settings store do.
	/// </summary>
	public class WatchListsContract
	{
public WatchListContract[] WatchLists;
public long SessionCount;
}

	public class WCFEndpointContract
	{
public string URL;
public bool WindowsAuthentication;
public bool RestService;
}

	/// <summary>
	/// Both settings are ints; the unit in each name is not enforced by the type.
	/// </summary>
	public class WCFSettingsContract
	{
public int ConnectionTimeoutSeconds;
public int KeepUploadedFileMinutes;
}

	/// <summary>
	/// Across the WDP_ classes, boolean-like fields such as IsVisible or IsEnabled are strings, not
	/// bools. Here the file timestamps are strings too.
	/// </summary>
	public class WDP_AdditionalContract
	{
public string FileCreationDate;
public string FileChangeDate;
public string FilePath;
public string FileLastAccess;
public string WebServiceSessionID;
public string WebServiceURL;
public string BaseDocumentId;
public string ObjectId;
}

	public class WDP_BindingColumnContract
	{
public string ColumnId;
public string Text;
}

	public class WDP_CheckInSettingContract
	{
public string Id;
public string IsEnabled;
public string IsVisible;
public string Text;
}

	/// <summary>
	/// Wraps WDP_ValueContract entries, not WDP_CheckInSettingContract. WDP_ProcessDataInitContract
	/// holds a bare WDP_ValueContract array for CheckInSettings instead of using this wrapper.
	/// </summary>
	public class WDP_CheckInSettingsContract
	{
public WDP_ValueContract[] Values;
}

	public class WDP_ColumnContract
	{
public string Id;
public string Type;
public string Alignment;
public string IsVisible;
public string Format;
public string Text;
}

	/// <summary>
	/// File size and port are strings, so they arrive as text with no range check. AssignedGroups
	/// holds entries that each carry only Text.
	/// </summary>
	public class WDP_CommonContract
	{
public string FileName;
public string FileExtension;
public string FileSizeInBytes;
public string LoggedInUserId;
public string LoggedInUserName;
public string LoggedInUserDisplayName;
public string ServerName;
public string Port;
public string ClientIPAddress;
public string IsFirstDocument;
public string UsePreviousImportValues;
public WDP_GroupContract[] AssignedGroups;
public string Tenant;
}

	public class WDP_CurrentDocumentContract
	{
public WDP_ValueContract[] FilingValues;
public WDP_PropertyContract[] Properties;
public string CanChangeProperties;
}

	/// <summary>
	/// Row is an array despite its singular name, and each row's Value is an array too. Cells
	/// relate to columns only through their ColumnId string.
	/// </summary>
	public class WDP_DataContract
	{
public WDP_RowContract[] Row;
}

	public class WDP_DialogTitleContract
	{
public string Text;
}

	public class WDP_DocumentIdContract
	{
public string DocumentId;
}

	public class WDP_EnvironmentValuesContract
	{
public WDP_CommonContract Common;
public WDP_AdditionalContract Additional;
}

	public class WDP_ErrorContract
	{
public string Id;
public string Name;
public string Text;
}

	/// <summary>
	/// An external list bundles a dialog title, query inputs, column definitions, bindings and the
	/// data grid. WDP_BindingColumnContract and WDP_RowValueContract share the same ColumnId and
	/// Text shape.
	/// </summary>
	public class WDP_ExternalListContainerContract
	{
public WDP_DialogTitleContract DialogTitle;
public WDP_QueryPropertyContract[] QueryProperties;
public WDP_ColumnContract[] Columns;
public WDP_BindingColumnContract[] Bindings;
public WDP_DataContract Data;
}

	public class WDP_FilingInformationContract
	{
public WDP_DocumentIdContract DocumentId;
public WDP_StoreIdContract StoreId;
}

	public class WDP_GroupContract
	{
public string Text;
}

	public class WDP_ImportValuesContract
	{
public WDP_CurrentDocumentContract CurrentDocument;
}

	/// <summary>
	/// The four WDP_ProcessData classes share their first eight members in the same order and
	/// differ after ImportValues. Archived adds FilingInformation; external list adds
	/// PropertiesForAction, ExternalListContainer and Errors; init adds PropertiesForAction,
	/// CheckInSettings and Errors; validate adds PropertiesForAction and Errors.
	/// </summary>
	public class WDP_ProcessDataDocumentArchivedContract
	{
public string Action;
public string SourceApplication;
public string SourceDialog;
public string SourceAction;
public string CurrentCulture;
public string UICulture;
public WDP_EnvironmentValuesContract EnvironmentValues;
public WDP_ImportValuesContract ImportValues;
public WDP_FilingInformationContract FilingInformation;
}

	public class WDP_ProcessDataGetExternalListContract
	{
public string Action;
public string SourceApplication;
public string SourceDialog;
public string SourceAction;
public string CurrentCulture;
public string UICulture;
public WDP_EnvironmentValuesContract EnvironmentValues;
public WDP_ImportValuesContract ImportValues;
public WDP_PropertiesForActionContract PropertiesForAction;
public WDP_ExternalListContainerContract ExternalListContainer;
public WDP_ErrorContract[] Errors;
}

	public class WDP_ProcessDataInitContract
	{
public string Action;
public string SourceApplication;
public string SourceDialog;
public string SourceAction;
public string CurrentCulture;
public string UICulture;
public WDP_EnvironmentValuesContract EnvironmentValues;
public WDP_ImportValuesContract ImportValues;
public WDP_PropertiesForActionContract PropertiesForAction;
public WDP_ValueContract[] CheckInSettings;
public WDP_ErrorContract[] Errors;
}

	public class WDP_ProcessDataValidateContract
	{
public string Action;
public string SourceApplication;
public string SourceDialog;
public string SourceAction;
public string CurrentCulture;
public string UICulture;
public WDP_EnvironmentValuesContract EnvironmentValues;
public WDP_ImportValuesContract ImportValues;
public WDP_PropertiesForActionContract PropertiesForAction;
public WDP_ErrorContract[] Errors;
}

	/// <summary>
	/// Holds one WDP_PropertyContract, not an array, so each action carries a single property.
	/// </summary>
	public class WDP_PropertiesForActionContract
	{
public WDP_PropertyContract Property;
}

	/// <summary>
	/// Length and Decimals are strings like the flag fields, so any numeric use must parse them
	/// first.
	/// </summary>
	public class WDP_PropertyContract
	{
public string Id;
public string Name;
public string IsMultiKey;
public string Type;
public string Length;
public string Decimals;
public string AllowGetExternalList;
public string IsInputForExternalListRequired;
public string ExternalListName;
public string AllowMultiSelect;
public string IsRequired;
public string AllowAutoComplete;
public string IsVisible;
public string IsEnabled;
public string IsReadOnly;
public string Text;
}

	public class WDP_QueryPropertyContract
	{
public string Id;
public string DisplayName;
public string MaxInputLength;
public string ColumnId;
public string Text;
}

	/// <summary>
	/// Selected is a per-row string flag, and Value holds that row's cells.
	/// </summary>
	public class WDP_RowContract
	{
public string Selected;
public WDP_RowValueContract[] Value;
}

	public class WDP_RowValueContract
	{
public string ColumnId;
public string Text;
}

	public class WDP_StoreIdContract
	{
public string StoreId;
}

	public class WDP_ValueContract
	{
public string Id;
public string Name;
public string IsVisible;
public string IsEnabled;
public string Text;
}
}
