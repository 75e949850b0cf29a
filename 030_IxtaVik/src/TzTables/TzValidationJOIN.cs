/*
 * Describes how one join field of a table links to a target table. Init reads the join enum's
 * name, validation settings, export kind and join attribute. It then collects the table's
 * secondary filter fields whose reference attribute uses this join and whose join info points at
 * the target table, each wrapped as a TzValidationReference keyed by its own enum in Fields. The
 * first matching join info decides ReferenceTable, ReferenceField and ReferenceFieldName. Without
 * any match, ReferenceTable falls back to the target table enum, ReferenceField is null and
 * ReferenceFieldName is empty.
 */
using System;
using System.Collections;

namespace IxtaVik
{
    /// <summary>
    /// Die Klasse ist dazu gedacht, dass eine Information enthält,
    /// wie die Validierung bzgl. einer TableEnum/NamespaceAttribute ausgeführt wird.
    /// </summary>
    public class TzValidationJOIN
    {
 
        /// <summary>
        /// First join info found in Init whose key table is the target table. It stays null when no
        /// secondary field matched.
        /// </summary>
        private TzReferenceInfo m_referenceInfo;

        private Hashtable m_frnFields;
        private Enum m_joinEnum;
        private Enum m_referenceTable;
        private string m_joinFieldName;
        private bool m_hasInfo;
        private TzTableInfo m_targetTableInfo;
        private TzExportFieldKind m_exportKind;
        private TzJoinAttribute m_joinAttribute;

        /// <summary>
        /// Starts true and is replaced only when the join enum carries a
        /// TzValidationSettingsAttribute.
        /// </summary>
        private bool m_isJoinValidatable=true;

        /// <summary>
        ///  Ctor für ValidationItem für die Validierung
        /// </summary>
        public TzValidationJOIN(Enum joinEnum, Enum targetTableEnum)
        {
            // Looks up the table that owns the join enum, then initialises as the three-argument
            // constructor does.
            TzTableInfo ti = TzTableProvider.Instance.FindTableInfoByFilter(joinEnum);
            Init(ti, targetTableEnum, joinEnum);
        }
        public TzValidationJOIN(TzTableInfo tableInfo, Enum targetTableEnum, Enum joinEnum)
        {
            Init(tableInfo, targetTableEnum, joinEnum);
        }
        private void Init(TzTableInfo tableInfo, Enum targetTableEnum, Enum joinEnum)
        {
            m_targetTableInfo = TzTableProvider.Instance[targetTableEnum];

            m_frnFields = new Hashtable();
            m_joinEnum = joinEnum;
            m_joinFieldName = TzAttributProvider.GetName(m_joinEnum);
            // CustomValidationInfo records only whether the join enum carries a
            // TzValidationInfoAttribute.
            m_hasInfo = TzAttributProvider.GetAttribute(m_joinEnum, typeof(TzValidationInfoAttribute)) != null;
            
            m_joinAttribute = TzAttributProvider.GetJoinAttribute(m_joinEnum);
            TzValidationSettingsAttribute setting = TzAttributProvider.GetAttribute(joinEnum, typeof(TzValidationSettingsAttribute)) as
              TzValidationSettingsAttribute;
            if (null != setting)
            {
                m_isJoinValidatable = setting.UseInValidation;
            }
            TzExportFieldAttribute exportField =  TzAttributProvider.GetAttribute(m_joinEnum, typeof(TzExportFieldAttribute)) as
                                    TzExportFieldAttribute;
            if (null != exportField)
            {
                m_exportKind = exportField.ExportKind;
            }
            // Validationsfelder herausfinden
            foreach (Enum validateEnum in tableInfo.FilterSecondary)
            {
                // A field qualifies only when its reference attribute names this join and is not
                // opted out by a TzValidationOptionAttribute.
                TzReferenceAttribute relation = TzAttributProvider.GetReferenceAttribute(validateEnum);
                TzValidationOptionAttribute option = TzAttributProvider.GetAttribute<TzValidationOptionAttribute>(validateEnum);
                if (relation != null && relation.JoinEnum.Equals(m_joinEnum))
                {
                    if (option!=null && !option.UseInValidation)
                    {
                        continue;
                    }
                    TzReferenceInfo info = TzAttributProvider.GetJoinAttribute(m_joinEnum).GetInfo(relation.ReferenceEnum);
                    // References whose key table differs from the target table are ignored.
                    if (info.keyTable.Equals(m_targetTableInfo.Table))
                    {
                        m_frnFields.Add(validateEnum, new TzValidationReference(validateEnum, relation));
                        // Keeps the first info found, so later matching fields do not change
                        // ReferenceTable or ReferenceField.
                        m_referenceInfo = m_referenceInfo ?? info;
                    }
                }
            }
            if (m_referenceInfo == null)
            {
                // Join-Item ohne Referenz, z.B. bei Struktur     
                m_referenceTable = targetTableEnum;

            }
        }
  
        /// <summary>
        /// Sets isDefault by reference equality, then by CompareTo when the value is IComparable.
        /// Strings are quoted without doubling inner quotes, unlike
        /// TzValidationInfoAttribute.GetValue.
        /// </summary>
        private string GetValue(TzDataRow row, Enum field, out bool isDefault)
        {
            isDefault = (row[field].Value == row[field].DefValue) ? true : false;
            IComparable comp = row[field].Value as IComparable;
            if (null != comp)
            {
                int retVal = comp.CompareTo(row[field].DefValue);
                isDefault = (retVal == 0) ? true : false;
     
            }
            if (null != row[field])
            {
                if (row[field].Value.GetType().Equals(typeof(string)))
                {
                    return ("'" + row[field].Value.ToString() + "'");
                }
                else
                {
                    return row[field].Value.ToString();
                }
            }
            return string.Empty;
        }
        public string JoinFieldName
        {
            get { return m_joinFieldName; }
        }
        public bool CustomValidationInfo
        {
            get { return m_hasInfo; }
        }
        
        public TzExportFieldKind ExportKind
        {
            get { return m_exportKind; }
        }
        public bool IsJoinValidatable
        {
            get { return m_isJoinValidatable; }
        }
        public Enum JoinEnum
        {
            get { return m_joinEnum; }
        }

        /// <summary>
        /// Keys are the validate enums, values their TzValidationReference, so callers cast each
        /// value back.
        /// </summary>
        public System.Collections.Hashtable Fields
        {
            get { return m_frnFields; }
        }
        /// <summary>
        /// Referenztabelle
        /// </summary>
        public Enum ReferenceTable
        {
            // Prefers the key table of the matched join info. Otherwise it returns the target
            // table stored for a join without a reference, or null.
            get
            {
              
                if(m_referenceInfo!=null)
                {
                    return m_referenceInfo.keyTable;
                }
                if(m_referenceTable!=null)
                {
                    return m_referenceTable;
                }
                return null;
            }
        }
        /// <summary>
        /// Referenzkey
        /// </summary>
        public string ReferenceFieldName
        {   
            get
            {
                if (m_referenceInfo != null)
                {
                    return TzAttributProvider.GetShortName(m_referenceInfo.keyEnum);
                }
                return string.Empty;
            }            
        }
        public Enum ReferenceField
        {
            get
            {
                if(m_referenceInfo != null)
                {
                    return m_referenceInfo.keyEnum;
                }
                return null;
            }           
        }
        public  Enum[] ReferenceEnums
        {
            get
            {
                return m_joinAttribute.GetReferenceEnums();
            }
        }

        public TzTableInfo ReferenceTableInfo
        {
            get
            {
                return m_targetTableInfo;
            }

        }
    }
    
}
