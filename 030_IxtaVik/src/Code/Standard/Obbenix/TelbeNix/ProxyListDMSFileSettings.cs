/*
 * Holds the settings of one file kept in a list of a document store and converts them to and from
 * proxy settings objects. FromProxyFileSettings copies a proxy's values in and passes each field
 * value through the OnCheckField hook, where subclasses move their own fields into typed
 * properties. ToProxyFileSettings goes the other way: it builds the proxy through
 * OnCreateFileSettings, copies the remaining field values, then merges in what the
 * OnAddFieldValues hook writes back from those typed properties. The generic subclasses add
 * client, transaction, invoice and report data on top of this round trip.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Linq;
using RenvaVex;


namespace TelbeNix
{
    /// <summary>
    /// Base of the list settings; FieldValues is not created here, so a subclass constructor must
    /// set it before FromProxyFileSettings, ToProxyFileSettings or Minimize run.
    /// </summary>
    public abstract class BaseListDMSFileSettingsBase : RenvaVex.Settings, IDMSFileSettings, IComparable
    {
        /// <summary>
        /// Returns the given name unchanged.
        /// </summary>
        public string GetFileName(string fileName)
        {
            return fileName;
        }

        /// <summary>
        /// Each new instance gets a fresh random ID; FromProxyFileSettings does not overwrite it.
        /// </summary>
        public BaseListDMSFileSettingsBase()
        {
            ID = Guid.NewGuid();
        }

        protected abstract IBaseListFileProxySettings OnCreateFileSettings();

        #region IDMSFileSettings Members

        public String Name
        {
            get;
            set;
        }

        private String _listID;

        /// <summary>
        /// Falls back to ListName when no ID was stored, e.g. _listID null and ListName "Docs"
        /// gives "Docs"; an empty string set here also falls back.
        /// </summary>
        public String ListID
        {
            get
            {
                if (!string.IsNullOrEmpty(this._listID))
                    return this._listID;
                else
                    return this.ListName;
            }
            set
            {
                this._listID = value;
            }
        }

        public String ListName
        {
            get;
            set;
        }

        public Guid ProfileID
        {
            get;
            set;
        }

        /// <summary>
        /// The new modifier hides a Settings member of the same name, so code holding this object
        /// as RenvaVex.Settings does not reach this property.
        /// </summary>
        public new String FileName
        {
            get;
            set;
        }

        public DateTime ModifyDate
        {
            get;
            set;
        }

        public List<FieldValue> FieldValues
        {
            get;
            set;
        }

        #endregion

        #region ISettings Members

        /// <summary>
        /// Uses the ListID getter, so a settings object with only a non-blank ListName also counts
        /// as correct.
        /// </summary>
        public bool IsCorrect
        {
            get 
            { 
                return !string.IsNullOrWhiteSpace(ListID); 
            }
        }

        #endregion

        #region IDMSFileSettings Members


        public Guid ID
        {
            get;
            set;
        }

        #endregion
        /// <summary>
        /// The proxy must implement IBaseListFileProxySettings. FieldValues is emptied first, then
        /// refilled with clones of the proxy's values that OnCheckField accepts; the hook may also
        /// set typed properties as it goes. Typed properties whose fields are absent in the proxy
        /// keep their earlier values.
        /// </summary>
        public new void FromProxyFileSettings(IFileProxySettings proxyFileSettings)
        {
            this.FieldValues.Clear();
            IBaseListFileProxySettings listProxySettings = proxyFileSettings as IBaseListFileProxySettings;
            foreach (FieldValue fv in listProxySettings.FieldValues)
            {
                if (this.OnCheckField(fv))
                    this.FieldValues.Add(fv.Clone() as FieldValue);
            }
            ListName = listProxySettings.ListName;
            // Assigned after ListName, so a proxy with an empty ListID leaves the getter returning
            // the new ListName.
            ListID = listProxySettings.ListID;
            FileName = listProxySettings.FileName;
            ModifyDate = listProxySettings.ModifyDate;
            SubItems = listProxySettings.SubItems;
            FileID = listProxySettings.FileID;
        }
        /// <summary>
        /// Field values are cloned so the proxy and this object do not share FieldValue instances
        /// from this list.
        /// </summary>
        public new IFileProxySettings ToProxyFileSettings()
        {
            IBaseListFileProxySettings result = OnCreateFileSettings();
            foreach (FieldValue fv in this.FieldValues)
            {
                result.FieldValues.Add(fv.Clone() as FieldValue);
            }
            // Values from the subclass hooks are gathered apart and then merged. For each one, the
            // first existing value with the same FieldName is removed before it is added, so the
            // typed property wins: stored "X"="a" plus hook "X"="b" leaves only "b".
            List<FieldValue> fieldValues = new List<FieldValue>();
            this.OnAddFieldValues(fieldValues);
            foreach (FieldValue addonValue in fieldValues)
            {
                FieldValue existingValue = result.FieldValues.Where(f => f.FieldName == addonValue.FieldName).FirstOrDefault();
                if (existingValue != null)
                    result.FieldValues.Remove(existingValue);
                result.FieldValues.Add(addonValue);
            }
            result.ListName = ListName;
            // Read through the getter, so the proxy receives ListName when no separate ID was set.
            result.ListID = ListID;
            result.FileName = FileName;
            result.ModifyDate = ModifyDate;
            result.SubItems = SubItems;
            result.FileID = FileID;
            return result;
        }
        /// <summary>
        /// Default hook keeps every field value; subclasses return false for fields they take into
        /// properties.
        /// </summary>
        protected virtual bool OnCheckField(FieldValue fv)
        {
            return true;
        }
        #region IComparable Members

        /// <summary>
        /// Orders by ListName with string.CompareTo, which is culture-sensitive; obj must be a
        /// BaseListDMSFileSettingsBase and both ListName values must be set.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.ListName.CompareTo((obj as BaseListDMSFileSettingsBase).ListName);
        }

        #endregion
        #region IDMSFileSettings Members

        public SubListItem[] SubItems
        {
            get;
            set;
        }

        #endregion

        #region IDMSFileSettings Members

        public string FileID
        {
            get;
            set;
        }

        #endregion

        #region IDMSFileSettings Members

        /// <summary>
        /// Drops the field values only; ListName, ListID and the subclass properties stay as they
        /// are.
        /// </summary>
        public void Minimize()
        {
            FieldValues.Clear();
        }

        #endregion

        /// <summary>
        /// Empty at the base; overrides append their values and then call this.
        /// </summary>
        protected virtual void OnAddFieldValues(List<FieldValue> fieldValues)
        {

        }
    }
    /// <summary>
    /// Creates the proxy object of type TProxyFileSettings through its parameterless constructor.
    /// </summary>
    public class BaseListDMSFileSettings<TProxyFileSettings> : BaseListDMSFileSettingsBase
        where TProxyFileSettings: class, IBaseListFileProxySettings, new()
    {
        public BaseListDMSFileSettings()
        {
            FieldValues = new List<FieldValue>();
        }
        #region IDMSClientFileSettings Members

        public string ClientFieldName
        {
            get;
            set;
        }

        /// <summary>
        /// Only a default; ClientFieldName is not set from it here, and stays null unless assigned.
        /// </summary>
        public string DefaultClientFieldName
        {
            get
            {
                return "pelvaTor";
            }
        }

        public string ClientName
        {
            get;
            set;
        }

        public string ClientFieldValue
        {
            get;
            set;
        }

        /// <summary>
        /// Prefers an explicit ClientFieldValue; if that is null or blank, the given name is used.
        /// </summary>
        public string GetClientNameValue(string clientName)
        {
            if (!string.IsNullOrWhiteSpace(this.ClientFieldValue))
                return this.ClientFieldValue;
            else
                return clientName;
        }

        #endregion

        protected override IBaseListFileProxySettings OnCreateFileSettings()
        {
            return new TProxyFileSettings();
        }
    }
    public class BaseListDMSClientFileSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSClientFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        public BaseListDMSClientFileSettings()
        {
            // Replaces the list already created by the base constructor with a new empty one.
            FieldValues = new List<FieldValue>();
        }
        public bool IsMandate
        {
            get;
            set;
        }

        public string IsMandateFieldName
        {
            get;
            set;
        }

        public string DefaultIsMandateFieldName
        {
            get
            {
                return "obbenixMandate";
            }
        }

        /// <summary>
        /// The client field is written only when ClientName is non-empty, while the mandate field
        /// is always written as "1" or "0".
        /// </summary>
        protected override void OnAddFieldValues(List<FieldValue> fieldValues)
        {
            if (!string.IsNullOrEmpty(ClientName))
                fieldValues.Add(new FieldValue() { FieldName = ClientFieldName, Value = GetClientNameValue(ClientName), FieldID = ClientFieldName });
            fieldValues.Add(new FieldValue() { FieldName = IsMandateFieldName, Value = IsMandateString(), FieldID = IsMandateFieldName });
            base.OnAddFieldValues(fieldValues);
        }
        /// <summary>
        /// Both special fields are returned as false so they stay out of FieldValues;
        /// OnAddFieldValues writes them back from the properties. ClientName receives the stored
        /// value, which is ClientFieldValue whenever that was set at write time.
        /// </summary>
        protected override bool OnCheckField(FieldValue fv)
        {
            if (string.CompareOrdinal(fv.FieldName, ClientFieldName) == 0)
            {
                ClientName = fv.Value;
                return false;
            }
            if (string.CompareOrdinal(fv.FieldName, IsMandateFieldName) == 0)
            {
                // Only the exact texts "1" and "True" count; "true", "yes" or a missing value give
                // false.
                IsMandate = fv.Value == "1" || fv.Value == "True";
                return false;
            }
            return base.OnCheckField(fv);
        }
        /// <summary>
        /// An explicit argument overrides the property: IsMandateString(false) returns "0" even
        /// when IsMandate is true.
        /// </summary>
        public string IsMandateString(bool? value = null)
        {
            bool flag = value.HasValue ? value.Value : IsMandate;

            if (flag)
                return "1";
            else
                return "0";
        }
    }
    public class BaseListTransactionDMSSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSTransactionFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        #region IDMSFileSettings Members

        public string FiscalYearFieldName
        {
            get;
            set;
        }

        public string DocNumFieldName
        {
            get;
            set;
        }

        public string DefaultFiscalYearFieldName
        {
            get
            {
                return "obbenixFiscalYear";
            }
        }

        public string DefaultDocNumFieldName
        {
            get
            {
                return "obbenixDocNum";
            }
        }

        #endregion

        #region IDMSTransactionFileSettings Members

        public string FiscalYearName
        {
            get;
            set;
        }

        public int DocNum
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// The fiscal year is written only when non-empty and the document number only when above
        /// zero, with the number marked Nullable.
        /// </summary>
        protected override void OnAddFieldValues(List<FieldValue> fieldValues)
        {
            if (!string.IsNullOrEmpty(FiscalYearName))
                fieldValues.Add(new FieldValue() { FieldName = FiscalYearFieldName, Value = FiscalYearName, FieldID = FiscalYearFieldName });
            if (DocNum > 0)
                fieldValues.Add(new FieldValue() { FieldName = DocNumFieldName, Value = DocNum.ToString(), FieldID = DocNumFieldName, Nullable = true });
            base.OnAddFieldValues(fieldValues);
        }
        /// <summary>
        /// The base hook runs first, then either name match forces false. A document number that
        /// does not parse leaves DocNum unchanged but still keeps the field out of FieldValues.
        /// </summary>
        protected override bool OnCheckField(FieldValue fv)
        {
            bool result = base.OnCheckField(fv);
            if (string.CompareOrdinal(fv.FieldName, FiscalYearFieldName) == 0)
            {
                FiscalYearName = fv.Value;
                result = false;
            }
            if (string.CompareOrdinal(fv.FieldName, DocNumFieldName) == 0)
            {
                int nr;
                if (int.TryParse(fv.Value, out nr))
                    DocNum = nr;
                result = false;
            }
            return result;
        }
    }
    public class BaseListInvoiceDMSSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSInvoiceFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        /// <summary>
        /// PartyPerson is the default and is the one role OnAddFieldValues does not write out.
        /// </summary>
        public BaseListInvoiceDMSSettings()
        {
            this.PersonRole = IxtaVik.TzPersonRole.PartyPerson;
        }

        #region IDMSInvoiceFileSettings Members

        public string PersonRoleFieldName
        {
            get;
            set;
        }

        public string InvoiceNumFieldName
        {
            get;
            set;
        }

        public string DefaultPersonRoleFieldName
        {
            get
            {
                return "obbenixPersonRole";
            }
        }

        public string DefaultInvoiceNumFieldName
        {
            get
            {
                return "obbenixInvoiceNum";
            }
        }

        #endregion
        #region IDMSInvoiceFileSettings Members

        public string PersonRoleFieldValue
        {
            get;
            set;
        }
        private const string DefReceivablesString = "Receivables";

        private const string DefPayablesString = "Payables";

        /// <summary>
        /// An explicit PersonRoleFieldValue wins; otherwise DebtorPerson maps to "Receivables" and
        /// any other role, CreditorPerson included, to "Payables".
        /// </summary>
        public string PersonRoleString
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(PersonRoleFieldValue))
                    return PersonRoleFieldValue;
                return (PersonRole == IxtaVik.TzPersonRole.DebtorPerson ? DefReceivablesString : DefPayablesString);
            }
        }

        #endregion

        #region IDMSInvoiceFileSettings Members


        public IxtaVik.TzPersonRole PersonRole
        {
            get;
            set;
        }

        public int InvoiceNum
        {
            get;
            set;
        }

        #endregion
        /// <summary>
        /// The invoice number is written only when positive and is marked Nullable, as in the
        /// transaction settings.
        /// </summary>
        protected override void OnAddFieldValues(List<FieldValue> fieldValues)
        {
            if (PersonRole != IxtaVik.TzPersonRole.PartyPerson)
                fieldValues.Add(new FieldValue() { FieldName = PersonRoleFieldName, Value = PersonRoleString, FieldID = PersonRoleFieldName });
            if (InvoiceNum > 0)
                fieldValues.Add(new FieldValue() { FieldName = InvoiceNumFieldName, Value = InvoiceNum.ToString(), FieldID = InvoiceNumFieldName, Nullable = true });
            base.OnAddFieldValues(fieldValues);
        }
        /// <summary>
        /// The role field is taken only when its value is exactly "Receivables" or "Payables"; a
        /// custom PersonRoleFieldValue read back stays an ordinary field value and PersonRole keeps
        /// its current value. An unparsable invoice number is still dropped from FieldValues.
        /// </summary>
        protected override bool OnCheckField(FieldValue fv)
        {
            bool result = base.OnCheckField(fv);
            if (string.CompareOrdinal(fv.FieldName, PersonRoleFieldName) == 0 && (fv.Value == DefReceivablesString || fv.Value == DefPayablesString))
            {
                PersonRole = fv.Value == DefReceivablesString ? IxtaVik.TzPersonRole.DebtorPerson : IxtaVik.TzPersonRole.CreditorPerson;
                result = false;
            }
            if (string.CompareOrdinal(fv.FieldName, InvoiceNumFieldName) == 0)
            {
                int nr;
                if (int.TryParse(fv.Value, out nr))
                    InvoiceNum = nr;
                result = false;
            }
            return result;
        }
    }
    /// <summary>
    /// ReportName is not written to or read from field values by these settings.
    /// </summary>
    public class BaseListReportDMSSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSReportFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        #region IDMSReportFileSettings Members

        public string ReportName
        {
            get;
            set;
        }

        #endregion
    }

}
