/*
 * Keeps a list of DMS provider items built from a serialized settings string, where each item
 * holds provider settings carrying a list of profiles. The list can be written back to a string.
 * ResetSettings rebuilds the list, and Activate, InActivate and DeleteProfile change it. The
 * lookup properties search every provider for the one that carries transaction, client,
 * receivables or payables settings. Those lookups use Single/SingleOrDefault, so they throw when
 * two providers carry the same kind; the Is...SettingsCorrect properties check for that case.
 * ActivateSettings first deactivates the active setting of the same kind, then activates the new
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaVex;
using IxtaVik;

namespace TelbeNix
{
	public class DMSManager
	{
		/// <summary>
		/// Every instance starts from ResetSettings, so Providers is never null after construction,
		/// even when settings is omitted.
		/// </summary>
		public DMSManager(string settings = null)
		{
			this.ResetSettings(settings);
		}

		// In dieses Schema gebracht: die Mandantenzeile hat keine DMS-Schalter je Ablageart (Vorlagen, Mandant,
		// Kreditoren, Debitoren) und keinen Nur-Lese-Schalter. "DMS aktiviert" ist das berechnete Feld isDMSUsed
		// der Mandantenzeile (DMS-Anbieter des Mandanten oder Schalter des Benutzers); welche Ablagen aktiv sind,
		// sagen die Profile der DMS-Einstellungen (TransactionSettings, ClientSettings, ...).
		public static bool IsDMSActivated(TzDataRow clientRow)
		{
			return clientRow[TzClientFrnFilter.isDMSUsed].BooleanValue;
		}

		// In dieses Schema gebracht: nur lesend ist der Mandant für einen Benutzer, der den DMS-Viewer hat, aber
		// kein DMS (Zeile des Benutzers zum Mandanten, UserClient).
		public static bool IsDMSReadOnly(TzDataRow clientRow)
		{
			// Both flags are read from the passed row, so the row must carry the UserClient
			// columns, not only the client columns.
			return clientRow[TzUserClientFilter.useDMSViewer].BooleanValue &&
				!clientRow[TzUserClientFilter.useDMS].BooleanValue;
		}

		/// <summary>
		/// ResetSettings assigns a new list, so a reference to Providers taken before a reset no
		/// longer reflects the manager's state.
		/// </summary>
		public List<DMSProviderItem> Providers { get; private set; }

		/// <summary>
		/// Goes through GetProvider's SingleOrDefault, so it throws rather than returning when two
		/// providers share the same type.
		/// </summary>
		public bool IsActive(DMSType dmsType)
		{
			return this.GetProvider(dmsType) != null;
		}

		public void ResetSettings(string settings)
		{
			// The old providers are dropped before loading, so a reset replaces the state instead
			// of merging into it.
			this.Providers = new List<DMSProviderItem>();

			DMSManagerSettings dmsSettings = Settings.Deserialize<DMSManagerSettings>(settings);
			// A null deserialization result falls back to an empty DMSManagerSettings, which keeps
			// the loop below from failing.
			if (dmsSettings == null)
				dmsSettings = new DMSManagerSettings();

			// Each stored provider settings object is passed as a whole to Activate, which becomes
			// the Settings of the matching item.
			foreach (var current in dmsSettings.DMSProviderSettings)
				this.Activate(current.Type, current);
		}

		public void Activate(DMSType dmsType, DMSProfileSettings settings = null)
		{
			// With a profile, the profile's DocumentProviderType picks the existing provider that
			// receives it. Without one, dmsType is used. A missing item is still created from
			// dmsType.
			var type = settings == null ? dmsType : settings.DocumentProviderType;
			var item = this.Providers.Where((DMSProviderItem p) => (p.Type == type)).SingleOrDefault();
			if (item == null)
			{
				item = DMSProviderItem.GetByType(dmsType);
				this.Providers.Add(item);
			}
			// The profile is appended without checking its ID, so adding the same profile twice
			// makes later ID lookups through SingleOrDefault/Single throw.
			if (settings != null)
				item.Settings.DMSProfilesSettings.Add(settings);
		}

		public void Activate(DMSType dmsType, DMSProviderSettings settings)
		{
			// The settings' own Type picks the provider when settings are given. With null
			// settings, this only ensures a provider of dmsType exists.
			var type = settings == null ? dmsType : settings.Type;
			var item = this.Providers.Where((DMSProviderItem p) => (p.Type == type)).SingleOrDefault();
			if (item == null)
			{
				item = DMSProviderItem.GetByType(dmsType);
				this.Providers.Add(item);
			}
			// Replaces the item's whole Settings, discarding any profiles added earlier through
			// the other overload.
			if (settings != null)
				item.Settings = settings;
		}

		/// <summary>
		/// Removing a type that has no provider does nothing.
		/// </summary>
		public void InActivate(DMSType dmsType)
		{
			DMSProviderItem dMSProviderItem = this.Providers.Where((DMSProviderItem p) => p.Type == dmsType).SingleOrDefault();
			if (dMSProviderItem != null)
				this.Providers.Remove(dMSProviderItem);
		}

		/// <summary>
		/// Writes one provider settings entry per provider in list order, the shape ResetSettings
		/// reads back.
		/// </summary>
		public string GetDMSManagerSettings()
		{
			DMSManagerSettings dMSManagerSettings = new DMSManagerSettings();
			foreach (var current in this.Providers)
				dMSManagerSettings.DMSProviderSettings.Add(current.Settings);
			
			return Settings.Serialize<DMSManagerSettings>(dMSManagerSettings);
		}

		/// <summary>
		/// Combines the provider types as flags; for example, providers of types A and B give A |
		/// B, and an empty list gives None.
		/// </summary>
		public DMSType GetProviderTypes()
		{
			var dMSType = DMSType.None;
			foreach (var current in this.Providers)
				dMSType |= current.Type;
			
			return dMSType;
		}

		/// <summary>
		/// Uses FirstOrDefault, so unlike TransactionProfile and TransactionSettings it does not
		/// throw when several providers carry transaction settings.
		/// </summary>
		public bool IsTransactionSettingsExists
		{
			get
			{
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.TransactionSettings != null).FirstOrDefault();
				return dmsSettings != null;
			}
		}

		public DMSProfileSettings TransactionProfile
		{
			get
			{
				// Works in two steps: find the only provider with transaction settings, then the
				// only profile inside it with transaction settings. The inner Single throws if
				// that provider has none or several such profiles.
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.TransactionSettings != null).SingleOrDefault();
				if (dmsSettings != null)
					return dmsSettings.Settings.DMSProfilesSettings.Single((DMSProfileSettings ps) => ps.TransactionSettings != null);

				return null;
			}
		}

		public DMSProfileSettings ClientProfile
		{
			get
			{
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.ClientSettings != null).SingleOrDefault();
				if (dmsSettings != null)
					return dmsSettings.Settings.DMSProfilesSettings.Single((DMSProfileSettings ps) => ps.ClientSettings != null);

				return null;
			}
		}

		/// <summary>
		/// Same two-step lookup as TransactionProfile, applied to receivables settings.
		/// </summary>
		public DMSProfileSettings ReceivalesProfile
		{
			get
			{
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.ReceivablesSettings != null).SingleOrDefault();
				if (dmsSettings != null)
					return dmsSettings.Settings.DMSProfilesSettings.Single((DMSProfileSettings ps) => ps.ReceivablesSettings != null);

				return null;

			}
		}

		public DMSProfileSettings PayablesProfile
		{
			get
			{
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.PayablesSettings != null).SingleOrDefault();
				if (dmsSettings != null)
					return dmsSettings.Settings.DMSProfilesSettings.Single((DMSProfileSettings ps) => ps.PayablesSettings != null);

				return null;
			}
		}

		public IDMSTransactionFileSettings TransactionSettings
		{
			get
			{
				// Returns the provider-level setting, not the profile that holds it. Throws when
				// more than one provider carries transaction settings.
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.TransactionSettings != null).SingleOrDefault() as DMSProviderItem;
				if (dmsSettings != null)
					return dmsSettings.Settings.TransactionSettings;

				return null;
			}
		}

		public IDMSInvoiceFileSettings ReceivablesSettings
		{
			get
			{
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.ReceivablesSettings != null).SingleOrDefault() as DMSProviderItem;
				if (dmsSettings != null)
					return dmsSettings.Settings.ReceivablesSettings;

				return null;
			}
		}

		public IDMSInvoiceFileSettings PayablesSettings
		{
			get
			{
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.PayablesSettings != null).SingleOrDefault() as DMSProviderItem;
				if (dmsSettings != null)
					return dmsSettings.Settings.PayablesSettings;
				return null;
			}
		}

		public IDMSClientFileSettings ClientSettings
		{
			get
			{
				var dmsSettings = Providers.Where((DMSProviderItem p) => p.Settings.ClientSettings != null).SingleOrDefault() as DMSProviderItem;
				if (dmsSettings != null)
					return dmsSettings.Settings.ClientSettings;

				return null;
			}
		}

		/// <summary>
		/// True for zero or one provider, the only counts for which the SingleOrDefault-based
		/// getters return without throwing.
		/// </summary>
		public bool IsTransactionSettingsCorrect
		{
			get
			{
				return Providers.Count((DMSProviderItem p) => p.Settings.TransactionSettings != null) <= 1;
			}
		}

		public bool IsClientSettingsCorrect
		{
			get
			{
				return Providers.Count((DMSProviderItem p) => p.Settings.ClientSettings != null) <= 1;
			}
		}

		public bool IsReceivablesSettingsCorrect
		{
			get
			{
				return Providers.Count((DMSProviderItem p) => p.Settings.ReceivablesSettings != null) <= 1;
			}
		}

		public bool IsPayablesSettingsCorrect
		{
			get
			{
				return Providers.Count((DMSProviderItem p) => p.Settings.PayablesSettings != null) <= 1;
			}
		}

		/// <summary>
		/// Like IsTransactionSettingsExists, this is safe to call even when
		/// IsReceivablesSettingsCorrect is false.
		/// </summary>
		public bool IsReceivablesSettingsExists
		{
			get
			{
				var result = Providers.Where((DMSProviderItem p) => p.Settings.ReceivablesSettings != null).FirstOrDefault();
				return result != null;
			}
		}

		public bool IsPayablesSettingsExists
		{
			get
			{
				var result = Providers.Where((DMSProviderItem p) => p.Settings.PayablesSettings != null).FirstOrDefault();
				return result != null;
			}
		}

		public bool IsClientSettingsExists
		{
			get
			{
				var result = Providers.Where((DMSProviderItem p) => p.Settings.ClientSettings != null).FirstOrDefault();
				return result != null;
			}
		}

		public DMSProfileSettings GetProfile(IDMSGeneralSettings settings)
		{
			return this.GetProfile(settings.ID);
		}

		public DMSProfileSettings GetProfile(IDMSFileSettings settings)
		{
			return this.GetProfile(settings.ProfileID);
		}

		/// <summary>
		/// Throws when no provider, or more than one provider, holds a profile with this ID, or
		/// when one provider holds the ID twice. GetGeneralSettings(Guid) returns null in the first
		/// case instead.
		/// </summary>
		public DMSProfileSettings GetProfile(Guid ID)
		{
			return Providers.Single((DMSProviderItem p) => p.Settings.DMSProfilesSettings.SingleOrDefault((DMSProfileSettings ps) => ps.ID == ID) != null)
				.Settings.DMSProfilesSettings.Single((DMSProfileSettings pf) => pf.ID == ID);
		}

		public DMSProviderItem GetProvider(DMSType type)
		{
			return Providers.Where((DMSProviderItem p) => p.Type == type).SingleOrDefault();
		}

		/// <summary>
		/// Resolves the owner through the setting's ProfileID, so the setting must belong to a
		/// profile that is still listed; otherwise Single throws.
		/// </summary>
		public DMSProviderItem GetProvider(IDMSFileSettings settings)
		{
			return Providers.Single((DMSProviderItem p) => p.Settings.DMSProfilesSettings.SingleOrDefault((DMSProfileSettings ps) => ps.ID == settings.ProfileID) != null);
		}

		public DMSProviderItem GetProvider(DMSProfileSettings profile)
		{
			return Providers.Single((DMSProviderItem p) => p.Settings.DMSProfilesSettings.SingleOrDefault((DMSProfileSettings ps) => ps.ID == profile.ID) != null);
		}

		public DMSProviderItem GetProvider(IDMSGeneralSettings settings)
		{
			return Providers.Single((DMSProviderItem p) => p.Settings.DMSProfilesSettings.SingleOrDefault((DMSProfileSettings ps) => ps.ID == settings.ID) != null);
		}

		/// <summary>
		/// Removes the profile by equality from its provider. When the provider's last profile
		/// goes, the provider is removed too, so IsActive and GetProviderTypes stop reporting its
		/// type.
		/// </summary>
		public void DeleteProfile(DMSProfileSettings profile)
		{
			DMSProviderItem provider = GetProvider(profile);
			provider.Settings.DMSProfilesSettings.Remove(profile);
			if (provider.Settings.DMSProfilesSettings.Count == 0)
				Providers.Remove(provider);
		}

		public IDMSGeneralSettings GetGeneralSettings(Guid ID)
		{
			// SingleOrDefault makes an unknown ID return null, but a profile ID found in two
			// providers still throws.
			var provider = Providers.SingleOrDefault((DMSProviderItem p) => p.Settings.DMSProfilesSettings.SingleOrDefault((DMSProfileSettings ps) => ps.ID == ID) != null);
			if (provider != null)
				return provider.Settings.DMSProfilesSettings.Single((DMSProfileSettings ps) => ps.ID == ID).GeneralSettings;

			return null;
		}

		public IDMSGeneralSettings GetGeneralSettings(IDMSFileSettings settings)
		{
			return this.GetGeneralSettings(settings.ProfileID);
		}

		/// <summary>
		/// Lazy iterator: Providers is read when enumeration starts, not when the method is called,
		/// so changes in between are seen.
		/// </summary>
		public IEnumerable<IDMSReportFileSettings> GetReportSettings()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetReportSettings())
					yield return setting;
			}
		}

		/// <summary>
		/// Stops at the first report setting found instead of collecting all of them.
		/// </summary>
		public bool IsReportSettingsExists()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetReportSettings())
					return true;
			}

			return false;
		}

		public IEnumerable<IDMSReportFileSettings> GetInactiveReportSettings()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetInactiveReportSettings())
					yield return setting;
			}
		}

		public IEnumerable<IDMSTransactionFileSettings> GetInactiveTransactionSettings()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetInactiveTransactionSettings())
					yield return setting;
			}
		}

		public IEnumerable<IDMSInvoiceFileSettings> GetInactivePayablesSettings()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetInactivePayablesSettings())
					yield return setting;
			}
		}

		public IEnumerable<IDMSClientFileSettings> GetInactiveClientSettings()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetInactiveClientSettings())
					yield return setting;
			}
		}

		public IEnumerable<IDMSInvoiceFileSettings> GetInactiveReceivablesSettings()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetInactiveReceivablesSettings())
					yield return setting;
			}
		}

		public IEnumerable<IDMSGeneralSettings> GetGeneralSettings()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.GetGeneralSettings())
					yield return setting;
			}
		}

		public IEnumerable<DMSProfileSettings> GetProfiles()
		{
			foreach (DMSProviderItem item in Providers)
			{
				foreach (var setting in item.Settings.DMSProfilesSettings)
					yield return setting;
			}
		}

		/// <summary>
		/// Searches in a fixed order: active client, transaction, receivables and payables
		/// settings, then active reports, then the inactive kinds. It returns null when nothing
		/// matches. Each property getter reruns its Providers query and throws when a kind is held
		/// by several providers.
		/// </summary>
		public IDMSFileSettings FindSettings(Guid ID)
		{
			if (this.ClientSettings != null && this.ClientSettings.ID == ID)
				return this.ClientSettings;

			if (this.TransactionSettings != null && this.TransactionSettings.ID == ID)
				return this.TransactionSettings;

			if (this.ReceivablesSettings != null && this.ReceivablesSettings.ID == ID)
				return this.ReceivablesSettings;

			if (this.PayablesSettings != null && this.PayablesSettings.ID == ID)
				return this.PayablesSettings;

			// SingleOrDefault throws if the same ID occurs twice among the report settings, rather
			// than returning the first one.
			IDMSFileSettings fileSettings = this.GetReportSettings().SingleOrDefault((IDMSReportFileSettings s) => s.ID == ID);
			if (fileSettings != null)
				return fileSettings;

			fileSettings = this.GetInactiveTransactionSettings().SingleOrDefault((IDMSTransactionFileSettings s) => s.ID == ID);

			if (fileSettings != null)
				return fileSettings;

			fileSettings = this.GetInactivePayablesSettings().SingleOrDefault((IDMSInvoiceFileSettings s) => s.ID == ID);
			if (fileSettings != null)
				return fileSettings;

			fileSettings = this.GetInactiveReceivablesSettings().SingleOrDefault((IDMSInvoiceFileSettings s) => s.ID == ID);
			if (fileSettings != null)
				return fileSettings;

			fileSettings = this.GetInactiveReportSettings().SingleOrDefault((IDMSReportFileSettings s) => s.ID == ID);
			if (fileSettings != null)
				return fileSettings;

			fileSettings = this.GetInactiveClientSettings().SingleOrDefault((IDMSClientFileSettings s) => s.ID == ID);
			if (fileSettings != null)
				return fileSettings;

			return null;
		}

		internal void DeleteSetting(IDMSFileSettings settings)
		{
			// The owning profile is found through settings.ProfileID, and that profile performs
			// the removal.
			this.GetProfile(settings).DeleteSettings(settings);
		}

		internal IDMSFileSettings DeactivateSettings(IDMSFileSettings settings)
		{
			// Returns the argument unchanged, so ActivateSettings can hand the deactivated setting
			// back to its caller.
			var fileSettings = GetProfile(settings);
			fileSettings.DeactivateSettings(settings);

			return settings;
		}

		internal IDMSFileSettings ActivateSettings(IDMSFileSettings settings)
		{
			// Returns the setting that was deactivated, or null if nothing of the same kind was
			// active. For example, activating a payables setting (PersonRole Provider) while
			// payables setting P is active deactivates P, activates the new one and returns P.
			IDMSFileSettings dmsFileSettings = null;

			// The profile is resolved before any deactivation, so the target profile is fixed even
			// if deactivation changes the lookups below.
			var profile = this.GetProfile(settings);

			if (settings is IDMSTransactionFileSettings && TransactionSettings != null)
				dmsFileSettings = DeactivateSettings(TransactionSettings);

			if (settings is IDMSInvoiceFileSettings && (settings as IDMSInvoiceFileSettings).PersonRole == TzPersonRole.Receiver && ReceivablesSettings != null)
				dmsFileSettings = DeactivateSettings(ReceivablesSettings);

			if (settings is IDMSInvoiceFileSettings && (settings as IDMSInvoiceFileSettings).PersonRole == TzPersonRole.Provider && PayablesSettings != null)
				dmsFileSettings = DeactivateSettings(PayablesSettings);

			if (settings is IDMSClientFileSettings && ClientSettings != null)
				dmsFileSettings = DeactivateSettings(ClientSettings);

			// Runs after the deactivation above. If settings is already the active one, it is
			// deactivated first and then activated again.
			profile.ActivateSettings(settings);

			return dmsFileSettings;
		}

		public bool HasAnyStorage
		{
			get
			{
				// True when any of the four active kinds exists or at least one report setting is
				// present. Each check can throw when a kind is held by several providers.
				return this.ClientSettings != null ||
						this.TransactionSettings != null ||
						this.PayablesSettings != null ||
						this.ReceivablesSettings != null ||
						this.GetReportSettings().Any();
			}
		}
	}
}
