/*
 * Exposes a remote interface named "Invoice" as typed C# methods on top of ServiceBase, with one
 * method per remote operation. Each constructor sets up the base URL and authentication through an
 * inherited SetBaseURL overload, then sets the inherited interfaceName to "Invoice". Every
 * operation method follows the same path. It wraps its own reflection metadata from
 * MethodBase.GetCurrentMethod() in a MethodParameter, adds each argument under its source-code
 * name via nameof, and passes that object to the inherited CallServiceWithAnswer<T>, where T is
 * the method's return type. Most operations come in pairs: a Get method that takes
 * SelectionSettingsContract plus key strings, and an Update method that takes
 * RequestSettingsContract plus an array of update contracts and returns RequestResultContract.
 */
using System.Reflection;

namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// The class declares no fields of its own. The URL, the authentication flags and interfaceName
	/// are set only inside the constructors, through inherited members, and no method in this class
	/// changes them afterwards.
	/// </summary>
	public class InvoiceServiceInf : ServiceBase
	{
		/// <summary>
		/// This overload passes only the URL to SetBaseURL and no authentication flag, so the
		/// one-argument SetBaseURL overload decides those settings.
		/// </summary>
		public InvoiceServiceInf(string baseURL)
		{
			SetBaseURL(baseURL);
			// All three constructors assign the same literal after calling SetBaseURL, so renaming
			// the interface means editing all three.
			this.interfaceName = "Invoice";
		}

		/// <summary>
		/// Forwards the windowsAuthentication flag unchanged to the two-argument SetBaseURL
		/// overload and does not validate it here.
		/// </summary>
		public InvoiceServiceInf(string baseURL, bool windowsAuthentication)
		{
			SetBaseURL(baseURL, windowsAuthentication);
			this.interfaceName = "Invoice";
		}

		/// <summary>
		/// Both flags go unchanged to the three-argument SetBaseURL overload, with no check that
		/// they agree. For example, useNtlm true with windowsAuthentication false is passed through
		/// exactly as given.
		/// </summary>
		public InvoiceServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
		{
			SetBaseURL(baseURL, windowsAuthentication, useNtlm);
			this.interfaceName = "Invoice";
		}

		/// <summary>
		/// Unlike the Get/Update pairs, this operation takes no settings contract. The plugin is
		/// chosen by pluginName and the action by commandName, while processId and the options
		/// tables travel alongside. The result is typed as DataTableContract[], the same element
		/// type as options.
		/// </summary>
		public DataTableContract[] ExecuteInvoicePluginCommand(string connectionId, string pluginName, string processId, string commandName, DataTableContract[] options)
		{
			// GetCurrentMethod returns the metadata of this method itself, so MethodParameter
			// receives this method's name and signature. Renaming the method changes that
			// metadata, and renaming a parameter changes the string that nameof produces below.
			// Either change alters what is handed to MethodParameter.
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(pluginName), pluginName);
			mp.AddParameter(nameof(processId), processId);
			mp.AddParameter(nameof(commandName), commandName);
			// Null is not checked here, so a null or empty options array reaches AddParameter
			// exactly as given.
			mp.AddParameter(nameof(options), options);
			// The type argument must match the declared return type. If it differs and does not
			// convert, the return statement fails to compile.
			return CallServiceWithAnswer<DataTableContract[]>(mp);
		}

		/// <summary>
		/// Takes RequestSettingsContract rather than SelectionSettingsContract, with the same three
		/// arguments used by GetObjectSchema, AcceptChanges and CancelChanges. Among those four
		/// calls, the method metadata and the return type are the only differences that reach
		/// MethodParameter and CallServiceWithAnswer.
		/// </summary>
		public ObjectPermissionsContract GetObjectPermissions(string connectionId, RequestSettingsContract requestSettings, string name)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(name), name);
			// Example: GetObjectPermissions("c1", rs, "Orders") hands mp the pairs
			// connectionId="c1", requestSettings=rs and name="Orders", in the order of the
			// signature.
			return CallServiceWithAnswer<ObjectPermissionsContract>(mp);
		}

		/// <summary>
		/// The argument list is identical to GetObjectPermissions. Only the metadata from
		/// GetCurrentMethod and the ObjectSchemaContract type argument set this call apart.
		/// </summary>
		public ObjectSchemaContract GetObjectSchema(string connectionId, RequestSettingsContract requestSettings, string name)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(name), name);
			return CallServiceWithAnswer<ObjectSchemaContract>(mp);
		}

		/// <summary>
		/// Returns RequestResultContract, the same result type every Update method in this class
		/// uses. No Get method in this class returns it.
		/// </summary>
		public RequestResultContract AcceptChanges(string connectionId, RequestSettingsContract requestSettings, string name)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(name), name);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Built argument for argument like AcceptChanges. Copying one method to create the other
		/// works because GetCurrentMethod picks up the new method's own metadata rather than a
		/// hard-coded name.
		/// </summary>
		public RequestResultContract CancelChanges(string connectionId, RequestSettingsContract requestSettings, string name)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(name), name);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// This lookup takes the most string keys of any method here, six arguments in total. For
		/// example, GetTranslatedContents("c1", s, "T", "C", "7", "en") hands mp connectionId,
		/// selectionSettings, table, column, id and language in that order, each keyed by its
		/// parameter name.
		/// </summary>
		public TranslatedContentsResultContract GetTranslatedContents(string connectionId, SelectionSettingsContract selectionSettings, string table, string column, string id, string language)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(table), table);
			mp.AddParameter(nameof(column), column);
			mp.AddParameter(nameof(id), id);
			mp.AddParameter(nameof(language), language);
			return CallServiceWithAnswer<TranslatedContentsResultContract>(mp);
		}

		/// <summary>
		/// Identifies the target by a KeyValueContract array rather than an id string, and takes
		/// RequestSettingsContract. This makes it the write-side partner of GetTranslatedContents,
		/// along with UpdateTranslatedContents.
		/// </summary>
		public CreatedTranslationIdResultContract CreateTranslationId(string connectionId, RequestSettingsContract requestSettings, string table, string column, KeyValueContract[] keyValues)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(table), table);
			mp.AddParameter(nameof(column), column);
			// keyValues is not checked for null, emptiness or duplicate keys before it is added.
			mp.AddParameter(nameof(keyValues), keyValues);
			return CallServiceWithAnswer<CreatedTranslationIdResultContract>(mp);
		}

		/// <summary>
		/// Follows the general Update shape: a connection id, RequestSettingsContract and one array
		/// of update contracts, returning RequestResultContract.
		/// </summary>
		public RequestResultContract UpdateTranslatedContents(string connectionId, RequestSettingsContract requestSettings, TranslatedContentUpdateContract[] translatedContents)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(translatedContents), translatedContents);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// This Get method has three key strings after the selection settings, with fiscalYear
		/// before glAccountNumber. GetCostCenters puts its fiscalYear last, so callers must not
		/// assume one common key order.
		/// </summary>
		public GlAccountsResultContract GetGlAccounts(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string fiscalYear, string glAccountNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(fiscalYear), fiscalYear);
			mp.AddParameter(nameof(glAccountNumber), glAccountNumber);
			// CallServiceWithAnswer receives the filled MethodParameter and returns the
			// GlAccountsResultContract directly. Nothing in this method post-processes or checks
			// the result.
			return CallServiceWithAnswer<GlAccountsResultContract>(mp);
		}

		/// <summary>
		/// Each Update method below is built the same way, adding three entries (connectionId,
		/// requestSettings and the update array) before the call. Only the array's name and element
		/// type change.
		/// </summary>
		public RequestResultContract UpdateGlAccounts(string connectionId, RequestSettingsContract requestSettings, GlAccountUpdateContract[] glAccounts)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(glAccounts), glAccounts);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Takes only companyNumber as a key. For example, GetCompanies("c1", s, "100") hands mp
		/// connectionId="c1", selectionSettings=s and companyNumber="100".
		/// </summary>
		public CompaniesResultContract GetCompanies(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			return CallServiceWithAnswer<CompaniesResultContract>(mp);
		}

		/// <summary>
		/// The array parameter's name, companies, becomes its key through nameof, so renaming the
		/// parameter changes the key handed to MethodParameter.
		/// </summary>
		public RequestResultContract UpdateCompanies(string connectionId, RequestSettingsContract requestSettings, CompanyUpdateContract[] companies)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(companies), companies);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Adds an entity string after companyNumber, the only Get method here keyed that way.
		/// </summary>
		public MasterDataCompaniesResultContract GetMasterDataCompanies(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string entity)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(entity), entity);
			return CallServiceWithAnswer<MasterDataCompaniesResultContract>(mp);
		}

		/// <summary>
		/// Same Update shape, carrying MasterDataCompanyUpdateContract items under the key
		/// masterDataCompanies.
		/// </summary>
		public RequestResultContract UpdateMasterDataCompanies(string connectionId, RequestSettingsContract requestSettings, MasterDataCompanyUpdateContract[] masterDataCompanies)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(masterDataCompanies), masterDataCompanies);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Keyed by company and termsOfPaymentNumber, following the common Get shape of two key
		/// strings after the selection settings.
		/// </summary>
		public TermsOfPaymentsResultContract GetTermsOfPayments(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string termsOfPaymentNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(termsOfPaymentNumber), termsOfPaymentNumber);
			return CallServiceWithAnswer<TermsOfPaymentsResultContract>(mp);
		}

		/// <summary>
		/// Any null element inside termsOfPayments, like a null array itself, is passed to
		/// AddParameter unchanged.
		/// </summary>
		public RequestResultContract UpdateTermsOfPayments(string connectionId, RequestSettingsContract requestSettings, TermsOfPaymentUpdateContract[] termsOfPayments)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(termsOfPayments), termsOfPayments);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and projectNumber.
		/// </summary>
		public ProjectsResultContract GetProjects(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string projectNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(projectNumber), projectNumber);
			return CallServiceWithAnswer<ProjectsResultContract>(mp);
		}

		/// <summary>
		/// Carries ProjectUpdateContract items under the key projects.
		/// </summary>
		public RequestResultContract UpdateProjects(string connectionId, RequestSettingsContract requestSettings, ProjectUpdateContract[] projects)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(projects), projects);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and productNumber.
		/// </summary>
		public ProductsResultContract GetProducts(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string productNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(productNumber), productNumber);
			return CallServiceWithAnswer<ProductsResultContract>(mp);
		}

		/// <summary>
		/// Carries ProductUpdateContract items under the key products.
		/// </summary>
		public RequestResultContract UpdateProducts(string connectionId, RequestSettingsContract requestSettings, ProductUpdateContract[] products)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(products), products);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Keyed by companyNumber and documentTypeNumber. The same two keys open
		/// GetDocumentTypePurchaseOrderItemTypes, which adds a third.
		/// </summary>
		public DocumentTypesResultContract GetDocumentTypes(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string documentTypeNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(documentTypeNumber), documentTypeNumber);
			return CallServiceWithAnswer<DocumentTypesResultContract>(mp);
		}

		/// <summary>
		/// Carries DocumentTypeUpdateContract items under the key documentTypes.
		/// </summary>
		public RequestResultContract UpdateDocumentTypes(string connectionId, RequestSettingsContract requestSettings, DocumentTypeUpdateContract[] documentTypes)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(documentTypes), documentTypes);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Narrows the document-type lookup with a third key, documentTypePurchaseOrderItemType,
		/// added last.
		/// </summary>
		public DocumentTypePurchaseOrderItemTypesResultContract GetDocumentTypePurchaseOrderItemTypes(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string documentTypeNumber, string documentTypePurchaseOrderItemType)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(documentTypeNumber), documentTypeNumber);
			mp.AddParameter(nameof(documentTypePurchaseOrderItemType), documentTypePurchaseOrderItemType);
			return CallServiceWithAnswer<DocumentTypePurchaseOrderItemTypesResultContract>(mp);
		}

		/// <summary>
		/// The array key is the long parameter name documentTypePurchaseOrderItemTypes, produced by
		/// nameof just like the shorter ones.
		/// </summary>
		public RequestResultContract UpdateDocumentTypePurchaseOrderItemTypes(string connectionId, RequestSettingsContract requestSettings, DocumentTypePurchaseOrderItemTypeUpdateContract[] documentTypePurchaseOrderItemTypes)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(documentTypePurchaseOrderItemTypes), documentTypePurchaseOrderItemTypes);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and taxCodeNumber.
		/// </summary>
		public TaxCodesResultContract GetTaxCodes(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string taxCodeNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(taxCodeNumber), taxCodeNumber);
			return CallServiceWithAnswer<TaxCodesResultContract>(mp);
		}

		/// <summary>
		/// Carries TaxCodeUpdateContract items under the key taxCodes.
		/// </summary>
		public RequestResultContract UpdateTaxCodes(string connectionId, RequestSettingsContract requestSettings, TaxCodeUpdateContract[] taxCodes)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(taxCodes), taxCodes);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Like GetGlAccounts, this method takes a fiscalYear string, but here fiscalYear comes
		/// after costCenterNumber. The entries reach mp in the order connectionId,
		/// selectionSettings, companyNumber, costCenterNumber, fiscalYear.
		/// </summary>
		public CostCentersResultContract GetCostCenters(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string costCenterNumber, string fiscalYear)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(costCenterNumber), costCenterNumber);
			mp.AddParameter(nameof(fiscalYear), fiscalYear);
			return CallServiceWithAnswer<CostCentersResultContract>(mp);
		}

		/// <summary>
		/// Carries CostCenterUpdateContract items under the key costCenters.
		/// </summary>
		public RequestResultContract UpdateCostCenters(string connectionId, RequestSettingsContract requestSettings, CostCenterUpdateContract[] costCenters)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(costCenters), costCenters);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and costUnitNumber.
		/// </summary>
		public CostUnitsResultContract GetCostUnits(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string costUnitNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(costUnitNumber), costUnitNumber);
			return CallServiceWithAnswer<CostUnitsResultContract>(mp);
		}

		/// <summary>
		/// Carries CostUnitUpdateContract items under the key costUnits.
		/// </summary>
		public RequestResultContract UpdateCostUnits(string connectionId, RequestSettingsContract requestSettings, CostUnitUpdateContract[] costUnits)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(costUnits), costUnits);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Keyed by companyNumber and currencyCode, a code string rather than a number.
		/// </summary>
		public CurrenciesResultContract GetCurrencies(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string currencyCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(currencyCode), currencyCode);
			return CallServiceWithAnswer<CurrenciesResultContract>(mp);
		}

		/// <summary>
		/// Carries CurrencyUpdateContract items under the key currencies.
		/// </summary>
		public RequestResultContract UpdateCurrencies(string connectionId, RequestSettingsContract requestSettings, CurrencyUpdateContract[] currencies)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(currencies), currencies);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and investmentNumber.
		/// </summary>
		public InvestmentsResultContract GetInvestments(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string investmentNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(investmentNumber), investmentNumber);
			return CallServiceWithAnswer<InvestmentsResultContract>(mp);
		}

		/// <summary>
		/// The element type is InvestUpdateContract while the key is investments. The key comes
		/// from the parameter name, not from the type.
		/// </summary>
		public RequestResultContract UpdateInvestments(string connectionId, RequestSettingsContract requestSettings, InvestUpdateContract[] investments)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(investments), investments);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Takes four key strings after the selection settings, the last named from. nameof(from)
		/// produces the key "from", so the contextual keyword works here as an ordinary identifier.
		/// </summary>
		public ExchangeRatesResultContract GetExchangeRates(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string currency, string reference, string from)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(currency), currency);
			mp.AddParameter(nameof(reference), reference);
			mp.AddParameter(nameof(from), from);
			// Example: GetExchangeRates("c1", s, "100", "USD", "EUR", "x") adds six entries,
			// ending with currency="USD", reference="EUR" and from="x".
			return CallServiceWithAnswer<ExchangeRatesResultContract>(mp);
		}

		/// <summary>
		/// Carries ExchangeRateUpdateContract items under the key exchangeRates.
		/// </summary>
		public RequestResultContract UpdateExchangeRates(string connectionId, RequestSettingsContract requestSettings, ExchangeRateUpdateContract[] exchangeRates)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(exchangeRates), exchangeRates);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and vehicleNumber.
		/// </summary>
		public VehiclesResultContract GetVehicles(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string vehicleNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(vehicleNumber), vehicleNumber);
			return CallServiceWithAnswer<VehiclesResultContract>(mp);
		}

		/// <summary>
		/// Carries VehicleUpdateContract items under the key vehicles.
		/// </summary>
		public RequestResultContract UpdateVehicles(string connectionId, RequestSettingsContract requestSettings, VehicleUpdateContract[] vehicles)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(vehicles), vehicles);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and accountingPeriodNumber.
		/// </summary>
		public AccountingPeriodsResultContract GetAccountingPeriods(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string accountingPeriodNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(accountingPeriodNumber), accountingPeriodNumber);
			return CallServiceWithAnswer<AccountingPeriodsResultContract>(mp);
		}

		/// <summary>
		/// Carries AccountingPeriodUpdateContract items under the key accountingPeriods.
		/// </summary>
		public RequestResultContract UpdateAccountingPeriods(string connectionId, RequestSettingsContract requestSettings, AccountingPeriodUpdateContract[] accountingPeriods)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(accountingPeriods), accountingPeriods);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// This is the first of nine numbered Get methods that differ only in their digit suffix
		/// and result type. Each takes companyNumber and dimensionCode, so the method metadata and
		/// the result type are what set dimension 1 apart from dimension 9.
		/// </summary>
		public FreeAccountAssignmentDimensions1ResultContract GetFreeAccountAssignmentDimensions1(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions1ResultContract>(mp);
		}

		/// <summary>
		/// Each numbered Update method uses its own element type and its own array key ending in
		/// the matching digit. Mixing up the digits between the key and the element type would send
		/// one dimension's data under another's key.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions1(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension1UpdateContract[] freeAccountAssignmentDimensions1)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions1), freeAccountAssignmentDimensions1);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// This is the only Get method here without a companyNumber. It is keyed by
		/// serviceTypeNumber alone, so mp receives three entries.
		/// </summary>
		public ServiceTypesResultContract GetServiceTypes(string connectionId, SelectionSettingsContract selectionSettings, string serviceTypeNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(serviceTypeNumber), serviceTypeNumber);
			return CallServiceWithAnswer<ServiceTypesResultContract>(mp);
		}

		/// <summary>
		/// Carries ServiceTypeUpdateContract items under the key serviceTypes.
		/// </summary>
		public RequestResultContract UpdateServiceTypes(string connectionId, RequestSettingsContract requestSettings, ServiceTypeUpdateContract[] serviceTypes)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(serviceTypes), serviceTypes);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 2, built exactly like dimension 1 except for the result type and the
		/// method metadata.
		/// </summary>
		public FreeAccountAssignmentDimensions2ResultContract GetFreeAccountAssignmentDimensions2(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions2ResultContract>(mp);
		}

		/// <summary>
		/// The array key freeAccountAssignmentDimensions2 comes from nameof and must keep the digit
		/// that matches the element type.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions2(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension2UpdateContract[] freeAccountAssignmentDimensions2)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions2), freeAccountAssignmentDimensions2);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 3, with the same two keys as the other dimension lookups.
		/// </summary>
		public FreeAccountAssignmentDimensions3ResultContract GetFreeAccountAssignmentDimensions3(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions3ResultContract>(mp);
		}

		/// <summary>
		/// Carries FreeAccountAssignmentDimension3UpdateContract items under the key
		/// freeAccountAssignmentDimensions3.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions3(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension3UpdateContract[] freeAccountAssignmentDimensions3)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions3), freeAccountAssignmentDimensions3);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 4. Only the digit in the name, the metadata and the result type
		/// differ from the neighbouring methods.
		/// </summary>
		public FreeAccountAssignmentDimensions4ResultContract GetFreeAccountAssignmentDimensions4(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions4ResultContract>(mp);
		}

		/// <summary>
		/// Carries FreeAccountAssignmentDimension4UpdateContract items under the key
		/// freeAccountAssignmentDimensions4.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions4(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension4UpdateContract[] freeAccountAssignmentDimensions4)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions4), freeAccountAssignmentDimensions4);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 5, with the same companyNumber and dimensionCode keys.
		/// </summary>
		public FreeAccountAssignmentDimensions5ResultContract GetFreeAccountAssignmentDimensions5(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions5ResultContract>(mp);
		}

		/// <summary>
		/// Carries FreeAccountAssignmentDimension5UpdateContract items under the key
		/// freeAccountAssignmentDimensions5.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions5(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension5UpdateContract[] freeAccountAssignmentDimensions5)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions5), freeAccountAssignmentDimensions5);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 6, with the same companyNumber and dimensionCode keys.
		/// </summary>
		public FreeAccountAssignmentDimensions6ResultContract GetFreeAccountAssignmentDimensions6(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions6ResultContract>(mp);
		}

		/// <summary>
		/// Carries FreeAccountAssignmentDimension6UpdateContract items under the key
		/// freeAccountAssignmentDimensions6.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions6(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension6UpdateContract[] freeAccountAssignmentDimensions6)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions6), freeAccountAssignmentDimensions6);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 7, with the same companyNumber and dimensionCode keys.
		/// </summary>
		public FreeAccountAssignmentDimensions7ResultContract GetFreeAccountAssignmentDimensions7(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions7ResultContract>(mp);
		}

		/// <summary>
		/// Carries FreeAccountAssignmentDimension7UpdateContract items under the key
		/// freeAccountAssignmentDimensions7.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions7(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension7UpdateContract[] freeAccountAssignmentDimensions7)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions7), freeAccountAssignmentDimensions7);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 8, with the same companyNumber and dimensionCode keys.
		/// </summary>
		public FreeAccountAssignmentDimensions8ResultContract GetFreeAccountAssignmentDimensions8(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions8ResultContract>(mp);
		}

		/// <summary>
		/// Carries FreeAccountAssignmentDimension8UpdateContract items under the key
		/// freeAccountAssignmentDimensions8.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions8(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension8UpdateContract[] freeAccountAssignmentDimensions8)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions8), freeAccountAssignmentDimensions8);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Numbered dimension 9, the last of the series, with the same companyNumber and
		/// dimensionCode keys.
		/// </summary>
		public FreeAccountAssignmentDimensions9ResultContract GetFreeAccountAssignmentDimensions9(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string dimensionCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(dimensionCode), dimensionCode);
			return CallServiceWithAnswer<FreeAccountAssignmentDimensions9ResultContract>(mp);
		}

		/// <summary>
		/// Carries FreeAccountAssignmentDimension9UpdateContract items under the key
		/// freeAccountAssignmentDimensions9.
		/// </summary>
		public RequestResultContract UpdateFreeAccountAssignmentDimensions9(string connectionId, RequestSettingsContract requestSettings, FreeAccountAssignmentDimension9UpdateContract[] freeAccountAssignmentDimensions9)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(freeAccountAssignmentDimensions9), freeAccountAssignmentDimensions9);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Same Get shape, keyed by companyNumber and vendorNumber. GetVendorBankDetails extends
		/// these same keys.
		/// </summary>
		public VendorsResultContract GetVendors(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string vendorNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(vendorNumber), vendorNumber);
			return CallServiceWithAnswer<VendorsResultContract>(mp);
		}

		/// <summary>
		/// Carries VendorUpdateContract items under the key vendors.
		/// </summary>
		public RequestResultContract UpdateVendors(string connectionId, RequestSettingsContract requestSettings, VendorUpdateContract[] vendors)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(vendors), vendors);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Adds vendorBankDetailsNumber after vendorNumber. A caller must supply both vendor and
		/// bank-details keys in that order, after companyNumber.
		/// </summary>
		public VendorBankDetailsResultContract GetVendorBankDetails(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string vendorNumber, string vendorBankDetailsNumber)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(vendorNumber), vendorNumber);
			mp.AddParameter(nameof(vendorBankDetailsNumber), vendorBankDetailsNumber);
			return CallServiceWithAnswer<VendorBankDetailsResultContract>(mp);
		}

		/// <summary>
		/// The array key is vendorBankDetails, plural in the same form as the element type
		/// VendorBankDetailsUpdateContract.
		/// </summary>
		public RequestResultContract UpdateVendorBankDetails(string connectionId, RequestSettingsContract requestSettings, VendorBankDetailsUpdateContract[] vendorBankDetails)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(vendorBankDetails), vendorBankDetails);
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}

		/// <summary>
		/// Keyed by companyNumber and countryCode, a code string like the one in GetCurrencies.
		/// </summary>
		public CountriesResultContract GetCountries(string connectionId, SelectionSettingsContract selectionSettings, string companyNumber, string countryCode)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(selectionSettings), selectionSettings);
			mp.AddParameter(nameof(companyNumber), companyNumber);
			mp.AddParameter(nameof(countryCode), countryCode);
			return CallServiceWithAnswer<CountriesResultContract>(mp);
		}

		/// <summary>
		/// Carries CountryUpdateContract items under the key countries. Like every method here, it
		/// adds exactly its declared arguments and nothing else.
		/// </summary>
		public RequestResultContract UpdateCountries(string connectionId, RequestSettingsContract requestSettings, CountryUpdateContract[] countries)
		{
			MethodParameter mp = new MethodParameter(MethodBase.GetCurrentMethod());
			mp.AddParameter(nameof(connectionId), connectionId);
			mp.AddParameter(nameof(requestSettings), requestSettings);
			mp.AddParameter(nameof(countries), countries);
			// The RequestResultContract from CallServiceWithAnswer is returned as is. Any failure
			// handling is left to the inherited call or to the caller.
			return CallServiceWithAnswer<RequestResultContract>(mp);
		}
	}
}
