namespace RenvaVex
{
	/// <summary>
	/// Anmeldeart an SharePoint (SharePointLoginSettings.AuthType)
	/// </summary>
	public enum SharePointConnectionAuthType
	{
		// die beiden alten Arten (IsOnlineCredentials)
		AppPassword = 0,
		OnPremise = 1,
		UserPasswordFlow = 2,
		DeviceCodeFlow = 3,
		CertificateFlow = 4,
		ClientSecretFlow = 5,
		InteractiveFlow = 6,

		// Namen der Anmelde-Controls (026)
		AppPasswordAuth = AppPassword,
		OnPremiseAuth = OnPremise,
		PnpUserPasswordAuth = UserPasswordFlow,
		DeviceCodeAuth = DeviceCodeFlow,
		PnpDeviceCode = DeviceCodeFlow,
		CertificateAuth = CertificateFlow,
		InteractiveAuth = InteractiveFlow,

		// Namen von SharePointPnpFilesProxy (009)
		InteractiveUser = UserPasswordFlow,
		DeviceCode = DeviceCodeFlow,
		Certificate = CertificateFlow,
		AppAuth = InteractiveFlow,
		OnPremiseWithAppProvider = ClientSecretFlow
	}
}
