/*
 * Defines the settings objects that carry a list-backed DMS profile's per-category options and
 * convert them to and from proxy file settings of the generic type `TFileProxySettings`.
 * `BaseListDMSSettings` is a factory that hands out one settings class per category, all bound to
 * the same proxy type. `FromProxyFileSettings` copies the proxy's field values through the
 * `OnCheckField` hook, where subclasses lift special fields (invoice number, fiscal year, document
 * number, client, mandate) into typed properties and drop them from the list.
 * `ToProxyFileSettings` reverses this: it copies the remaining fields and then lets the values
 * built by `OnAddFieldValues` replace same-named entries. The subclasses' `*FieldName` properties
 * must be set before either conversion, because every match is an ordinal comparison against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using RenvaVex;
using IxtaVik;
using IxtaVik.Shared.Helpers;

namespace TelbeNix
{
    /// <summary>
    /// Each factory method returns a new, empty settings object typed on `TFileProxySettings`, so
    /// every category converts through the same proxy class.
    /// </summary>
    public abstract class BaseListDMSSettings<TFileProxySettings> : DMSProfileSettings
        where TFileProxySettings : class, IBaseListFileProxySettings, new()
    {
        protected override IDMSTransactionFileSettings OnCreateTransactionSettings()
        {
            return new BaseListTransactionDMSSettings<TFileProxySettings>();
        }

        protected override IDMSInvoiceFileSettings OnCreateReceivablesSettings()
        {
            return new BaseListInvoiceDMSSettings<TFileProxySettings>();
        }

        /// <summary>
        /// Payables get the same class as receivables. Its constructor sets `PersonRole` to
        /// `Customer`, so the supplier role has to be assigned afterwards.
        /// </summary>
        protected override IDMSInvoiceFileSettings OnCreatePayablesSettings()
        {
            return new BaseListInvoiceDMSSettings<TFileProxySettings>();
        }

        protected override IDMSReportFileSettings OnCreateReportSettings()
        {
            return new BaseListReportDMSSettings<TFileProxySettings>();
        }

        protected override IDMSClientFileSettings OnCreateClientSettings()
        {
            return new BaseListDMSClientFileSettings<TFileProxySettings>();
        }

        protected override IDMSFileSettings OnCreateFileSettings()
        {
            return new BaseListDMSFileSettings<TFileProxySettings>();
        }
    }

    /// <summary>
    /// Name/value pairs that the list settings pass through unchanged. Conversions assign the array
    /// reference rather than copying its items.
    /// </summary>
    [Serializable]
    public class SubListItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string[] Values { get; set; }
    }

    /// <summary>
    /// One named field value with a filter condition. Instances are ordered by `FieldName` and
    /// cloned whenever they cross between settings and proxy.
    /// </summary>
    public class FieldValue : IComparable, ICloneable
    {
        public FieldValue()
        {
            this.FilterCondition = FilterEnum.equal;
        }

        /// <summary>
        /// The `category` argument is stored in `DataType`, not `FieldType`.
        /// </summary>
        public FieldValue(string fieldName, string value, string fieldID = null, string category = null)
        {
            this.FilterCondition = FilterEnum.equal;
            this.FieldName = fieldName;
            this.FieldID = fieldID;
            this.Value = value;
            this.DataType = category;
        }

        public string FieldName { get; set; }
        public string FieldID { get; set; }
        public string Value { get; set; }
        public string FieldType { get; set; }
        public bool ReadOnly { get; set; }
        public FilterEnum FilterCondition { get; set; }
        public string StaticFilter { get; set; }
        public string DataType { get; set; }

        /// <summary>
        /// Resolves `FieldType` with `Type.GetType`, which returns null for a name it cannot
        /// resolve and throws when `FieldType` itself is null.
        /// </summary>
        public System.Type Type
        {
            get { return System.Type.GetType(this.FieldType); }
        }

        /// <summary>
        /// Orders by `FieldName` using culture-sensitive string comparison. `obj` must be a
        /// `FieldValue`, and this instance's `FieldName` must be non-null, or the call throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            return this.FieldName.CompareTo((obj as FieldValue).FieldName);
        }

        /// <summary>
        /// Produces a new instance whose properties are copied from this one by the shared helper.
        /// </summary>
        public object Clone()
        {
            FieldValue copy = new FieldValue();
            TzIxtaVikHelper.CopyPropertiesTo(this, copy, false);
            return copy;
        }
    }

    /// <summary>
    /// Common state and conversion logic for list-backed file settings. Each instance gets a fresh
    /// `ID` Guid when constructed.
    /// </summary>
    public abstract class BaseListDMSFileSettingsBase : RenvaVex.Settings, IDMSFileSettings, IComparable
    {
        private string _listID;

        public string Name { get; set; }

        /// <summary>
        /// Falls back to `ListName` when no explicit ID is stored. For example, with `_listID` null
        /// and `ListName` "Docs", the getter returns "Docs". Assigning null or "" restores the
        /// fallback.
        /// </summary>
        public string ListID
        {
            get
            {
                if (!string.IsNullOrEmpty(this._listID))
                {
                    return this._listID;
                }
                return this.ListName;
            }
            set
            {
                this._listID = value;
            }
        }
        public string ListName { get; set; }
        public Guid ProfileID { get; set; }

        public string FileName { get; set; }
        public DateTime ModifyDate { get; set; }

        public List<FieldValue> FieldValues { get; set; }

        /// <summary>
        /// Valid when the effective `ListID`, including the `ListName` fallback, contains
        /// non-whitespace text.
        /// </summary>
        public bool IsCorrect
        {
            get { return !String.IsNullOrWhiteSpace(this.ListID); }
        }

        public Guid ID { get; set; }

        public SubListItem[] SubItems { get; set; }

        /// <summary>
        /// `FieldValues` is not created here. The generic subclass's constructor creates it, and
        /// the conversions below need it to be non-null.
        /// </summary>
        public BaseListDMSFileSettingsBase()
        {
            this.ID = Guid.NewGuid();
        }

        public string GetFileName(string fileName)
        {
            return fileName;
        }

        /// <summary>
        /// The proxy must implement `IBaseListFileProxySettings`; otherwise the cast yields null
        /// and the loop throws. The existing list is cleared first, and each field is then offered
        /// to `OnCheckField`. That hook may set typed properties as a side effect and return false
        /// so the field is not kept.
        /// </summary>
        public void FromProxyFileSettings(IFileProxySettings proxyFileSettings)
        {
            FieldValues.Clear();

            IBaseListFileProxySettings baseListSettings = proxyFileSettings as IBaseListFileProxySettings;

            foreach (FieldValue fv in baseListSettings.FieldValues)
            {
                if (this.OnCheckField(fv))
                {
                    this.FieldValues.Add(fv.Clone() as FieldValue);
                }
            }

            this.ListName = baseListSettings.ListName;
            // `ListID` is assigned after `ListName`. If the proxy's ID is empty, the getter
            // therefore falls back to the list name just copied.
            this.ListID = baseListSettings.ListID;

            this.FileName = baseListSettings.FileName;
            this.ModifyDate = baseListSettings.ModifyDate;

            this.SubItems = baseListSettings.SubItems;
        }

        /// <summary>
        /// Builds a fresh proxy from `OnCreateFileSettings` and fills it with clones of the kept
        /// fields, followed by the subclass's add-on fields.
        /// </summary>
        public IFileProxySettings ToProxyFileSettings()
        {
            IBaseListFileProxySettings baseListSettings = this.OnCreateFileSettings();

            foreach (var fv in this.FieldValues)
            {
                baseListSettings.FieldValues.Add(fv.Clone() as FieldValue);
            }

            // Add-on values win over copied ones with the same name: the first match is removed
            // and the add-on is appended. Example: if the copied fields hold "Status"="A" and an
            // add-on is "Status"="B", the proxy ends up with a single "Status"="B" at the end.
            // Add-ons themselves are not cloned.
            List<FieldValue> addonValues = new List<FieldValue>();
            this.OnAddFieldValues(addonValues);

            foreach (FieldValue addonValue in addonValues)
            {
                FieldValue fvToRemove = baseListSettings.FieldValues.Where(f => f.FieldName == addonValue.FieldName).FirstOrDefault();

                if (fvToRemove != null)
                {
                    baseListSettings.FieldValues.Remove(fvToRemove);
                }

                baseListSettings.FieldValues.Add(addonValue);
            }

            baseListSettings.ListName = this.ListName;
            // Reading `ListID` here applies the fallback, so the proxy receives `ListName` as its
            // ID when no explicit ID is stored.
            baseListSettings.ListID = this.ListID;

            baseListSettings.FileName = this.FileName;
            baseListSettings.ModifyDate = this.ModifyDate;

            baseListSettings.SubItems = this.SubItems;

            return baseListSettings;
        }

        /// <summary>
        /// Returning false keeps the field out of `FieldValues`. Subclasses use this after moving
        /// the value into a typed property.
        /// </summary>
        protected virtual Boolean OnCheckField(FieldValue fv)
        {
            return true;
        }

        protected virtual void OnAddFieldValues(List<FieldValue> fieldValues)
        {
        }

        protected abstract IBaseListFileProxySettings OnCreateFileSettings();

        /// <summary>
        /// Orders by `ListName` with the same casting and null requirements as
        /// `FieldValue.CompareTo`.
        /// </summary>
        public int CompareTo(Object obj)
        {
            return this.ListName.CompareTo((obj as BaseListDMSFileSettingsBase).ListName);
        }

        /// <summary>
        /// Clears only the field values; list identity, file name, date and sub-items remain.
        /// </summary>
        public void Minimize()
        {
            this.FieldValues.Clear();
        }
    }

    public class BaseListInvoiceDMSSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSInvoiceFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        /// <summary>
        /// Used by `PersonRoleString` when no explicit `PersonRoleFieldValue` is set.
        /// </summary>
        private const String DefReceivablesString = "Receivables";
        private const String DefPayablesString = "Payables";

        public BaseListInvoiceDMSSettings()
        {
            this.PersonRole = TzPersonRole.Customer;
        }

        public String PersonRoleFieldName { get; set; }
        public String InvoiceNumFieldName { get; set; }

        public String PersonRoleFieldValue { get; set; }

        [XmlIgnore]
        public String DefaultPersonRoleFieldName
        {
            get { return "obbenixPersonRole"; }
        }

        [XmlIgnore]
        public String DefaultInvoiceNumFieldName
        {
            get { return "obbenixInvoiceNum"; }
        }

        /// <summary>
        /// Not serialized, so a deserialized instance starts as `Customer` from the constructor.
        /// </summary>
        [XmlIgnore]
        public TzPersonRole PersonRole { get; set; }

        public int InvoiceNum { get; set; }

        /// <summary>
        /// The role field is emitted only for a non-`Customer` role, and the invoice number only
        /// when it is positive. A customer invoice with number 0 adds nothing.
        /// </summary>
        protected override void OnAddFieldValues(List<FieldValue> fieldValues)
        {
            if (this.PersonRole != TzPersonRole.Customer)
            {
                fieldValues.Add(new FieldValue() { FieldName = this.PersonRoleFieldName, Value = this.PersonRoleString, FieldID = this.PersonRoleFieldName });
            }

            if (this.InvoiceNum > 0)
            {
                fieldValues.Add(new FieldValue() { FieldName = this.InvoiceNumFieldName, Value = this.InvoiceNum.ToString(), FieldID = this.InvoiceNumFieldName });
            }

            base.OnAddFieldValues(fieldValues);
        }

        /// <summary>
        /// The invoice-number field is always dropped from the list, even when its text does not
        /// parse. In that case `InvoiceNum` keeps its previous value. The person-role field is not
        /// consumed here, so it stays in `FieldValues`.
        /// </summary>
        protected override Boolean OnCheckField(FieldValue fv)
        {
            Boolean ret = base.OnCheckField(fv);

            if (String.CompareOrdinal(fv.FieldName, this.InvoiceNumFieldName) == 0)
            {
                int invoiceNum;
                if (Int32.TryParse(fv.Value, out invoiceNum))
                {
                    this.InvoiceNum = invoiceNum;
                }

                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// An explicit `PersonRoleFieldValue` takes precedence. Otherwise `Supplier` maps to
        /// "Payables" and every other role maps to "Receivables".
        /// </summary>
        [XmlIgnore]
        public String PersonRoleString
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(this.PersonRoleFieldValue))
                    return this.PersonRoleFieldValue;

                return this.PersonRole == TzPersonRole.Supplier ? DefPayablesString : DefReceivablesString;
            }
        }
    }

    public class BaseListReportDMSSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSReportFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        public String ReportName { get; set; }
    }

    public class BaseListTransactionDMSSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSTransactionFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        public String FiscalYearFieldName { get; set; }
        public String DocNumFieldName { get; set; }

        [XmlIgnore]
        public String DefaultFiscalYearFieldName
        {
            get { return "obbenixFiscalYear"; }
        }

        [XmlIgnore]
        public String DefaultDocNumFieldName
        {
            get { return "obbenixDocNum"; }
        }

        [XmlIgnore]
        public String FiscalYearName { get; set; }
        [XmlIgnore]
        public int DocNum { get; set; }

        /// <summary>
        /// Emits the fiscal year only when it is non-empty, and the document number only when it is
        /// greater than zero.
        /// </summary>
        protected override void OnAddFieldValues(List<FieldValue> fieldValues)
        {
            if (!String.IsNullOrEmpty(this.FiscalYearName))
            {
                fieldValues.Add(new FieldValue() { FieldName = this.FiscalYearFieldName, Value = this.FiscalYearName, FieldID = this.FiscalYearFieldName });
            }

            if (this.DocNum > 0)
            {
                fieldValues.Add(new FieldValue() { FieldName = this.DocNumFieldName, Value = this.DocNum.ToString(), FieldID = this.DocNumFieldName });
            }

            base.OnAddFieldValues(fieldValues);
        }

        /// <summary>
        /// Both checks run independently, and a matched field is dropped whether or not its
        /// document number parses. An unparseable number leaves `DocNum` unchanged.
        /// </summary>
        protected override Boolean OnCheckField(FieldValue fv)
        {
            Boolean ret = base.OnCheckField(fv);

            if (String.CompareOrdinal(fv.FieldName, this.FiscalYearFieldName) == 0)
            {
                this.FiscalYearName = fv.Value;
                ret = false;
            }

            if (String.CompareOrdinal(fv.FieldName, this.DocNumFieldName) == 0)
            {
                int docNum;
                if (Int32.TryParse(fv.Value, out docNum))
                {
                    this.DocNum = docNum;
                }

                ret = false;
            }

            return ret;
        }
    }

    public class BaseListDMSClientFileSettings<TProxyFileSettings> : BaseListDMSFileSettings<TProxyFileSettings>, IDMSClientFileSettings
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        public Boolean IsMandate { get; set; }

        public String IsMandateFieldName { get; set; }

        [XmlIgnore]
        public String DefaultIsMandateFieldName
        {
            get { return "obbenixMandate"; }
        }

        public BaseListDMSClientFileSettings()
        {
            this.FieldValues = new List<FieldValue>();
        }

        /// <summary>
        /// The client field is added only when `ClientName` is non-empty, with its value chosen by
        /// `GetClientNameValue`. The mandate field is always added, as "0" or "1".
        /// </summary>
        protected override void OnAddFieldValues(List<FieldValue> fieldValues)
        {
            if (!String.IsNullOrEmpty(this.ClientName))
            {
                fieldValues.Add(new FieldValue() { FieldName = this.ClientFieldName, Value = this.GetClientNameValue(this.ClientName), FieldID = this.ClientFieldName });
            }

            fieldValues.Add(new FieldValue() { FieldName = this.IsMandateFieldName, Value = this.IsMandateString(), FieldID = this.IsMandateFieldName });

            base.OnAddFieldValues(fieldValues);
        }

        /// <summary>
        /// Client and mandate fields are consumed before the base hook runs. Mandate is true only
        /// for the exact texts "1" or "True"; for example, "true" or "yes" gives false.
        /// </summary>
        protected override Boolean OnCheckField(FieldValue fv)
        {
            if (String.CompareOrdinal(fv.FieldName, this.ClientFieldName) == 0)
            {
                this.ClientName = fv.Value;
                return false;
            }

            if (String.CompareOrdinal(fv.FieldName, this.IsMandateFieldName) == 0)
            {
                this.IsMandate = fv.Value == "1" || fv.Value == "True";
                return false;
            }

            return base.OnCheckField(fv);
        }

        /// <summary>
        /// Without an argument the current `IsMandate` is formatted. False becomes "0" and true
        /// becomes "1".
        /// </summary>
        public String IsMandateString(Boolean? value = null)
        {
            if (!value.HasValue)
            {
                value = this.IsMandate;
            }

            if (!value.Value)
            {
                return "0";
            }
            return "1";
        }
    }

    /// <summary>
    /// Concrete base shared by every category. It supplies the client-related properties and
    /// creates proxies of the generic type.
    /// </summary>
    public class BaseListDMSFileSettings<TProxyFileSettings> : BaseListDMSFileSettingsBase
        where TProxyFileSettings : class, IBaseListFileProxySettings, new()
    {
        [XmlIgnore]
        public String ClientFieldName { get; set; }

        [XmlIgnore]
        public String DefaultClientFieldName
        {
            get { return "pelvaTor"; }
        }

        [XmlIgnore]
        public String ClientName { get; set; }

        [XmlIgnore]
        public string ClientFieldValue { get; set; }

        /// <summary>
        /// A non-blank `ClientFieldValue` overrides the name passed in. For example,
        /// `ClientFieldValue` "X" yields "X" whatever `clientName` is.
        /// </summary>
        public string GetClientNameValue(string clientName)
        {
            return String.IsNullOrWhiteSpace(this.ClientFieldValue) ? clientName : this.ClientFieldValue;
        }

        public BaseListDMSFileSettings() : base()
        {
            this.FieldValues = new List<FieldValue>();
        }

        /// <summary>
        /// Relies on the `new()` constraint to create an empty proxy for `ToProxyFileSettings` to
        /// fill.
        /// </summary>
        protected override IBaseListFileProxySettings OnCreateFileSettings()
        {
            return new TProxyFileSettings();
        }
    }

    /// <summary>
    /// Marks a proxy settings type with the `DMSType` it belongs to.
    /// </summary>
    public class FileProxySettingsTypeAttribute : Attribute
    {
        public DMSType Type { get; private set; }

        public FileProxySettingsTypeAttribute(DMSType dmsType)
        {
            this.Type = dmsType;
        }

        /// <summary>
        /// Reads the `Type` value from the attribute on the given type through the
        /// `GetAttributeValue` extension helper.
        /// </summary>
        public static DMSType GetType(Type type)
        {
            return type.GetAttributeValue<FileProxySettingsTypeAttribute, DMSType>((attr) => attr.Type);
        }
    }
}
