/*
 * Maps tables to the fields whose values get rewritten during XML replacement. Each field enum in
 * a table's filter is checked for an attached TzXmlReplaceField attribute, and every one found is
 * collected into a TzXmlReplaceInfo for that table. FillReplaceTables then stores one such info
 * for each table that has at least one replace field, keyed by the upper-cased table name. Callers
 * look up a field by name, ignoring case, and call its ReplaceValue to transform a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace IxtaVik
{
    public abstract class TzXmlReplaceField : Attribute
    {
        public readonly string Name;
        private Enum m_fieldEnum;
        
        public TzXmlReplaceField(object fieldEnum)
        {
            // A non-enum argument throws InvalidCastException at this cast.
            m_fieldEnum = (Enum)fieldEnum;
            Name = TzAttributProvider.GetShortName((Enum)fieldEnum).ToUpper();
        }

        /// <summary>
        /// Subclasses can override this to report a different enum than the one the attribute was
        /// built with.
        /// </summary>
        public virtual Enum MasterValueField
        {
            get
            {
                return m_fieldEnum;
            }
        }

        public abstract string ReplaceValue(string value);
    }



    public class TzXmlReplaceInfo
    {
        private string m_tableName;
        private List<TzXmlReplaceField> m_fields;

        public TzXmlReplaceInfo(Enum tableEnum)
        {
            TzTableInfo ti = TzTableProvider.Instance[tableEnum];
            Init(ti);
        }

        public TzXmlReplaceInfo(TzTableInfo tableInfo)
        {
            Init(tableInfo);
        }        
        
        public string TableName
        {
            get { return m_tableName; }
        }

        public List<TzXmlReplaceField> Fields
        {
            get { return m_fields; }
        }

        private void Init(TzTableInfo tableInfo)
        {
            m_tableName = tableInfo.TableName;
            m_fields = new List<TzXmlReplaceField>();

            foreach (Enum fieldEnum in tableInfo.Filter)
            {
                TzXmlReplaceField renameInfo = TzAttributProvider.GetAttribute(fieldEnum, typeof(TzXmlReplaceField)) as TzXmlReplaceField;

                if (renameInfo != null)
                {
                    Fields.Add(renameInfo);
                }
            }
        }

        public TzXmlReplaceField GetField(string fieldName)
        {
            foreach (TzXmlReplaceField replaceField in this.Fields)
            {
                if (replaceField.Name.ToUpper() == fieldName.ToUpper())
                    return replaceField;
            }
            return null;
        }

        public static void FillReplaceTables(Hashtable htReplaceInfo)
        {
            foreach (TzTableInfo tableInfo in TzTableProvider.Instance.tableInfoList)
            {
                TzXmlReplaceInfo replaceInfo = new TzXmlReplaceInfo(tableInfo);
                // Tables without replace fields are skipped, and Hashtable.Add throws if two
                // tables share the same upper-cased name.
                if (replaceInfo.Fields.Count > 0)
                    htReplaceInfo.Add(replaceInfo.TableName.ToUpper(), replaceInfo);
            }
        }
    }
}
