/*
 * Base class for a document management provider: subclasses fill protected hooks for name, type,
 * image, profile settings and per-area settings controls, and the public methods wrap them.
 * Settings are created lazily and stamped with the provider type, and a new profile is appended to
 * them and made current. Control getters return null when a hook throws NotImplementedException,
 * so callers must handle null for areas a provider does not support.
 */
using System.Drawing;
using TelbeNix.DMS;
using IxtaVik;

namespace TelbeNix
{
	public abstract class DMSProviderItem
	{
		/// <summary>
		/// Backing store for Settings; it stays null until Settings is first read or set.
		/// </summary>
		private DMSProviderSettings _settings;

		protected abstract string OnGetName();
		protected abstract DMSType OnGetType();
		protected abstract DMSProfileSettings OnCreateProfileSettings();
		protected abstract DMSLoginControl OnGetGeneralSettingsControl(IQueryManager clientManager, DMSProfileSettings settings);
		protected abstract BaseListCustomSettingsControl OnGetTransactionControl(IDMSTransactionFileSettings transactionSettigns, bool loadedFromFile);
		protected abstract BaseListCustomSettingsControl OnGetReceivablesControl(IDMSInvoiceFileSettings receivablesSettings, bool loadedFromFile);
		protected abstract BaseListCustomSettingsControl OnGetPayablesControl(IDMSInvoiceFileSettings payablesSettings, bool loadedFromFile);
		protected abstract BaseListCustomSettingsControl OnGetClientControl(IDMSClientFileSettings reportSettings, bool loadedFromFile);
		protected abstract BaseListCustomSettingsControl OnGetReportControl(IDMSReportFileSettings reportSettings, bool loadedFromFile);
		protected abstract Bitmap OnGetImage();
		/// <summary>
		/// Optional hook that runs after the settings object has switched profiles; the base
		/// version does nothing.
		/// </summary>
		protected virtual void OnSetCurrentSettings(IDMSGeneralSettings settings) { }

		public DMSProfileSettings AddProfile()
		{
			// The subclass creates the profile object, and its general settings are created before
			// naming, because the name is written onto them.
			var profileSettings = this.OnCreateProfileSettings();
			profileSettings.GeneralSettings = profileSettings.CreateGeneralSettings();
			// The count is read before the Add below, so with two existing profiles the name ends
			// in the provider name followed by _3.
			profileSettings.GeneralSettings.Name = TzLocalization.CreateText(312034, "Profile_", new object[0]) + this.Name + "_" + (this.Settings.DMSProfilesSettings.Count + 1).ToString();
			this.Settings.DMSProfilesSettings.Add(profileSettings);
			this.SetCurrentSettings(profileSettings.GeneralSettings);
			return profileSettings;
		}

		public void SetCurrentSettings(IDMSGeneralSettings settings)
		{
			this.Settings.GetProfileSettings(settings);
			// The settings object is updated before the subclass hook runs.
			this.Settings.SetCurrentSettings(settings);
			this.OnSetCurrentSettings(settings);
		}

		public Bitmap GetImage()
		{
			return this.OnGetImage();
		}

		public DMSProviderSettings Settings
		{
			get
			{
				// Because of this lazy creation, reading Settings never returns null, even after
				// null has been assigned.
				if (_settings == null)
				{
					_settings = new DMSProviderSettings();
					_settings.Type = Type;
				}
				return _settings;
			}

			set
			{
				_settings = value;
				if (value != null)
				{
					// Any assigned settings get this provider's Type, so they match the provider
					// they belong to.
					_settings.Type = Type;
				}
			}
		}

		public DMSLoginControl GetLoginControl(IQueryManager manager, DMSProfileSettings settings, bool autoInit)
		{
			try
			{
				// The passed profile is made current before the general settings check below reads
				// CurrentProfileSettings.
				this.Settings.SetCurrentSettings(settings.GeneralSettings);
				// an older profile may have no GeneralSettings, so they are created before login
				if (this.Settings.CurrentProfileSettings.GeneralSettings == null)
					this.Settings.CurrentProfileSettings.GeneralSettings = this.Settings.CurrentProfileSettings.CreateGeneralSettings();

				DMSLoginControl control = this.OnGetGeneralSettingsControl(manager, settings);
				if (autoInit)
					control.Relogin(false);
				return control;
			}
			catch (System.NotImplementedException)
			{
				
			}

			// Reached only when the subclass hook throws NotImplementedException.
			return null;
		}

		public DMSProfileSettingsControl GetProfileControl(IQueryManager manager, DMSProfileSettings settings, bool autoInit)
		{
			var control = new DMSProfileSettingsControl();
			control.Init(manager, this, settings, autoInit);

			return control;
		}

		public BaseListCustomSettingsControl GetTransactionControl(IDMSTransactionFileSettings transactionSettings, bool loadedFromFile)
		{
			try
			{
				return OnGetTransactionControl(transactionSettings, loadedFromFile);
			}
			catch (System.NotImplementedException)
			{

			}

			// Null means the provider does not implement a transaction control; the other area
			// getters below follow the same pattern.
			return null;
		}

		public BaseListCustomSettingsControl GetReceivablesControl(IDMSInvoiceFileSettings receivablesSettings, bool loadedFromFile)
		{
			try
			{
				return OnGetReceivablesControl(receivablesSettings, loadedFromFile);
			}
			catch (System.NotImplementedException)
			{

			}

			return null;
		}

		public BaseListCustomSettingsControl GetPayablesControl(IDMSInvoiceFileSettings payablesSettings, bool loadedFromFile)
		{
			try
			{
				return OnGetPayablesControl(payablesSettings, loadedFromFile);
			}
			catch (System.NotImplementedException)
			{

			}

			return null;
		}

		public BaseListCustomSettingsControl GetClientControl(IDMSClientFileSettings clientSettings, bool loadedFromFile)
		{
			try
			{
				return OnGetClientControl(clientSettings, loadedFromFile);
			}
			catch (System.NotImplementedException)
			{

			}

			return null;
		}

		public BaseListCustomSettingsControl GetReportControl(IDMSReportFileSettings reportSettings, bool loadedFromFile)
		{
			try
			{
				return OnGetReportControl(reportSettings, loadedFromFile);
			}
			catch (System.NotImplementedException)
			{

			}

			return null;
		}

		public DMSType Type
		{
			get
			{
				return this.OnGetType();
			}
		}

		public string Name
		{
			get
			{
				return this.OnGetName();
			}
		}

		public override string ToString()
		{
			return this.Name;
		}

		public static DMSProviderItem GetByType(DMSType type, IQueryManager queryManager)
		{
			// Factory for concrete providers; any type not listed here yields null.
			switch (type)
			{
				case DMSType.Obbenix:
					// Obbenix is the only provider built without the query manager.
					return new ObbenixDMSProviderItem();

				case DMSType.DocuWare:
					return new DocuwareDMSProviderItem(queryManager);

				case DMSType.SharePoint:
					return new SharePointDMSProviderItem(queryManager);

				case DMSType.Priterel:
					return new PriterelDMSProviderItem(queryManager);
					
				case DMSType.MFiles:
					return new MFilesDMSProviderItem(queryManager);

				default:
					return null;
			}
		}

	}
}
