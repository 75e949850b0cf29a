namespace Com.Priterel.InfoShareService.Json
{
	using System;
	using System.Reflection;

	public class CommonServiceInf : ServiceBase
	{
		public CommonServiceInf(string baseURL)
		{
			this.SetBaseURL(baseURL);
			this.interfaceName = "Common";
		}

		public CommonServiceInf(string baseURL, bool windowsAuthentication)
		{
			this.SetBaseURL(baseURL, windowsAuthentication);
			this.interfaceName = "Common";
		}

		public CommonServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
		{
			this.SetBaseURL(baseURL, windowsAuthentication, useNtlm);
			this.interfaceName = "Common";
		}

		/// <summary>
		/// Liefert den AdvancedSchemaStore.
		/// </summary>
		/// <returns>Schema-Store.</returns>
		public AdvancedSchemaStoreContract GetAdvancedSchemaStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<AdvancedSchemaStoreContract>(retval);
		}

		/// <summary>
		/// Aktualisiert den AdvancedSchemaStore.
		/// </summary>
		/// <param name="advancedSchemaStore">Der AdvancedSchemaStore, der aktualisiert werden soll.</param>
		public void UpdateAdvancedSchemaStore(string connectionId, AdvancedSchemaStoreContract advancedSchemaStore)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("advancedSchemaStore", advancedSchemaStore);
			CallServiceRaw("UpdateAdvancedSchemaStore", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert den UserInterfaceSettingsStore.
		/// </summary>
		/// <returns>UserInterfaceSettingsStore.</returns>
		public UserInterfaceSettingsStoreContract GetUserInterfaceSettingsStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<UserInterfaceSettingsStoreContract>(retval);
		}

		/// <summary>
		/// Erstellt einen neuen CustomButton.
		/// </summary>
		/// <param name="customButton">Der CustomButton.</param>
		/// <returns>Der CustomButton. Nach der Aktion enthält das CustomButtonContract-Objekt alle Gültigkeitparameter aus dem UserInterfaceSettingsStore.</returns>
		public CustomButtonContract CreateCustomButton(string connectionId, CustomButtonContract customButton)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("customButton", customButton);
			return CallServiceWithAnswer<CustomButtonContract>(retval);
		}

		/// <summary>
		/// Aktualisiert einen CustomButton.
		/// </summary>
		/// <param name="customButton">Der CustomButton, der aktualisiert werden soll.</param>
		/// <returns>Der CustomButton. Nach der Aktion enthält das CustomButtonContract-Objekt alle Gültigkeitparameter aus dem UserInterfaceSettingsStore.</returns>
		public CustomButtonContract UpdateCustomButton(string connectionId, CustomButtonContract customButton)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("customButton", customButton);
			return CallServiceWithAnswer<CustomButtonContract>(retval);
		}

		/// <summary>
		/// Löscht einen CustomButton.
		/// </summary>
		/// <param name="customButtonId">Die Id des CustomButton, der gelöscht werden soll.</param>
		public void DeleteCustomButton(string connectionId, string customButtonId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("customButtonId", customButtonId);
			CallServiceRaw("DeleteCustomButton", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert eine Auswahl.
		/// </summary>
		/// <returns>Die Auswahl.</returns>
		public SelectionContract GetSelection(string connectionId, string selectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("selectionId", selectionId);
			return CallServiceWithAnswer<SelectionContract>(retval);
		}

		/// <summary>
		/// Erstellt eine neue Auswahl.
		/// </summary>
		/// <param name="selection">Die Auswahl.</param>
		/// <returns>Die Auswahl. Nach der Aktion enthält das SelectionContract-Objekt alle gültigen Parameter aus dem Web Service.</returns>
		public SelectionContract CreateSelection(string connectionId, SelectionContract selection)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("selection", selection);
			return CallServiceWithAnswer<SelectionContract>(retval);
		}

		/// <summary>
		/// Löscht eine Auswahl.
		/// </summary>
		/// <param name="selectionId">Die Id der Auswahl, die gelöscht werden soll.</param>
		public void DeleteSelection(string connectionId, string selectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("selectionId", selectionId);
			CallServiceRaw("DeleteSelection", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert ItShare.UserContract.
		/// </summary>
		/// <returns>Eigener User.</returns>
		public UserContract GetOwnUser(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<UserContract>(retval);
		}

		/// <summary>
		/// Liefert eine Liste mit Info-Stores.
		/// </summary>
		/// <returns>Liste mit Info-Stores.</returns>
		public InfoStoreContract[] GetInfoStores(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<InfoStoreContract[]>(retval);
		}

		/// <summary>
		/// Liefert den Definitions-Store.
		/// </summary>
		/// <returns>Definitions-Store.</returns>
		public SchemaStoreContract GetSchemaStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<SchemaStoreContract>(retval);
		}

		/// <summary>
		/// Liefert den User-Store.
		/// </summary>
		/// <returns>User-Store.</returns>
		public UserStoreContract GetUserStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<UserStoreContract>(retval);
		}

		/// <summary>
		/// Liefert den SecurityStore.
		/// </summary>
		/// <returns>SecurityStore.</returns>
		public SecurityStoreContract GetSecurityStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<SecurityStoreContract>(retval);
		}

		/// <summary>
		/// Liefert eine Liste mit konfigurierten BlobStores.
		/// </summary>
		/// <returns>Liste mit Blob-Providern.</returns>
		public BlobStoreProviderContract[] GetBlobStoreProviders(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<BlobStoreProviderContract[]>(retval);
		}

		/// <summary>
		/// Erstellt einen neuen User.
		/// </summary>
		/// <param name="user">User, der erstellt werden soll.</param>
		/// <param name="password">Passwort für den neuen User. Falls Passwörter in DocuShare nicht verwendet werden null übergeben.</param>
		/// <returns>Die Id des erstellten Users. Nach der Aktion enthält das UserContract-Objekt alle Gültigkeitparameter aus dem UserStore.</returns>
		public string CreateUser(string connectionId, UserContract user, string password)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("user", user);
			retval.AddParameter("password", password);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert einen User.
		/// </summary>
		/// <param name="user">User, der aktualisiert werden soll. Nach der Aktion enthält das UserContract-Objekt alle Gültigkeitparameter aus dem UserStore.</param>
		public void UpdateUser(string connectionId, UserContract user)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("user", user);
			CallServiceRaw("UpdateUser", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Gruppe.
		/// </summary>
		/// <param name="group">Die Gruppe.</param>
		/// <returns>Die Id der erstellten Gruppe. Nach der Aktion enthält das GroupContract-Objekt alle Gültigkeitparameter aus dem UserStore.</returns>
		public string CreateGroup(string connectionId, GroupContract group)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("group", group);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert eine Gruppe.
		/// </summary>
		/// <param name="group">Die Gruppe, die aktualisiert werden soll. Nach der Aktion enthält das GroupContract-Objekt alle Gültigkeitparameter aus dem UserStore.</param>
		public void UpdateGroup(string connectionId, GroupContract group)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("group", group);
			CallServiceRaw("UpdateGroup", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht eine Gruppe.
		/// </summary>
		/// <param name="groupId">Die Id der Gruppe, die gelöscht werden soll.</param>
		public void DeleteGroup(string connectionId, string groupId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("groupId", groupId);
			CallServiceRaw("DeleteGroup", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert die Passwort-Konfiguration.
		/// </summary>
		/// <param name="passwordConfiguration">Die Passwort-Konfiguration, die aktualisiert werden soll.</param>
		public void UpdatePasswordConfiguration(string connectionId, PasswordConfigurationContract passwordConfiguration)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("passwordConfiguration", passwordConfiguration);
			CallServiceRaw("UpdatePasswordConfiguration", retval.GetJsonInput());
		}

		/// <summary>
		/// Setzt das Passwort eines Users.
		/// </summary>
		/// <param name="userId">Die Id des Users.</param>
		/// <param name="newPassword">Das neue Passwort.</param>
		public void SetUserPassword(string connectionId, string userId, string newPassword)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			retval.AddParameter("newPassword", newPassword);
			CallServiceRaw("SetUserPassword", retval.GetJsonInput());
		}

		/// <summary>
		/// Setzt ein neues Passwort. Das alte Passwort muss bei der Operation mitgegeben werden.
		/// </summary>
		/// <param name="oldPassword">Das Alte Passwort.</param>
		/// <param name="newPassword">Das neue Passwort.</param>
		public void SetPassword(string connectionId, string oldPassword, string newPassword)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("oldPassword", oldPassword);
			retval.AddParameter("newPassword", newPassword);
			CallServiceRaw("SetPassword", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Schutzdomäne.
		/// </summary>
		/// <param name="protectionDomain">Die Schutzdomäne.</param>
		/// <returns>Die Id der erstellten Schutzdomäne.</returns>
		public string CreateProtectionDomain(string connectionId, ProtectionDomainContract protectionDomain)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("protectionDomain", protectionDomain);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Löscht eine Schutzdomäne.
		/// </summary>
		/// <param name="protectionDomainId">Die Id der Schutzdomäne, die gelöscht werden soll.</param>
		public void DeleteProtectionDomain(string connectionId, string protectionDomainId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("protectionDomainId", protectionDomainId);
			CallServiceRaw("DeleteProtectionDomain", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert eine Schutzdomäne.
		/// </summary>
		/// <param name="protectionDomain">Die Schutzdomäne, die aktualisiert werden soll.</param>
		public void UpdateProtectionDomain(string connectionId, ProtectionDomainContract protectionDomain)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("protectionDomain", protectionDomain);
			CallServiceRaw("UpdateProtectionDomain", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Rolle.
		/// </summary>
		/// <param name="role">Die Rolle.</param>
		/// <returns>Die Id der erstellten Rolle.</returns>
		public string CreateRole(string connectionId, RoleContract role)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("role", role);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert eine Rolle.
		/// </summary>
		/// <param name="role">Die Rolle, die aktualisiert werden soll.</param>
		public void UpdateRole(string connectionId, RoleContract role)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("role", role);
			CallServiceRaw("UpdateRole", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt einen neuen Info-Store.
		/// </summary>
		/// <param name="infoStore">Der Info-Store.</param>
		/// <returns>Die Id des erstellten Info-Store.</returns>
		public string CreateInfoStore(string connectionId, InfoStoreContract infoStore)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("infoStore", infoStore);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Löscht einen Info-Store.
		/// </summary>
		/// <param name="infoStoreId">Die Id des Info-Store, der gelöscht werden soll.</param>
		public void DeleteInfoStore(string connectionId, string infoStoreId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("infoStoreId", infoStoreId);
			CallServiceRaw("DeleteInfoStore", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert einen Info-Store.
		/// 		///
		/// Der Parameter 'doNotAttachBlobStoreProvider' hat peziele Auswirkungen auf die zugewiesenen BlobStores traget true als Parameter wenn ein BlobStore zugewiesen wird.
		/// </summary>
		/// <param name="infoStore">Der Info-Store, der aktualisiert werden soll.</param>
		/// <param name="doNotAttachBlobStoreProvider">Wenn auf true gesetzt und für den Parameter BlobStoreProviderId der InfoStore Ids ein Wert angegeben wurde wird der BlobStore mit der aktuellen Id im BlobStore Configuration Modul weiter angebunden.</param>
		public void UpdateInfoStore(string connectionId, InfoStoreContract infoStore, bool doNotAttachBlobStoreProvider)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("infoStore", infoStore);
			retval.AddParameter("doNotAttachBlobStoreProvider", doNotAttachBlobStoreProvider);
			CallServiceRaw("UpdateInfoStore", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Eigenschaftskategorie.
		/// </summary>
		/// <param name="propertyTypeCategory">Die Eigenschaftskategorie.</param>
		/// <returns>Die Id der erstellten Eigenschaftskategorie.</returns>
		public string CreatePropertyTypeCategory(string connectionId, PropertyTypeCategoryContract propertyTypeCategory)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyTypeCategory", propertyTypeCategory);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Löscht eine Eigenschaftskategorie.
		/// </summary>
		/// <param name="propertyTypeCategoryId">Die Eigenschaftskategorie, die gelöscht werden soll.</param>
		public void DeletePropertyTypeCategory(string connectionId, string propertyTypeCategoryId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyTypeCategoryId", propertyTypeCategoryId);
			CallServiceRaw("DeletePropertyTypeCategory", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert eine Eigenschaftskategorie.
		/// </summary>
		/// <param name="propertyTypeCategory">Die Eigenschaftskategorie, die aktualisiert werden soll.</param>
		public void UpdatePropertyTypeCategory(string connectionId, PropertyTypeCategoryContract propertyTypeCategory)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyTypeCategory", propertyTypeCategory);
			CallServiceRaw("UpdatePropertyTypeCategory", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Eigenschaftsart.
		/// </summary>
		/// <param name="propertyType">Die Eigenschaftsart.</param>
		/// <returns>Die Id der erstellten Eigenschaftsart.</returns>
		public string CreatePropertyType(string connectionId, PropertyTypeContract propertyType)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyType", propertyType);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert eine Eigenschaftsart.
		/// </summary>
		/// <param name="propertyType">Die Eigenschaftsart, die aktualisiert werden soll.</param>
		public void UpdatePropertyType(string connectionId, PropertyTypeContract propertyType)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyType", propertyType);
			CallServiceRaw("UpdatePropertyType", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Eigenschaftsseite-Vorlage.
		/// </summary>
		/// <param name="propertyPageTemplate">Die Eigenschaftsseite-Vorlage.</param>
		/// <returns>Die Id der erstellten Eigenschaftsseite-Vorlage.</returns>
		public string CreatePropertyPageTemplate(string connectionId, PropertyPageTemplateContract propertyPageTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyPageTemplate", propertyPageTemplate);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Löscht eine Eigenschaftsseite-Vorlage.
		/// </summary>
		/// <param name="propertyPageTemplateId">Die Id der Eigenschaftsseite-Vorlage, die gelöscht werden soll.</param>
		public void DeletePropertyPageTemplate(string connectionId, string propertyPageTemplateId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyPageTemplateId", propertyPageTemplateId);
			CallServiceRaw("DeletePropertyPageTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert eine Eigenschaftsseite-Vorlage.
		/// </summary>
		/// <param name="propertyPageTemplate">Die Eigenschaftsseite-Vorlage, die aktualisiert werden soll.</param>
		public void UpdatePropertyPageTemplate(string connectionId, PropertyPageTemplateContract propertyPageTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyPageTemplate", propertyPageTemplate);
			CallServiceRaw("UpdatePropertyPageTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Import-Vorlage.
		/// </summary>
		/// <param name="importTemplate">Die Import-Vorlage.</param>
		/// <returns>Die Id der erstellten Import-Vorlage.</returns>
		public string CreateImportTemplate(string connectionId, ImportTemplateContract importTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("importTemplate", importTemplate);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Löscht eine Import-Vorlage.
		/// </summary>
		/// <param name="importTemplateId">Die Id der Import-Vorlage, die gelöscht werden soll.</param>
		public void DeleteImportTemplate(string connectionId, string importTemplateId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("importTemplateId", importTemplateId);
			CallServiceRaw("DeleteImportTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert eine Import-Vorlage.
		/// </summary>
		/// <param name="importTemplate">Die Import-Vorlage, die aktualisiert werden soll.</param>
		public void UpdateImportTemplate(string connectionId, ImportTemplateContract importTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("importTemplate", importTemplate);
			CallServiceRaw("UpdateImportTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt ein neues Signierprofil.
		/// </summary>
		/// <param name="signingProfile">Das Signierprofil.</param>
		/// <returns>Die Id des erstellten Signierprofil.</returns>
		public string CreateSigningProfile(string connectionId, SigningProfileContract signingProfile)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("signingProfile", signingProfile);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Löscht ein Signierprofil.
		/// </summary>
		/// <param name="signingProfileId">Die Id des Signierprofil, das gelöscht werden soll.</param>
		public void DeleteSigningProfile(string connectionId, string signingProfileId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("signingProfileId", signingProfileId);
			CallServiceRaw("DeleteSigningProfile", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert ein Signierprofil.
		/// </summary>
		/// <param name="signingProfile">Das Signierprofil, das aktualisiert werden soll.</param>
		public void UpdateSigningProfile(string connectionId, SigningProfileContract signingProfile)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("signingProfile", signingProfile);
			CallServiceRaw("UpdateSigningProfile", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Sprachenschlüssel.
		/// </summary>
		/// <param name="languageCode">Der Sprachenschlüssel.</param>
		/// <returns>Die Id des erstellten Sprachenschlüssel.</returns>
		public string CreateLanguageCode(string connectionId, LanguageCodeContract languageCode)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("languageCode", languageCode);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert einen Sprachenschlüssel.
		/// </summary>
		/// <param name="languageCode">Der Sprachenschlüssel, der aktualisiert werden soll.</param>
		public void UpdateLanguageCode(string connectionId, LanguageCodeContract languageCode)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("languageCode", languageCode);
			CallServiceRaw("UpdateLanguageCode", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht einen Sprachenschlüssel.
		/// </summary>
		/// <param name="languageCodeId">Die Id des Sprachenschlüssel, der gelöscht werden soll.</param>
		public void DeleteLanguageCode(string connectionId, string languageCodeId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("languageCodeId", languageCodeId);
			CallServiceRaw("DeleteLanguageCode", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt einen neuen Lebenzyklusstatus.
		/// </summary>
		/// <param name="lifeCycleState">Der Lebenzyklusstatus.</param>
		/// <returns>Die Id des erstellten Lebenzyklusstatus.</returns>
		public string CreateLifeCycleState(string connectionId, LifeCycleStateContract lifeCycleState)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("lifeCycleState", lifeCycleState);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert einen Lebenzyklusstatus.
		/// </summary>
		/// <param name="lifeCycleState">Der Lebenzyklusstatus, der aktualisiert werden soll.</param>
		public void UpdateLifeCycleState(string connectionId, LifeCycleStateContract lifeCycleState)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("lifeCycleState", lifeCycleState);
			CallServiceRaw("UpdateLifeCycleState", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht einen Lebenzyklusstatus.
		/// </summary>
		/// <param name="lifeCycleStateId">Die Id des Lebenzyklusstatus, der gelöscht werden soll.</param>
		public void DeleteLifeCycleState(string connectionId, string lifeCycleStateId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("lifeCycleStateId", lifeCycleStateId);
			CallServiceRaw("DeleteLifeCycleState", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt einen neuen Lebenzyklusablauf.
		/// </summary>
		/// <param name="lifeCycleStart">Der Lebenzyklusablauf.</param>
		/// <returns>Die Id des erstellten Lebenzyklusablauf.</returns>
		public string CreateLifeCycleStart(string connectionId, LifeCycleStartContract lifeCycleStart)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("lifeCycleStart", lifeCycleStart);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert einen Lebenzyklusablauf.
		/// </summary>
		/// <param name="lifeCycleStart">Der Lebenzyklusablauf, der aktualisiert werden soll.</param>
		public void UpdateLifeCycleStart(string connectionId, LifeCycleStartContract lifeCycleStart)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("lifeCycleStart", lifeCycleStart);
			CallServiceRaw("UpdateLifeCycleStart", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht einen Lebenzyklusablauf.
		/// </summary>
		/// <param name="lifeCycleStartId">Die Id des Lebenzyklusablauf, der gelöscht werden soll.</param>
		public void DeleteLifeCycleStart(string connectionId, string lifeCycleStartId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("lifeCycleStartId", lifeCycleStartId);
			CallServiceRaw("DeleteLifeCycleStart", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert alle Ordnersysteme.
		/// </summary>
		/// <returns>Alle Ordnersysteme.</returns>
		public FolderSystemContract[] GetFolderSystems(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<FolderSystemContract[]>(retval);
		}

		/// <summary>
		/// Erstellt ein neuer Ordnersystem.
		/// </summary>
		/// <param name="folderSystem">Das Ordnersystem.</param>
		/// <returns>Die Id des erstellten Ordnersystems.</returns>
		public string CreateFolderSystem(string connectionId, FolderSystemContract folderSystem)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("folderSystem", folderSystem);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert ein Ordnersystem.
		/// </summary>
		/// <param name="folderSystem">Das Ordnersystem, das aktualisiert werden soll.</param>
		public void UpdateFolderSystem(string connectionId, FolderSystemContract folderSystem)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("folderSystem", folderSystem);
			CallServiceRaw("UpdateFolderSystem", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht ein Ordnersystem.
		/// </summary>
		/// <param name="folderSystemId">Die Id des Ordnersystems, das gelöscht werden soll.</param>
		public void DeleteFolderSystem(string connectionId, string folderSystemId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("folderSystemId", folderSystemId);
			CallServiceRaw("DeleteFolderSystem", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die SMTP-Einstellungen.
		/// </summary>
		/// <returns>Die SMTP-Einstellungen.</returns>
		public SMTPSettingsContract GetSMTPSettings(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<SMTPSettingsContract>(retval);
		}

		/// <summary>
		/// Aktualisiert die SMTP-Einstellungen.
		/// </summary>
		/// <param name="smtpSettings">Die SMTP-Einstellungen, die aktualisiert werden soll.</param>
		public void UpdateSMTPSettings(string connectionId, SMTPSettingsContract smtpSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("smtpSettings", smtpSettings);
			CallServiceRaw("UpdateSMTPSettings", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt einen neuen E-Mail-Vorlage.
		/// </summary>
		/// <param name="mailTemplate">Der E-Mail-Vorlage.</param>
		/// <returns>Die Id des erstellten E-Mail-Vorlage.</returns>
		public string CreateMailTemplate(string connectionId, MailTemplateContract mailTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("mailTemplate", mailTemplate);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Löscht eine E-Mail-Vorlage.
		/// </summary>
		/// <param name="mailTemplateId">Die Id der E-Mail-Vorlage, die gelöscht werden soll.</param>
		public void DeleteMailTemplate(string connectionId, string mailTemplateId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("mailTemplateId", mailTemplateId);
			CallServiceRaw("DeleteMailTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert eine E-Mail-Vorlage.
		/// </summary>
		/// <param name="mailTemplate">Der E-Mail-Vorlage, der aktualisiert werden soll.</param>
		public void UpdateMailTemplate(string connectionId, MailTemplateContract mailTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("mailTemplate", mailTemplate);
			CallServiceRaw("UpdateMailTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Versendet eine E-Mail.
		/// </summary>
		/// <param name="sendMailParameter">Die Parameters für das versenden einer E-Mail.</param>
		public void SendMail(string connectionId, SendMailParameterContract sendMailParameter)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("sendMailParameter", sendMailParameter);
			CallServiceRaw("SendMail", retval.GetJsonInput());
		}

		/// <summary>
		/// Versendet eine E-Mail.	
		/// </summary>
		/// <param name="sendSimpleMailParameter">Die Parameter für das Verschicken einer einfachen E-Mail.</param>
		public void SendMailSimple(string connectionId, SendMailSimpleParameterContract sendSimpleMailParameter)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("sendSimpleMailParameter", sendSimpleMailParameter);
			CallServiceRaw("SendMailSimple", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert die ID der E-Mail-Vorlage des Abonnements.
		/// </summary>
		/// <param name="mailTemplateId">Die ID der E-Mail-Vorlage.</param>
		public void UpdateAbonnementMailTemplateId(string connectionId, string mailTemplateId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("mailTemplateId", mailTemplateId);
			CallServiceRaw("UpdateAbonnementMailTemplateId", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert die Prozesseinstellungen.
		/// </summary>
		/// <param name="processSettings">Die ProzessEinstellungen, die aktualisiert werden soll.</param>
		public void UpdateProcessSettings(string connectionId, ProcessSettingsContract processSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("processSettings", processSettings);
			CallServiceRaw("UpdateProcessSettings", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert die globalen Importeinstellungen.
		/// </summary>
		/// <param name="globalImportSettings">Die GlobaleImportEinstellungen, die aktualisiert werden soll.</param>
		public void UpdateGlobalImportSettings(string connectionId, GlobalImportSettingsContract globalImportSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("globalImportSettings", globalImportSettings);
			CallServiceRaw("UpdateGlobalImportSettings", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die globalen Einstellungen des Systems.
		/// </summary>
		/// <returns>Die globalen Einstellungen.</returns>
		public GlobalSettingsContract GetGlobalSettings(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<GlobalSettingsContract>(retval);
		}

		/// <summary>
		/// Aktualisiert die globalen Einstellungen des Systems.
		/// </summary>
		/// <param name="globalSettings">Die globalen Einstellungen, die aktualisiert werden soll.</param>
		public void UpdateGlobalSettings(string connectionId, GlobalSettingsContract globalSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("globalSettings", globalSettings);
			CallServiceRaw("UpdateGlobalSettings", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert die globalen Suche Einstellungen .
		/// </summary>
		/// <param name="searchSettings">Die SucheEinstellungen, die aktualisiert werden soll.</param>
		public void UpdateSearchSettings(string connectionId, SearchSettingsContract searchSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("searchSettings", searchSettings);
			CallServiceRaw("UpdateSearchSettings", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert alle Fernverbindung von Ordnersystemen.
		/// </summary>
		/// <returns>Alle Fernverbindung von Ordnersystemen.</returns>
		public RemoteFolderSystemContract[] GetRemoteFolderSystems(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<RemoteFolderSystemContract[]>(retval);
		}

		/// <summary>
		/// Erstellt ein neuer Fernverbindung von Ordnersystemen.
		/// </summary>
		/// <param name="remoteFolderSystem">Der Fernverbindung von Ordnersystemen.</param>
		/// <returns>Die Id des erstellten Fernverbindung von Ordnersystemen.</returns>
		public string CreateRemoteFolderSystem(string connectionId, RemoteFolderSystemContract remoteFolderSystem)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("remoteFolderSystem", remoteFolderSystem);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert ein Fernverbindung von Ordnersystemen.
		/// </summary>
		/// <param name="remoteFolderSystem">Das Fernverbindung von Ordnersystemen, das aktualisiert werden soll.</param>
		public void UpdateRemoteFolderSystem(string connectionId, RemoteFolderSystemContract remoteFolderSystem)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("remoteFolderSystem", remoteFolderSystem);
			CallServiceRaw("UpdateRemoteFolderSystem", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht ein Fernverbindung von Ordnersystemen.
		/// </summary>
		/// <param name="remoteFolderSystemId">Die Id des Fernverbindung von Ordnersystemen, das gelöscht werden soll.</param>
		public void DeleteRemoteFolderSystem(string connectionId, string remoteFolderSystemId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("remoteFolderSystemId", remoteFolderSystemId);
			CallServiceRaw("DeleteRemoteFolderSystem", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt ein neuer Eigenschaftsbefüller.
		/// </summary>
		/// <param name="propertyFiller">Der Eigenschaftsbefüller.</param>
		/// <returns>Die Id des erstellten Eigenschaftsbefüller.</returns>
		public string CreatePropertyFiller(string connectionId, PropertyFillerContract propertyFiller)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyFiller", propertyFiller);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert ein Eigenschaftsbefüller.
		/// </summary>
		/// <param name="propertyFiller">Der Eigenschaftsbefüller, der aktualisiert werden soll.</param>
		public void UpdatePropertyFiller(string connectionId, PropertyFillerContract propertyFiller)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyFiller", propertyFiller);
			CallServiceRaw("UpdatePropertyFiller", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht ein Eigenschaftsbefüller.
		/// </summary>
		/// <param name="propertyFillerId">Die Id des Eigenschaftsbefüller, der gelöscht werden soll.</param>
		public void DeletePropertyFiller(string connectionId, string propertyFillerId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyFillerId", propertyFillerId);
			CallServiceRaw("DeletePropertyFiller", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht eine Prozessvorlage.
		/// </summary>
		/// <param name="processTemplateId">Die Id der Prozessvorlage, die gelöscht werden soll.</param>
		public void DeleteProcessTemplate(string connectionId, string processTemplateId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("processTemplateId", processTemplateId);
			CallServiceRaw("DeleteProcessTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt ein neuer Prozessvorlage.
		/// </summary>
		/// <param name="processTemplate">Der Prozessvorlage.</param>
		/// <returns>Die Id des erstellten Prozessvorlage.</returns>
		public string CreateProcessTemplate(string connectionId, ProcessTemplateContract processTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("processTemplate", processTemplate);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert eine Prozessvorlage.
		/// </summary>
		/// <param name="processTemplate">Die Prozessvorlage, die aktualisiert werden soll.</param>
		public void UpdateProcessTemplate(string connectionId, ProcessTemplateContract processTemplate)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("processTemplate", processTemplate);
			CallServiceRaw("UpdateProcessTemplate", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die Anzahl der LogItems für einen User.
		/// </summary>
		/// <param name="userId">Die UserId der Objekte.</param>
		/// <returns>Die Anzahl der LogItems.</returns>
		public int GetUserLogItemsCount(string connectionId, string userId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			return CallServiceWithAnswer<int>(retval);
		}

		/// <summary>
		/// Liefert einen Teil der LogItems für einen User.
		/// </summary>
		/// <param name="userId">Die UserId der Objekte.</param>
		/// <param name="startIndex">Die Startposition für den Liste.</param>
		/// <param name="endIndex">Die Endposition für den Liste.</param>
		/// <returns>Ein Teil der Liste der LogItems.</returns>
		public UserLogEntryContract[] GetUserLogEntries(string connectionId, string userId, int startIndex, int endIndex)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			retval.AddParameter("startIndex", startIndex);
			retval.AddParameter("endIndex", endIndex);
			return CallServiceWithAnswer<UserLogEntryContract[]>(retval);
		}

		/// <summary>
		/// Liefert die Einstellungen eines Users.
		/// </summary>
		/// <param name="userId">Die UserId der Objekte.</param>
		/// <returns>Die Einstellungen eines Users.</returns>
		public UserSettingsContract GetUserSettings(string connectionId, string userId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			return CallServiceWithAnswer<UserSettingsContract>(retval);
		}

		/// <summary>
		/// Aktualisiert die Einstellungen eines Users.
		/// </summary>
		/// <param name="userId">Die UserId der Objekte.</param>
		/// <param name="newUserSettings">Die neuen Einstellungen für den User.</param>
		public void UpdateUserSettings(string connectionId, string userId, UserSettingsContract newUserSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			retval.AddParameter("newUserSettings", newUserSettings);
			CallServiceRaw("UpdateUserSettings", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die zulässigen Adminrechte eines Users.
		/// </summary>
		/// <param name="userId">Die UserId der Objekte.</param>
		/// <returns>Die Adminsrechte eines Users.</returns>
		public string[] GetUserAdminAccessRights(string connectionId, string userId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			return CallServiceWithAnswer<string[]>(retval);
		}

		/// <summary>
		/// Liefert die Zugriffsrechte eines Users.
		/// </summary>
		/// <param name="userId">Die UserId der Objekte.</param>
		/// <returns>Die Zugriffsrechte eines Users.</returns>
		public UserAccessRightsContract[] GetUserAccessRights(string connectionId, string userId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			return CallServiceWithAnswer<UserAccessRightsContract[]>(retval);
		}

		/// <summary>
		/// Liefert den CloudSchemaStore.
		/// </summary>
		/// <returns>CloudSchemaStore.</returns>
		public CloudSchemaStoreContract GetCloudSchemaStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<CloudSchemaStoreContract>(retval);
		}

		/// <summary>
		/// Gelöscht einen CloudDocumentType.
		/// </summary>
		/// <param name="cloudDocumentTypeId">Die Id des CloudDocumentType.</param>
		public void DeleteCloudDocumentType(string connectionId, string cloudDocumentTypeId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("cloudDocumentTypeId", cloudDocumentTypeId);
			CallServiceRaw("DeleteCloudDocumentType", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert einen CloudDocumentType.
		/// </summary>
		/// <param name="cloudDocumentType">Der CloudDocumentType.</param>
		public void UpdateCloudDocumentType(string connectionId, CloudDocumentTypeContract cloudDocumentType)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("cloudDocumentType", cloudDocumentType);
			CallServiceRaw("UpdateCloudDocumentType", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt ein neuer CloudDocumentType.
		/// </summary>
		/// <param name="cloudDocumentType">Der CloudDokumentType.</param>
		/// <returns>Die Id des erstellten CloudDocumentType.</returns>
		public string CreateCloudDocumentType(string connectionId, CloudDocumentTypeContract cloudDocumentType)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("cloudDocumentType", cloudDocumentType);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Liefert die Namen aller aktuell im Service verfügbaren Mandanten.
		/// </summary>
		/// <returns>Liste von Mandantennamen.</returns>
		public string[] GetAllTenantNames()
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			return CallServiceWithAnswer<string[]>(retval);
		}

		/// <summary>
		/// Liefert den Wert des User-Konfigurationsschlüssels mit der angegebenen Id von dem ePower User mit dem angegebenen Verbindungsschlüssel.
		/// </summary>
		/// <param name="configId">Id des Konfigurationsschlüssel.</param>
		/// <returns>Der Wert der UserConfig mit der gegebenen Id.</returns>
		public string GetUserConfigData(string connectionId, string configId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("configId", configId);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Setzt den Wert des User-Konfigurationsschlüssels mit der angegebenen Id des ePower Users mit dem angegebenen Verbindungsschlüssel.
		/// </summary>
		/// <param name="configId">Id des Konfigurationsschlüssel.</param>
		/// <param name="value">Der Wert der UserConfig mit der gegebenen Id.</param>
		public void SetUserConfigData(string connectionId, string configId, string value)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("configId", configId);
			retval.AddParameter("value", value);
			CallServiceRaw("SetUserConfigData", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert den SAPSchemaStore.
		/// </summary>
		/// <returns>Schema-Store.</returns>
		public SAPConfigContract GetSAPSchemaStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<SAPConfigContract>(retval);
		}

		/// <summary>
		/// Aktualisiert den SAPSchemaStore.
		/// </summary>
		/// <param name="sapSchemaStore">Der SAPSchemaStore, der aktualisiert werden soll.</param>
		public void UpdateSAPSchemaStore(string connectionId, SAPConfigContract sapSchemaStore)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("sapSchemaStore", sapSchemaStore);
			CallServiceRaw("UpdateSAPSchemaStore", retval.GetJsonInput());
		}

		/// <summary>
		/// Setzt einen neuen gehasten Passwort. Der gehaste Wert des alten Passwort muss bei der Operation mitgegeben werden.
		/// </summary>
		/// <param name="oldPasswordHashed">Der Gehashte Wert des alten Passwort.</param>
		/// <param name="newPasswordHashed">Der Gehashte Wert des neuwen Passwort.</param>
		public void SetPasswordHash(string connectionId, string oldPasswordHashed, string newPasswordHashed)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("oldPasswordHashed", oldPasswordHashed);
			retval.AddParameter("newPasswordHashed", newPasswordHashed);
			CallServiceRaw("SetPasswordHash", retval.GetJsonInput());
		}

		/// <summary>
		/// Setzt das Passwort eines Users.
		/// </summary>
		/// <param name="userId">Die Id des Users.</param>
		/// <param name="newPasswordHashed">Der gehashte Wert des neuen Passwort.</param>
		public void SetUserPasswordHashed(string connectionId, string userId, string newPasswordHashed)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			retval.AddParameter("newPasswordHashed", newPasswordHashed);
			CallServiceRaw("SetUserPasswordHashed", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert Vorschläge für eine Eigenschaft auf Mandanten-Ebene.
		/// </summary>
		/// <param name="propertyTypeId">Die ID der Eigenschaftsart.</param>
		/// <param name="inputValue">Der Eingabewert.</param>
		/// <param name="maxCount">Die maximale Anzahl der Rückgabe.</param>
		/// <returns>Die Vorschläge.</returns>
		public string[] GetPropertyTypeProposal(string connectionId, string propertyTypeId, string inputValue, int maxCount)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("propertyTypeId", propertyTypeId);
			retval.AddParameter("inputValue", inputValue);
			retval.AddParameter("maxCount", maxCount);
			return CallServiceWithAnswer<string[]>(retval);
		}

		/// <summary>
		/// Liefert alle SecurityConfigDefinitions.
		/// </summary>
		/// <returns>Alle SecurityConfigDefinitions.</returns>
		public SecurityConfigDefinitionContract[] GetSecurityConfigDefinitions(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<SecurityConfigDefinitionContract[]>(retval);
		}

		/// <summary>
		/// Erstellt ein neuer SecurityConfigDefinition.
		/// </summary>
		/// <param name="securityConfigDefinition">Der SecurityConfigDefinition.</param>
		/// <returns>Die Id des erstellten SecurityConfigDefinition.</returns>
		public string CreateSecurityConfigDefinition(string connectionId, SecurityConfigDefinitionContract securityConfigDefinition)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("securityConfigDefinition", securityConfigDefinition);
			return CallServiceWithAnswer<string>(retval);
		}

		/// <summary>
		/// Aktualisiert ein SecurityConfigDefinition.
		/// </summary>
		/// <param name="securityConfigDefinition">Der SecurityConfigDefinition, der aktualisiert werden soll.</param>
		public void UpdateSecurityConfigDefinition(string connectionId, SecurityConfigDefinitionContract securityConfigDefinition)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("securityConfigDefinition", securityConfigDefinition);
			CallServiceRaw("UpdateSecurityConfigDefinition", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht ein SecurityConfigDefinition.
		/// </summary>
		/// <param name="securityConfigDefinitionId">Die Id des SecurityConfigDefinition, das gelöscht werden soll.</param>
		public void DeleteSecurityConfigDefinition(string connectionId, string securityConfigDefinitionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("securityConfigDefinitionId", securityConfigDefinitionId);
			CallServiceRaw("DeleteSecurityConfigDefinition", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die globalen AnnotationSettings.
		/// </summary>
		/// <returns>Die globalen AnnotationSettings.</returns>
		public AnnotationSettingsContract GetAnnotationSettingsGlobal(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<AnnotationSettingsContract>(retval);
		}

		/// <summary>
		/// Aktualisiert die globalen AnnotationSettings.
		/// </summary>
		/// <param name="annotationSettings">Der AnnotationSettings, der aktualisiert werden soll.</param>
		public void SetAnnotationSettingsGlobal(string connectionId, AnnotationSettingsContract annotationSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("annotationSettings", annotationSettings);
			CallServiceRaw("SetAnnotationSettingsGlobal", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die AnnotationSettings für einen User.
		/// </summary>
		/// <param name="userId">Die UserId für den User für die Anmerkungseinstellungen geholt werden sollen.</param>
		/// <returns>Der AnnotationSettings.</returns>
		public AnnotationSettingsContract GetAnnotationSettingsForUser(string connectionId, string userId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			return CallServiceWithAnswer<AnnotationSettingsContract>(retval);
		}

		/// <summary>
		/// Aktualisiert die AnnotationSettings für einen User.
		/// </summary>
		/// <param name="annotationSettings">Der AnnotationSettings, der aktualisiert werden soll.</param>
		/// <param name="userId">Die UserId für den User für die Anmerkungseinstellungen geholt werden sollen.</param>
		public void SetAnnotationSettingsForUser(string connectionId, string userId, AnnotationSettingsContract annotationSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("userId", userId);
			retval.AddParameter("annotationSettings", annotationSettings);
			CallServiceRaw("SetAnnotationSettingsForUser", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht eine Rolle.
		/// </summary>
		/// <param name="roleId">Die Id des Rolle, die gelöscht werden soll.</param>
		public void DeleteRole(string connectionId, string roleId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("roleId", roleId);
			CallServiceRaw("DeleteRole", retval.GetJsonInput());
		}

		/// <summary>
		/// Exportiert die ePower Konfiguration inklusive Securitydaten.
		/// </summary>
		/// <returns>Die ePower Konfiguration als Zip-Datei.</returns>
		public byte[] ExportConfiguration(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<byte[]>(retval);
		}

		/// <summary>
		/// Importiert die ePower Konfiguration inklusive Securitydaten.
		/// </summary>
		/// <param name="zipFile">Die ePower Konfiguration als Zip-Datei.</param>
		public void ImportConfiguration(string connectionId, byte[] zipFile, ImportParameterContract importParameter)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("zipFile", zipFile);
			retval.AddParameter("importParameter", importParameter);
			CallServiceRaw("ImportConfiguration", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die StatisticCounterConfigurations.
		/// </summary>
		/// <returns>Statistik-Zeitreihe-Konfiguration.</returns>
		public StatisticCounterConfigurationContract[] GetStatisticCounterConfiguration(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<StatisticCounterConfigurationContract[]>(retval);
		}

		/// <summary>
		/// Aktualisiert die StatisticCounterConfiguration.
		/// </summary>
		/// <param name="configuration">Die StatisticCounterConfiguration, die aktualisiert werden soll.</param>
		public void UpdateStatisticCounterConfiguration(string connectionId, StatisticCounterConfigurationContract configuration)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("configuration", configuration);
			CallServiceRaw("UpdateStatisticCounterConfiguration", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht einen StatisticCounterConfiguration.
		/// </summary>
		/// <param name="id">Der StatisticCounterConfiguration, der gelöscht werden soll.</param>
		public void DeleteStatisticCounterConfiguration(string connectionId, long id)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("id", id);
			CallServiceRaw("DeleteStatisticCounterConfiguration", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert StatisticCounterItems.
		/// </summary>
		/// <param name="statisticCounterFilter">Der StatisticCounterFilter.</param>
		/// <returns>StatisticCounterItems.</returns>
		public StatisticCounterItemContract[] GetStatisticCounter(string connectionId, StatisticCounterFilterContract statisticCounterFilter)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("statisticCounterFilter", statisticCounterFilter);
			return CallServiceWithAnswer<StatisticCounterItemContract[]>(retval);
		}

		/// <summary>
		/// Löscht StatisticCounterItems.
		/// </summary>
		/// <param name="statisticCounterFilter">Der StatisticCounterFilter.</param>
		public void DeleteStatisticCounterItems(string connectionId, StatisticCounterFilterContract statisticCounterFilter)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("statisticCounterFilter", statisticCounterFilter);
			CallServiceRaw("DeleteStatisticCounterItems", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert StatisticCounterDescriptions.
		/// </summary>
		/// <returns>StatisticCounterDescription.</returns>
		public StatisticCounterDescriptionContract[] GetStatisticCounterDescription(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<StatisticCounterDescriptionContract[]>(retval);
		}

		/// <summary>
		/// Liefert die AuditConfiguration.
		/// </summary>
		/// <returns>Audit-Zeitreihe-Konfiguration.</returns>
		public AuditConfigurationContract GetAuditConfiguration(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<AuditConfigurationContract>(retval);
		}

		/// <summary>
		/// Aktualisiert die AuditConfiguration.
		/// </summary>
		/// <param name="auditConfiguration">Die AuditConfiguration.</param>
		public void SetAuditConfiguration(string connectionId, AuditConfigurationContract auditConfiguration)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("auditConfiguration", auditConfiguration);
			CallServiceRaw("SetAuditConfiguration", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert den Workspace.
		/// </summary>
		/// <param name="preLoadOptions">Die Optionen des Workspaces die geladen werden sollen.</param>
		/// <returns>Der Workspace.</returns>
		public WorkspaceContract GetWorkspace(string connectionId, WorkspacePreloadOptionsContract preLoadOptions)
        {
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("preLoadOptions", preLoadOptions);
			return CallServiceWithAnswer<WorkspaceContract>(retval);
		}

		/// <summary>
		/// Liefert den AdvancedProcessStore.
		/// </summary>
		/// <returns>AdvancedProcessStore.</returns>
		public AdvancedProcessStoreContract GetAdvancedProcessStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<AdvancedProcessStoreContract>(retval);
		}

		/// <summary>
		/// Aktualisiert den AdvancedProcessStore.
		/// </summary>
		/// <param name="advancedProcessStore">Der AdvancedProcessStore, der aktualisiert werden soll.</param>
		public void UpdateAdvancedProcessStore(string connectionId, AdvancedProcessStoreContract advancedProcessStore)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("advancedProcessStore", advancedProcessStore);
			CallServiceRaw("UpdateAdvancedProcessStore", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert WorkspaceSessionCountsContract.
		/// </summary>
		/// <returns>WorkspaceSessionCountsContract.</returns>
		public WorkspaceSessionCountsContract GetWorkspaceSessionCounts(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<WorkspaceSessionCountsContract>(retval);
		}

		/// <summary>
		/// Aktualisiert den BlobSettingsStore.
		/// </summary>
		/// <param name="blobSettings">Der BlobSettingsStore der aktualisiert werden soll.</param>
		public void UpdateBlobSettingsStore(string connectionId, BlobSettingsStoreContract blobSettings)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("blobSettings", blobSettings);
			CallServiceRaw("UpdateBlobSettingsStore", retval.GetJsonInput());
		}
		/// <summary>
		/// Liefert den BlobSettingsStore.
		/// </summary>
		/// <returns>Der BlobSettingsStore.</returns>
		public BlobSettingsStoreContract GetBlobSettingsStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<BlobSettingsStoreContract>(retval);
		}

		/// <summary>
		/// Liefert den AdvancedSecurityStore.
		/// </summary>
		/// <returns>Security-Store.</returns>
		public AdvancedSecurityStoreContract GetAdvancedSecurityStore(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<AdvancedSecurityStoreContract>(retval);
		}

		/// <summary>
		/// Erstellt ein neues TokenLoginProfile.
		/// </summary>
		/// <param name="profile">Das TokenLoginProfile, das erstellt werden soll.</param>
		public void CreateTokenLoginProfile(string connectionId, TokenLoginProfileContract profile)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("profile", profile);
			CallServiceRaw("CreateTokenLoginProfile", retval.GetJsonInput());
		}

		/// <summary>
		/// Löscht ein TokenLoginProfile.
		/// </summary>
		/// <param name="profileId">Die Id des TokenLoginProfile, das gelöscht werden soll.</param>
		public void DeleteTokenLoginProfile(string connectionId, string profileId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("profileId", profileId);
			CallServiceRaw("DeleteTokenLoginProfile", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert ein TokenLoginProfile.
		/// </summary>
		/// <param name="profile">Das TokenLoginProfile, das aktualisiert werden soll.</param>
		public void UpdateTokenLoginProfile(string connectionId, TokenLoginProfileContract profile)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("profile", profile);
			CallServiceRaw("UpdateTokenLoginProfile", retval.GetJsonInput());
		}

		/// <summary>
		/// Erstellt eine neue Beobachtungsliste.
		/// </summary>
		/// <param name="watchList">Die Beobachtungsliste.</param>
		/// <returns>Die erstellte Beobachtungsliste.</returns>
		public WatchListContract CreateWatchList(string connectionId, WatchListContract watchList)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("watchList", watchList);
			return CallServiceWithAnswer<WatchListContract>(retval);
		}

		/// <summary>
		/// Aktualisiert eine Beobachtungsliste.
		/// </summary>
		/// <param name="watchList">Die Beobachtungsliste, die aktualisiert werden soll.</param>
		/// <returns>Die aktualisierte Beobachtungsliste.</returns>
		public WatchListContract UpdateWatchList(string connectionId, WatchListContract watchList)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("watchList", watchList);
			return CallServiceWithAnswer<WatchListContract>(retval);
		}

		/// <summary>
		/// Löscht eine Beobachtungsliste.
		/// </summary>
		/// <param name="id">Die Id der Beobachtungsliste, die gelöscht werden soll.</param>
		public void DeleteWatchList(string connectionId, string id)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("id", id);
			CallServiceRaw("DeleteWatchList", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die Beobachtungslisten.
		/// </summary>
		/// <returns>Die Beobachtungslisten.</returns>
		public WatchListsContract GetWatchLists(string connectionId)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<WatchListsContract>(retval);
		}

		/// <summary>
		/// Aktualisiert die Rollen.
		/// </summary>
		/// <param name="roles">Die Rolle, die aktualisiert werden sollen.</param>
		public void UpdateRoles(string connectionId, RoleContract[] roles)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("roles", roles);
			CallServiceRaw("UpdateRoles", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert die User.
		/// </summary>
		/// <param name="users">Die User, die aktualisiert werden sollen.</param>
		public void UpdateUsers(string connectionId, UserContract[] users)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("users", users);
			CallServiceRaw("UpdateUsers", retval.GetJsonInput());
		}

		/// <summary>
		/// Aktualisiert die Gruppen.
		/// </summary>
		/// <param name="groups">Der Gruppen, die aktualisiert werden sollen.</param>
		public void UpdateGroups(string connectionId, GroupContract[] groups)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("groups", groups);
			CallServiceRaw("UpdateGroups", retval.GetJsonInput());
		}

		/// <summary>
		/// aktualisiert die Schutzdomänen.
		/// </summary>
		/// <param name="protectionDomains">Die Schutzdomäne, die aktualisiert werden sollen.</param>
		public void UpdateProtectionDomains(string connectionId, ProtectionDomainContract[] protectionDomains)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("protectionDomains", protectionDomains);
			CallServiceRaw("UpdateProtectionDomains", retval.GetJsonInput());
		}

		/// <summary>
		/// Liefert die effektive Rechte eines Objekts für die aktuelle Session.
		/// </summary>
		/// <param name="objectType">Der Type des Objekts mögliche Werte Element und Folder.</param>
		/// <param name="elementId">Die Objekt-Id des Objekts.</param>
		/// <param name="subjectIds">Die Ids der Subjects für die die Prüfung gemacht werden soll.</param>
		/// <returns>Die effektive Rechte.</returns>
		public EffectiveResultContract GetEffectiveAllowedAccess(string connectionId, string objectType, string elementId, string[] subjectIds)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("objectType", objectType);
			retval.AddParameter("elementId", elementId);
			retval.AddParameter("subjectIds", subjectIds);
			return CallServiceWithAnswer<EffectiveResultContract>(retval);
		}

		/// <summary>
		/// Liefert die effektive Rechte einen Ordner für die aktuelle Session.
		/// </summary>
		/// <param name="objectType">Der Type des Objekts mögliche Werte Element und Folder.</param>
		/// <param name="folderPath">Der Ordnerpfad.</param>
		/// <param name="subjectIds">Die Ids der Subjects für die die Prüfung gemacht werden soll.</param>
		/// <returns>Die effektive Rechte.</returns>
		public EffectiveResultContract GetEffectiveAllowedAccessFolder(string connectionId, string objectType, FolderPathContract folderPath, string[] subjectIds)
		{
			MethodParameter retval = new MethodParameter(MethodInfo.GetCurrentMethod());
			retval.AddParameter("connectionId", connectionId);
			retval.AddParameter("objectType", objectType);
			retval.AddParameter("folderPath", folderPath);
			retval.AddParameter("subjectIds", subjectIds);
			return CallServiceWithAnswer<EffectiveResultContract>(retval);
		}
	}
}
