/*
 * Builds the settings controls of a list-based document management provider for five file kinds:
 * transaction, client, receivables, payables and report. Each kind's override casts its settings
 * argument to the matching generic settings class and finds the login control for the profile
 * those settings belong to. It then wraps that login control together with mandatory field
 * descriptors, the settings' field values and a string builder for that kind. Only one login
 * control is cached at a time, and it is reused while its profile ID matches. The query manager
 * passed to the constructor is replaced each time the general settings control is requested.
 */
using System;
using System.Collections.Generic;
using RenvaVex;
using IxtaVik;
using System.Runtime;
using System.Linq.Expressions;

namespace TelbeNix
{
    /// <summary>
    /// TFilePoxySettings must be a class with a parameterless constructor that implements
    /// IBaseListFileProxySettings, and it fixes which generic settings classes the casts below
    /// expect.
    /// </summary>
    public abstract class BaseListDMSProviderItem<TFilePoxySettings> : DMSProviderItem
        where TFilePoxySettings : class, IBaseListFileProxySettings, new()
    {
        /// <summary>
        /// One login control shared by all five control kinds; it is replaced whenever a different
        /// profile ID is requested.
        /// </summary>
        private DMSBaseListLoginControl _loginControl;

        /// <summary>
        /// Handed to the abstract factory on a cache miss, so a control is built with whichever
        /// manager was stored last.
        /// </summary>
        private IQueryManager _clientManager;

        public BaseListDMSProviderItem(IQueryManager clientManger)
        {
            this._clientManager = clientManger;
        }

        protected override DMSLoginControl OnGetGeneralSettingsControl(IQueryManager clientManager, DMSProfileSettings settings)
        {
            // Stored before the lookup so that a newly built login control uses this manager, but
            // a cached control with the same profile ID is returned unchanged.
            this._clientManager = clientManager;
            return this.GetLoginControl(settings);
        }

        /// <summary>
        /// Derived classes create the concrete login control here; it is called only when the cache
        /// misses.
        /// </summary>
        protected abstract DMSBaseListLoginControl GetLoginControl(IQueryManager clientManger, DMSProfileSettings setting);

        private DMSBaseListLoginControl GetLoginControl(DMSProfileSettings profile)
        {
            // Two calls for profile ID 7 return the same instance, and a call for ID 8 then
            // replaces it, so returning to ID 7 builds a new control.
            if (this._loginControl != null && this._loginControl.Settings.GeneralSettings.ID == profile.ID)
            {
                return this._loginControl;
            }
            this._loginControl = this.GetLoginControl(this._clientManager, profile);
            // The next call's cache check reads the profile ID through this Settings property, so
            // it is set right after the control is created.
            this._loginControl.Settings = profile;

            return this._loginControl;
        }

        private DMSBaseListLoginControl GetLoginControl(IDMSFileSettings settings)
        {
            // Maps the file settings to their owning profile through the base provider's settings,
            // so every file of one profile shares a login control.
            DMSProfileSettings profile = base.Settings.GetProfileSettings(settings);

            return this.GetLoginControl(profile);
        }

        protected override BaseListCustomSettingsControl OnGetTransactionControl(IDMSTransactionFileSettings transactionSettings, Boolean loadedFromFile)
        {
            // Settings is dereferenced right away, so the argument must be a
            // BaseListTransactionDMSSettings of the same TFilePoxySettings. The lambdas read the
            // configured names and values when they run, not when the list is built.
            BaseListTransactionDMSSettings<TFilePoxySettings> settings = transactionSettings as BaseListTransactionDMSSettings<TFilePoxySettings>;
            return new BaseListCustomSettingsControl(this.GetLoginControl(settings), settings, new List<BaseListMandatoryField>()
            { 
                new BaseListMandatoryField(TzLocalization.CreateText(312063, "Client Field"), settings.DefaultClientFieldName, () => settings.ClientFieldName, String.Empty, () => settings.ClientFieldValue), 
                new BaseListMandatoryField(TzLocalization.CreateText(312064, "Fiscal Year Field"), settings.DefaultFiscalYearFieldName, () => settings.FiscalYearFieldName), 
                new BaseListMandatoryField(TzLocalization.CreateText(312066, "Doc# Field"), settings.DefaultDocNumFieldName, () => settings.DocNumFieldName) 
            }, settings.FieldValues, new TzTransactionDSStringBuilder(), loadedFromFile);
        }

        protected override BaseListCustomSettingsControl OnGetClientControl(IDMSClientFileSettings clientSettings, Boolean loadedFromFile)
        {
            // The mandate label comes from Localize rather than CreateText, unlike the other field
            // labels.
            BaseListDMSClientFileSettings<TFilePoxySettings> settings = clientSettings as BaseListDMSClientFileSettings<TFilePoxySettings>;
            return new BaseListCustomSettingsControl(this.GetLoginControl(settings), settings, new List<BaseListMandatoryField>()
            { 
                new BaseListMandatoryField(TzLocalization.CreateText(312063, "Client Field"), settings.DefaultClientFieldName, () => settings.ClientFieldName, String.Empty, () => settings.ClientFieldValue), 
                new BaseListMandatoryField(TzLocalization.Localize("Mandate Field"), settings.DefaultIsMandateFieldName, () => settings.IsMandateFieldName) 
            }, settings.FieldValues, new TzClientDSStringBuilder(), loadedFromFile);
        }

        protected override BaseListCustomSettingsControl OnGetReceivablesControl(IDMSInvoiceFileSettings receivablesSettings, Boolean loadedFromFile)
        {
            // Receivables and payables use the same settings class and string builder, and differ
            // only in the localized text passed for the person role field.
            BaseListInvoiceDMSSettings<TFilePoxySettings> settings = receivablesSettings as BaseListInvoiceDMSSettings<TFilePoxySettings>;
            return new BaseListCustomSettingsControl(this.GetLoginControl(settings), settings, new List<BaseListMandatoryField>()
            { 
                new BaseListMandatoryField(TzLocalization.CreateText(312063, "Client Field"), settings.DefaultClientFieldName, () => settings.ClientFieldName, String.Empty, () => settings.ClientFieldValue), 
                new BaseListMandatoryField(TzLocalization.CreateText(312065, "Person Role Field"), settings.DefaultPersonRoleFieldName, () => settings.PersonRoleFieldName, TzLocalization.CreateText(312079, "Receivables"), () => settings.PersonRoleFieldValue), 
                new BaseListMandatoryField(TzLocalization.CreateText(312067, "Invoice# Field"), settings.DefaultInvoiceNumFieldName, () => settings.InvoiceNumFieldName) 
            }, settings.FieldValues, new TzInvoiceDSStringBuilder(), loadedFromFile);
        }

        protected override BaseListCustomSettingsControl OnGetPayablesControl(IDMSInvoiceFileSettings payablesSettings, Boolean loadedFromFile)
        {
            // Same as receivables apart from the Payables text given to the person role field.
            BaseListInvoiceDMSSettings<TFilePoxySettings> settings = payablesSettings as BaseListInvoiceDMSSettings<TFilePoxySettings>;
            return new BaseListCustomSettingsControl(this.GetLoginControl(settings), settings, new List<BaseListMandatoryField>()
            { 
                new BaseListMandatoryField(TzLocalization.CreateText(312063, "Client Field"), settings.DefaultClientFieldName, () => settings.ClientFieldName, String.Empty, () => settings.ClientFieldValue), 
                new BaseListMandatoryField(TzLocalization.CreateText(312065, "Person Role Field"), settings.DefaultPersonRoleFieldName, () => settings.PersonRoleFieldName, TzLocalization.CreateText(312080, "Payables"), () => settings.PersonRoleFieldValue), 
                new BaseListMandatoryField(TzLocalization.CreateText(312067, "Invoice# Field"), settings.DefaultInvoiceNumFieldName, () => settings.InvoiceNumFieldName) 
            }, settings.FieldValues, new TzInvoiceDSStringBuilder(), loadedFromFile);
        }

        protected override BaseListCustomSettingsControl OnGetReportControl(IDMSReportFileSettings reportSettings, Boolean loadedFromFile)
        {
            // Reports declare only the client field as mandatory.
            BaseListReportDMSSettings<TFilePoxySettings> settings = reportSettings as BaseListReportDMSSettings<TFilePoxySettings>;
            return new BaseListCustomSettingsControl(this.GetLoginControl(settings), settings, new List<BaseListMandatoryField>()
            { 
                new BaseListMandatoryField(TzLocalization.CreateText(312063, "Client Field"), settings.DefaultClientFieldName, () => settings.ClientFieldName, String.Empty, () => settings.ClientFieldValue)
            }, settings.FieldValues, new TzReportDSStringBuilder(), loadedFromFile);
        }
    }
}
