/*
 * Holds one document-provider profile: a general settings object that supplies the profile's ID
 * and name, at most one active client, transaction, receivables and payables file setting, a list
 * of active report settings, and a parallel inactive list for each kind. Concrete subclasses
 * supply the real setting types through the OnCreate hooks, and the Create wrappers stamp each new
 * object with this profile's ID and, for invoices, the person role. FilesSettingsToXML flattens
 * the active settings into one serialized list, and FilesSettingsFromXML clears and rebuilds them
 * from such a list. DeleteSettings, DeactivateSettings and ActivateSettings move settings between
 * the active slots and the inactive lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaVex;

namespace TelbeNix
{
    public abstract class DMSProfileSettings : Settings
    {
        /// <summary>
        /// Backing fields for the two invoice properties, which stamp RECV or PAYB on the stored
        /// object every time it is set or read.
        /// </summary>
        private IDMSInvoiceFileSettings _receivablesSettings;
        private IDMSInvoiceFileSettings _payablesSettings;

        /// <summary>
        /// Subclass hooks that return new concrete setting objects; besides the Create wrappers,
        /// FilesSettingsFromXML calls them to learn which exact runtime type each kind of entry
        /// must have.
        /// </summary>
        abstract protected IDMSGeneralSettings OnCreateGeneralSettings();
        abstract protected IDMSTransactionFileSettings OnCreateTransactionSettings();
        abstract protected IDMSInvoiceFileSettings OnCreateReceivablesSettings();
        abstract protected IDMSInvoiceFileSettings OnCreatePayablesSettings();
        abstract protected IDMSClientFileSettings OnCreateClientSettings();
        abstract protected IDMSReportFileSettings OnCreateReportSettings();
        abstract protected IDMSFileSettings OnCreateFileSettings();

        public DMSProfileSettings()
        {
            // GeneralSettings is created first because ID reads it; the transaction, client,
            // receivables and payables slots stay null until assigned, while every list starts
            // empty.
            this.GeneralSettings = this.CreateGeneralSettings();
            this.ReportSettings = new SettingsList<IDMSReportFileSettings>();
            this.InactiveTransactionSettings = new SettingsList<IDMSTransactionFileSettings>();
            this.InactiveReceivablesSettings = new SettingsList<IDMSInvoiceFileSettings>();
            this.InactivePayablesSettings = new SettingsList<IDMSInvoiceFileSettings>();
            this.InactiveClientSettings = new SettingsList<IDMSClientFileSettings>();
            this.InactiveReportSettings = new SettingsList<IDMSReportFileSettings>();
        }

        /// <summary>
        /// Stored on its own and not tied to GeneralSettings, so it can differ from
        /// DMSSProviderType below.
        /// </summary>
        public DMSType DocumentProviderType { get; set; }

        public IDMSGeneralSettings GeneralSettings { get; set; }
        public IDMSTransactionFileSettings TransactionSettings { get; set; }
        /// <summary>
        /// Reading re-applies RECV, so even if the stored object's role was changed elsewhere,
        /// callers of this property always see RECV; a null slot is returned as null.
        /// </summary>
        public IDMSInvoiceFileSettings ReceivablesSettings
        {
            get
            {
                if (_receivablesSettings != null)
                {
                    _receivablesSettings.PersonRole = IxtaVik.TzPersonRole.RECV;
                }

                return _receivablesSettings;
            }

            set
            {
                _receivablesSettings = value;
                if (_receivablesSettings != null)
                {
                    _receivablesSettings.PersonRole = IxtaVik.TzPersonRole.RECV;
                }
            }
        }
        /// <summary>
        /// Same pattern as ReceivablesSettings, but forcing PAYB on every read and write.
        /// </summary>
        public IDMSInvoiceFileSettings PayablesSettings
        {
            get
            {
                if (_payablesSettings != null)
                {
                    _payablesSettings.PersonRole = IxtaVik.TzPersonRole.PAYB;
                }

                return _payablesSettings;
            }

            set
            {
                _payablesSettings = value;
                if (_payablesSettings != null)
                {
                    _payablesSettings.PersonRole = IxtaVik.TzPersonRole.PAYB;
                }
            }
        }
        public IDMSClientFileSettings ClientSettings { get; set; }
        public SettingsList<IDMSReportFileSettings> ReportSettings { get; set; }

        public SettingsList<IDMSTransactionFileSettings> InactiveTransactionSettings { get; set; }
        public SettingsList<IDMSInvoiceFileSettings> InactiveReceivablesSettings { get; set; }
        public SettingsList<IDMSInvoiceFileSettings> InactivePayablesSettings { get; set; }
        public SettingsList<IDMSClientFileSettings> InactiveClientSettings { get; set; }
        public SettingsList<IDMSReportFileSettings> InactiveReportSettings { get; set; }

        /// <summary>
        /// Each call gets a fresh Guid; assigning the result to GeneralSettings changes ID, and
        /// file settings created earlier keep the old ProfileID.
        /// </summary>
        public IDMSGeneralSettings CreateGeneralSettings()
        {
            var settings = this.OnCreateGeneralSettings();
            settings.ID = Guid.NewGuid();
            return settings;
        }

        /// <summary>
        /// ProfileID comes from ID, which reads GeneralSettings, so GeneralSettings must be
        /// non-null here.
        /// </summary>
        public IDMSTransactionFileSettings CreateTransactionSettings()
        {
            var settings = this.OnCreateTransactionSettings();
            settings.ProfileID = ID;

            return settings;
        }

        /// <summary>
        /// The role is set here and again by the ReceivablesSettings setter if the result is later
        /// assigned there.
        /// </summary>
        public IDMSInvoiceFileSettings CreateReceivablesSettings()
        {
            var settings = this.OnCreateReceivablesSettings();
            settings.ProfileID = ID;
            settings.PersonRole = IxtaVik.TzPersonRole.RECV;

            return settings;
        }

        public IDMSInvoiceFileSettings CreatePayablesSettings()
        {
            var settings = this.OnCreatePayablesSettings();
            settings.ProfileID = ID;
            settings.PersonRole = IxtaVik.TzPersonRole.PAYB;

            return settings;
        }

        public IDMSClientFileSettings CreateClientSettings()
        {
            var settings = this.OnCreateClientSettings();
            settings.ProfileID = ID;

            return settings;
        }

        public IDMSReportFileSettings CreateReportSettings()
        {
            var settings = this.OnCreateReportSettings();
            settings.ProfileID = ID;

            return settings;
        }

        /// <summary>
        /// Unlike the other Create methods, this one leaves ProfileID as the hook returned it.
        /// </summary>
        public IDMSFileSettings CreateFileSettings()
        {
            return this.OnCreateFileSettings();
        }

        /// <summary>
        /// Entries are collected in a fixed order: client, transaction, receivables, payables, then
        /// every report; null slots are skipped, so a profile with only a client and two reports
        /// yields a three-entry list. Inactive settings are never written.
        /// </summary>
        public string FilesSettingsToXML()
        {
            var settings = new SettingsList<IDMSFileSettings>();

            if(this.ClientSettings!=null)
            {
                settings.Add(this.ClientSettings);
            }
            if (this.TransactionSettings != null)
            {
                settings.Add(this.TransactionSettings);
            }
            if (this.ReceivablesSettings != null)
            {
                settings.Add(this.ReceivablesSettings);
            }
            if (this.PayablesSettings != null)
            {
                settings.Add(this.PayablesSettings);
            }
            settings.AddRange(this.ReportSettings);

            return Settings.Serialize<SettingsList<IDMSFileSettings>>(settings);
        }

        /// <summary>
        /// The active slots and report list are cleared first, so the result reflects only the XML;
        /// the inactive lists are left untouched. If an entry throws partway, the profile keeps
        /// only the entries processed before it.
        /// </summary>
        public void FilesSettingsFromXML(string xml)
        {
            ClientSettings = null;
            TransactionSettings = null;
            ReceivablesSettings = null;
            PayablesSettings = null;
            ReportSettings.Clear();

            var settings = Settings.Deserialize<SettingsList<IDMSFileSettings>>(xml);
            foreach (var fileSettings in settings)
            {
                // Every loaded entry is rebound to this profile, whatever ProfileID it was saved
                // with.
                fileSettings.ProfileID = this.ID;

                // The checks run in the order transaction, invoice, report, client, so an entry is
                // handled by the first interface it matches; an entry matching none of the four is
                // skipped without error.
                if(fileSettings is IDMSTransactionFileSettings)
                {
                    // A throwaway instance from the hook supplies the expected runtime type;
                    // Type.Equals needs an exact match, so a subclass of that type is also
                    // rejected with InvalidCastException.
                    if (fileSettings.GetType().Equals(this.CreateTransactionSettings().GetType()))
                    {
                        this.TransactionSettings = fileSettings as IDMSTransactionFileSettings;
                    }
                    else
                    {
                        throw new InvalidCastException("Wrong DMS type");
                    }
                }
                else if (fileSettings is IDMSInvoiceFileSettings)
                {
                    // The stored PersonRole decides the slot: RECV goes to receivables, PAYB to
                    // payables, any other role throws. A later entry of the same kind overwrites
                    // an earlier one, whereas reports accumulate.
                    if((fileSettings as IDMSInvoiceFileSettings).PersonRole == IxtaVik.TzPersonRole.RECV)
                    {
                        if (fileSettings.GetType().Equals(this.CreateReceivablesSettings().GetType()))
                        {
                            this.ReceivablesSettings = fileSettings as IDMSInvoiceFileSettings;
                        }
                        else
                        {
                            throw new InvalidCastException("Wrong DMS type");
                        }
                    }
                    else if ((fileSettings as IDMSInvoiceFileSettings).PersonRole == IxtaVik.TzPersonRole.PAYB)
                    {
                        if (fileSettings.GetType().Equals(this.CreatePayablesSettings().GetType()))
                        {
                            this.PayablesSettings = fileSettings as IDMSInvoiceFileSettings;
                        }
                        else
                        {
                            throw new InvalidCastException("Wrong DMS type");
                        }
                    }
                    else
                    {
                        throw new InvalidCastException("Wrong person role");
                    }
                }
                else if (fileSettings is IDMSReportFileSettings)
                {
                    if (fileSettings.GetType().Equals(this.CreateReportSettings().GetType()))
                    {
                        this.ReportSettings.Add(fileSettings as IDMSReportFileSettings);
                    }
                    else
                    {
                        throw new InvalidCastException("Wrong DMS type");
                    }
                }
                else if (fileSettings is IDMSClientFileSettings)
                {
                    if (fileSettings.GetType().Equals(this.CreateClientSettings().GetType()))
                    {
                        this.ClientSettings = fileSettings as IDMSClientFileSettings;
                    }
                    else
                    {
                        throw new InvalidCastException("Wrong DMS type");
                    }
                }
            }
        }

        /// <summary>
        /// ID, Name and DMSSProviderType read straight through to GeneralSettings and fail if it
        /// has been set to null.
        /// </summary>
        public Guid ID
        {
            get
            {
                return GeneralSettings.ID;
            }
        }

        public string Name
        {
            get
            {
                return GeneralSettings.Name;
            }
        }

        public DMSType DMSSProviderType
        {
            get
            {
                return GeneralSettings.DMSSProviderType;
            }
        }

        /// <summary>
        /// Every active slot and every list is checked with no early exit, so the setting is
        /// removed from all places it is found; a setting found nowhere leaves the profile
        /// unchanged.
        /// </summary>
        public void DeleteSettings(IDMSFileSettings setting)
        {
            if (this.ClientSettings != null && this.ClientSettings.Equals(setting))
            {
                this.ClientSettings = null;
            }
            if (this.InactiveClientSettings.Contains(setting))
            {
                this.InactiveClientSettings.Remove(setting as IDMSClientFileSettings);
            }
            if (this.TransactionSettings != null && this.TransactionSettings.Equals(setting))
            {
                this.TransactionSettings = null;
            }
            if (this.InactiveTransactionSettings.Contains(setting))
            {
                this.InactiveTransactionSettings.Remove(setting as IDMSTransactionFileSettings);
            }
            if (this.ReceivablesSettings != null && this.ReceivablesSettings.Equals(setting))
            {
                this.ReceivablesSettings = null;
            }
            if (this.InactiveReceivablesSettings.Contains(setting))
            {
                this.InactiveReceivablesSettings.Remove(setting as IDMSInvoiceFileSettings);
            }
            if (this.PayablesSettings != null && this.PayablesSettings.Equals(setting))
            {
                this.PayablesSettings = null;
            }
            if (this.InactivePayablesSettings.Contains(setting))
            {
                this.InactivePayablesSettings.Remove(setting as IDMSInvoiceFileSettings);
            }
            if (this.ReportSettings.Contains(setting))
            {
                this.ReportSettings.Remove(setting as IDMSReportFileSettings);
            }
            if (this.InactiveReportSettings.Contains(setting))
            {
                this.InactiveReportSettings.Remove(setting as IDMSReportFileSettings);
            }
        }

        /// <summary>
        /// Only a setting that is currently active moves: it is appended to the inactive list of
        /// its kind and its slot is cleared, or for a report it moves from ReportSettings to
        /// InactiveReportSettings. Passing an already inactive setting does nothing.
        /// </summary>
        public void DeactivateSettings(IDMSFileSettings setting)
        {
            if (this.TransactionSettings != null && this.TransactionSettings.Equals(setting))
            {
                this.InactiveTransactionSettings.Add(this.TransactionSettings);
                this.TransactionSettings = null;
            }
            if (this.ReceivablesSettings != null && this.ReceivablesSettings.Equals(setting))
            {
                this.InactiveReceivablesSettings.Add(this.ReceivablesSettings);
                this.ReceivablesSettings = null;
            }
            if (this.PayablesSettings != null && this.PayablesSettings.Equals(setting))
            {
                this.InactivePayablesSettings.Add(this.PayablesSettings);
                this.PayablesSettings = null;
            }

            if (this.ClientSettings != null && this.ClientSettings.Equals(setting))
            {
                this.InactiveClientSettings.Add(this.ClientSettings);
                this.ClientSettings = null;
            }

            if (this.ReportSettings.Contains(setting))
            {
                this.InactiveReportSettings.Add(setting as IDMSReportFileSettings);
                this.ReportSettings.Remove(setting as IDMSReportFileSettings);
            }
        }

        /// <summary>
        /// Each inactive list is searched by ID rather than by reference, so the passed object
        /// becomes active while the matching inactive entry is removed. SingleOrDefault throws
        /// InvalidOperationException if one list holds two entries with the same ID.
        /// </summary>
        public void ActivateSettings(IDMSFileSettings setting)
        {
            var transactions = InactiveTransactionSettings.SingleOrDefault(s => s.ID == setting.ID);
            if (transactions != null)
            {
                // The current active setting of this kind is moved to the inactive list first, so
                // replacing it does not drop it from the profile.
                if (this.TransactionSettings != null)
                {
                    this.DeactivateSettings(this.TransactionSettings);
                }

                this.TransactionSettings = setting as IDMSTransactionFileSettings;
                this.InactiveTransactionSettings.Remove(transactions as IDMSTransactionFileSettings);
            }
            
            var receivables = InactiveReceivablesSettings.SingleOrDefault(s => s.ID == setting.ID);
            if (receivables != null)
            {
                if (this.ReceivablesSettings != null)
                {
                    this.DeactivateSettings(this.ReceivablesSettings);
                }

                // Assigning through the property stamps RECV on the activated object.
                this.ReceivablesSettings = setting as IDMSInvoiceFileSettings;
                this.InactiveReceivablesSettings.Remove(receivables as IDMSInvoiceFileSettings);
            }

            var payables = InactivePayablesSettings.SingleOrDefault(s => s.ID == setting.ID);
            if (payables != null)
            {
                if (this.PayablesSettings != null)
                {
                    this.DeactivateSettings(this.PayablesSettings);
                }

                // Assigning through the property stamps PAYB on the activated object.
                this.PayablesSettings = setting as IDMSInvoiceFileSettings;
                this.InactivePayablesSettings.Remove(payables as IDMSInvoiceFileSettings);
            }

            var clients = InactiveClientSettings.SingleOrDefault(s => s.ID == setting.ID);
            if (clients != null)
            {
                if (this.ClientSettings != null)
                {
                    this.DeactivateSettings(this.ClientSettings);
                }
                this.ClientSettings = setting as IDMSClientFileSettings;
                this.InactiveClientSettings.Remove(clients as IDMSClientFileSettings);
            }

            // Reports have no single slot, so activation just adds the report beside the active
            // ones and deactivates nothing.
            var reports = InactiveReportSettings.SingleOrDefault(s => s.ID == setting.ID);
            if (reports != null)
            {
                this.InactiveReportSettings.Remove(reports as IDMSReportFileSettings);
                this.ReportSettings.Add(setting as IDMSReportFileSettings);
            }
        }
    }
}
