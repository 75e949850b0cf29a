/*
 * Builds, from the attributes on a table enum value, the column layout and field sets that
 * describe one table. The constructor first walks the values of the table's filter enum type and
 * then those of its foreign filter enum type. Each field with a usable field attribute gets the
 * next column index and is registered in the index-aligned Columns, Cells, ItemArray and
 * fieldNameList and in the name and enum lookups. Along the way fields are ORed into TzFilter sets
 * such as primary, secondary, required and coincidence. IsLinkedTo searches join and reference
 * attributes recursively to decide whether one field leads to another, and GetLinkedField applies
 * it to each field in Filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace IxtaVik
{
    /// <summary>
    /// Класс расширяет информацию из аттрибутов:
    /// Формирует структуру хранения данных<br/>
    /// Формирует структуру фильтров<br/>
    /// </summary>
    public class TzTableInfo : IComparable
    {
        /// <summary>
        /// The name comes from the table settings attribute; CompareTo orders tables by it.
        /// </summary>
        public string TableName
        {
            get
            {
                return settingsAttribute.Name;
            }
        }

        /// <summary>
        /// The key field and its name, both taken from the table settings attribute.
        /// </summary>
        public readonly System.Enum IDColumn;
        public readonly string IDColumnName;

        public readonly System.Enum Table;

        public TzTableSettingsAttribute Settings
        {
            get
            {
                return settingsAttribute;
            }
        }

        public TzTableLicenseAttribute TableLicense
        {
            get
            {
                return licenseAttribute;
            }
        }

        /// <summary>
        /// Returns null for a field that got no column, such as one without a field attribute or a
        /// foreign field skipped because its name was already used.
        /// </summary>
        public TzDataColumn this[System.Enum fieldEnum]
        {
            get
            {
                if (FieldIndexByEnum.ContainsKey(fieldEnum))
                    return Columns[FieldIndexByEnum[fieldEnum]];
                else
                    return null;
            }
        }

        public TzDataColumn this[string fieldName]
        {
            get
            {
                if (FieldIndexByName.ContainsKey(fieldName))
                    return Columns[FieldIndexByName[fieldName]];
                else
                    return null;
            }
        }

        #region Filters
        /// <summary>
        /// All start as TzFilter.EmptyFilter and are rebuilt with | in the constructor. Filter
        /// holds every field that got a column; FilterPrimary holds those from the filter enum and
        /// FilterSecondary those from the foreign filter enum.
        /// </summary>
        public readonly TzFilter Filter = TzFilter.EmptyFilter;
        public readonly TzFilter FilterPrimary = TzFilter.EmptyFilter;
        public readonly TzFilter FilterRequired = TzFilter.EmptyFilter;
        public readonly TzFilter FilterAnomymized = TzFilter.EmptyFilter;
        public readonly TzFilter FilterSecondary = TzFilter.EmptyFilter;
        public readonly TzFilter FilterValidation = TzFilter.EmptyFilter;
        public readonly TzFilter FilterInclude = TzFilter.EmptyFilter;
        public readonly TzFilter FilterCoincedence = TzFilter.EmptyFilter;
        #endregion Filters

        #region String Mapping

        /// <summary>
        /// These two cover columns from both enum lists, while each Hashtable pair below covers
        /// only one list: the filter pair the filter enum, the frn pair the foreign one.
        /// </summary>
        public readonly Dictionary<System.Enum, string> AllEnumString;
        public readonly Dictionary<string, System.Enum> AllStringEnum;

        public readonly Hashtable filterEnumString;
        public readonly Hashtable filterStringEnum;

        public readonly Hashtable frnFilterEnumString;
        public readonly Hashtable frnFilterStringEnum;
        #endregion String Mapping

        #region DataColumn information
        /// <summary>
        /// Columns, Cells, ItemArray and fieldNameList are index-aligned: position i holds the
        /// column with index i, its cell, its default value and its name.
        /// </summary>
        public readonly List<TzDataColumn> Columns;
        public readonly object[] ItemArray;
        public readonly List<TzDataCell> Cells;

        public readonly Dictionary<string, int> FieldIndexByName;
        public readonly Dictionary<System.Enum, int> FieldIndexByEnum;

        public readonly List<System.Enum> filterEnumList;
        public readonly List<System.Enum> frnFlterEnumList;
        public readonly List<string> fieldNameList;

        /// <summary>
        /// Counts the values of both enum lists before any are skipped, so ItemArray can be longer
        /// than Columns, and its unused tail stays null.
        /// </summary>
        public readonly int CountFields;

        /// <summary>
        /// Each is set to the field whose column name is "clientFID" or "clientID", "userFID" or
        /// "modifyDate" respectively. A later match wins, so a foreign field replaces a primary
        /// one, and each stays null when nothing matches.
        /// </summary>
        public readonly System.Enum enumClientFID;
        public readonly System.Enum enumUserFID;
        public readonly System.Enum enumModifyDate;

        /// <summary>
        /// Описывает таблицу. Является таблицей модификации
        /// </summary>
        public readonly TzModifyTableAttribute modifyTableAttribute;

        /// <summary>
        /// Описывает таблицу. Является таблицей проверки сопоставимости
        /// </summary>
        public readonly TzValidationTableInfoAttribute validationTableAttribute;

        /// <summary>
        /// Описывает таблицу. Таблица тоже является столбцом. параметры:<br/>
        /// - Заголовок столбца,<br/>
        /// - комментарий таблицы<br/>
        /// - размерность, тип конструктора (for AFО - ?)<br/>
        /// - класс таблицы в виде ENUM (T._Person - Person)
        /// - Имя таблицы, имя и тип BO (TZ - "tzPerson","tzPersonBo","Person") ?
        /// - Класс BO ?
        /// </summary>
        public readonly TzTableSettingsAttribute settingsAttribute;

        /// <summary>
        /// FieldAttributes is keyed by field enum from both lists, including entries whose
        /// attribute is null.
        /// </summary>
        public readonly TzTableLicenseAttribute licenseAttribute;
        public readonly TzCoincedenceClassAttribute coincedenceAttribute;
        public readonly Dictionary<System.Enum, TzFieldAttribute> FieldAttributes;
        public readonly Dictionary<System.Enum, TzReferenceAttribute> ReferenceAttributes;
        #endregion DataColumn information

        /// <summary>
        /// Starts at -2, so NewID hands out -2, -3, -4 and so on, separately for each TzTableInfo.
        /// </summary>
        private int idCounter = -2;

        #region Constructors
        public TzTableInfo(System.Enum table)
        {
            try
            {
                // Incremented before each column is built, so the first column gets 0. Example:
                // three primary and two foreign fields with attributes get indexes 0 to 4.
                int index = -1;

                this.Table = table;

                settingsAttribute = TzAttributProvider.GetTableSettingsAttribute(table);
                licenseAttribute = TzAttributProvider.GetTableLicenseAttribute(table);
                modifyTableAttribute = TzAttributProvider.GetModifyTableAttribute(table);
                validationTableAttribute = TzAttributProvider.GetValidationTableInfoAttribute(table);

                IDColumn = settingsAttribute.KeyEnum;
                IDColumnName = settingsAttribute.KeyEnumName;

                // GetEnums lists the values of the enum types named in the table settings;
                // together their counts size every collection below.
                filterEnumList = TzAttributProvider.GetEnums(settingsAttribute.FilterType);
                frnFlterEnumList = TzAttributProvider.GetEnums(settingsAttribute.ForeignFilterType);

                CountFields = filterEnumList.Count + frnFlterEnumList.Count;

                fieldNameList = new List<string>(CountFields);
                AllEnumString = new Dictionary<System.Enum, string>(CountFields);
                AllStringEnum = new Dictionary<string, System.Enum>(CountFields);

                Columns = new List<TzDataColumn>(CountFields);
                Cells = new List<TzDataCell>(CountFields);
                ItemArray = new object[CountFields];
                FieldIndexByName = new Dictionary<string, int>(CountFields);
                FieldIndexByEnum = new Dictionary<System.Enum, int>(CountFields);

                filterEnumString = new Hashtable(filterEnumList.Count);
                filterStringEnum = new Hashtable(filterEnumList.Count);

                frnFilterEnumString = new Hashtable(frnFlterEnumList.Count);
                frnFilterStringEnum = new Hashtable(frnFlterEnumList.Count);

                FieldAttributes = new Dictionary<System.Enum, TzFieldAttribute>(CountFields);
                ReferenceAttributes = new Dictionary<System.Enum, TzReferenceAttribute>(CountFields);

                foreach (System.Enum filterEnumField in filterEnumList)
                {
                    TzFieldAttribute attr = TzAttributProvider.GetFieldAttribute(filterEnumField);
                    // Recorded even when attr is null, so FieldAttributes has an entry for every
                    // primary field, while only fields with an attribute become columns.
                    FieldAttributes.Add(filterEnumField, attr);

                    if (attr != null)
                    {
                        Filter = Filter | filterEnumField;
                        FilterPrimary = FilterPrimary | filterEnumField;
                        TzDataColumn column = new TzDataColumn(
                            filterEnumField, attr.Name,
                            attr.FieldType, attr.Type, attr.MinSymbols, attr.MaxSymbols,
                            attr.UseTrim, ++index);

                        string strFilterField = attr.Name;
                        fieldNameList.Add(strFilterField);

                        Columns.Add(column);
                        Cells.Add(new TzDataCell(column));
                        ItemArray[index] = column.DefValue;

                        // Dictionary.Add throws on a repeated key, so two primary fields must not
                        // share attr.Name.
                        FieldIndexByName.Add(strFilterField, index);
                        FieldIndexByEnum.Add(filterEnumField, index);

                        AllEnumString.Add(filterEnumField, strFilterField);
                        AllStringEnum.Add(strFilterField, filterEnumField);


                        filterEnumString.Add(filterEnumField, strFilterField);
                        filterStringEnum.Add(strFilterField, filterEnumField);

                        if (strFilterField == "clientFID" || strFilterField == "clientID")
                            enumClientFID = filterEnumField;

						if (strFilterField == "userFID")
							enumUserFID = filterEnumField;

						if (strFilterField == "modifyDate")
							enumModifyDate = filterEnumField;
                    }

                    // Coincidence, required and anonymized membership do not depend on the field
                    // attribute, so a field can be in these sets without having a column.
                    if (TzAttributProvider.GetCoincedenceFieldAttribute(filterEnumField) != null)
                        FilterCoincedence = FilterCoincedence | filterEnumField;

                    TzDescriptionAttribute descriptionAttribute = TzAttributProvider.GetDescriptionAttributte(filterEnumField);
                    if (descriptionAttribute != null)
                        if (descriptionAttribute.RequieredState == TzRequieredState.requiered)
                            FilterRequired = FilterRequired | filterEnumField;

                    // anonymized fields filter
                    if (TzAttributProvider.GetAnoymizedFieldAttribute(filterEnumField) != null)
                        FilterAnomymized = FilterAnomymized | filterEnumField;
                }

                foreach (System.Enum frnEnumField in frnFlterEnumList)
                {
                    // Both attributes are read for every foreign field, and ReferenceAttributes
                    // gets an entry even when the value is null.
                    TzReferenceAttribute ReferenceAttribute = TzAttributProvider.GetReferenceAttribute(frnEnumField);
                    TzReferenceAttribute recurceAttribute = TzAttributProvider.GetRecursiveReferenceAttribute(frnEnumField);

                    ReferenceAttributes.Add(frnEnumField, ReferenceAttribute);

                    // With a recursive reference, the type and length rules come from the field
                    // attribute of the referenced enum, while the column name comes from the
                    // reference attribute.
                    if (recurceAttribute != null)
                    {
                        TzFieldAttribute attr = TzAttributProvider.GetFieldAttribute(recurceAttribute.ReferenceEnum);
                        FieldAttributes.Add(frnEnumField, attr);
                        // ein Fremdfeld mit dem Namen einer Spalte der Tabelle (z. B. das veraltete TzPersonFrnFilter.isMale
                        // neben TzPersonFilter.isMale) ist diese Spalte: keine zweite Spalte gleichen Namens
                        if (attr != null && !FieldIndexByName.ContainsKey(ReferenceAttribute.Name))
                        {
                            Filter = Filter | frnEnumField;
                            FilterSecondary = FilterSecondary | frnEnumField;
                            TzDataColumn column = new TzDataColumn(
                                frnEnumField, ReferenceAttribute.Name,
                                attr.FieldType, attr.Type, attr.MinSymbols, attr.MaxSymbols,
                                attr.UseTrim, ++index);

                            string strFilterField = ReferenceAttribute.Name;
                            fieldNameList.Add(strFilterField);

                            Columns.Add(column);
                            Cells.Add(new TzDataCell(column));
                            ItemArray[index] = column.DefValue;

                            FieldIndexByName.Add(strFilterField, index);
                            FieldIndexByEnum.Add(frnEnumField, index);

                            AllEnumString.Add(frnEnumField, strFilterField);
                            AllStringEnum.Add(strFilterField, frnEnumField);

                            frnFilterEnumString.Add(frnEnumField, strFilterField);
                            frnFilterStringEnum.Add(strFilterField, frnEnumField);

                            if (strFilterField == "clientFID" || strFilterField == "clientID")
                                enumClientFID = frnEnumField;

							if (strFilterField == "userFID")
								enumUserFID = frnEnumField;

							if (strFilterField == "modifyDate")
								enumModifyDate = frnEnumField;
                        }
                    }
                    else
                    {
                        // Without a recursive reference, the foreign field's own field attribute
                        // supplies both the rules and the column name.
                        TzFieldAttribute attr = TzAttributProvider.GetFieldAttribute(frnEnumField);
                        FieldAttributes.Add(frnEnumField, attr);
                        // ein Fremdfeld mit dem Namen einer Spalte der Tabelle (TzPersonFrnFilter.isMale, veraltet) ist diese
                        // Spalte: kein zweites Mal (sonst bricht FieldIndexByName.Add den Aufbau der Tabelle ab)
                        if (attr != null && !FieldIndexByName.ContainsKey(attr.Name))
                        {
                            Filter = Filter | frnEnumField;
                            FilterSecondary = FilterSecondary | frnEnumField;
                            TzDataColumn column = new TzDataColumn(
                                frnEnumField, attr.Name,
                                attr.FieldType, attr.Type, attr.MinSymbols, attr.MaxSymbols,
                                attr.UseTrim, ++index);

                            string strFilterField = attr.Name;
                            fieldNameList.Add(strFilterField);

                            Columns.Add(column);
                            Cells.Add(new TzDataCell(column));
                            ItemArray[index] = column.DefValue;

                            FieldIndexByName.Add(strFilterField, index);
                            FieldIndexByEnum.Add(frnEnumField, index);

                            AllEnumString.Add(frnEnumField, strFilterField);
                            AllStringEnum.Add(strFilterField, frnEnumField);

                            frnFilterEnumString.Add(frnEnumField, strFilterField);
                            frnFilterStringEnum.Add(strFilterField, frnEnumField);

                            if (strFilterField == "clientFID" || strFilterField == "clientID")
                                enumClientFID = frnEnumField;

							if (strFilterField == "userFID")
								enumUserFID = frnEnumField;

							if (strFilterField == "modifyDate")
								enumModifyDate = frnEnumField;
                        }
                    }

                    // The validation and include sets are built only from foreign fields.
                    if (TzAttributProvider.GetValidationFieldAttribute(frnEnumField) != null)
                        FilterValidation = FilterValidation | frnEnumField;

                    // include fields filter
                    if (TzAttributProvider.GetIncludeFieldAttribute(frnEnumField) != null)
                        FilterInclude = FilterInclude | frnEnumField;

                    // coincedence fields filter
                    if (TzAttributProvider.GetCoincedenceFieldAttribute(frnEnumField) != null)
                        FilterCoincedence = FilterCoincedence | frnEnumField;
                }

                // These filters are marked read-only once every field has been added.
                Filter.ReadOnly = true;
                FilterPrimary.ReadOnly = true;
                FilterRequired.ReadOnly = true;
                FilterSecondary.ReadOnly = true;
                FilterValidation.ReadOnly = true;
                FilterCoincedence.ReadOnly = true;

                coincedenceAttribute = TzAttributProvider.GetCoincedenceClassAttribute(table);
            }
            catch (Exception) { }
        }
        #endregion Constructors

        #region Public Members

        /// <summary>
        /// Post-decrement returns the current value and then lowers it: the first call returns -2
        /// and leaves the counter at -3.
        /// </summary>
        public int NewID()
        {
            return idCounter--;
        }

        public System.Enum GetLinkedField(System.Enum fieldEnum)
        {
            // Walks Filter in its own order and returns the first field linked to fieldEnum, or
            // null if none is.
            foreach (System.Enum enumFiled in Filter)
                if (IsLinkedTo(enumFiled, fieldEnum))
                    return enumFiled;
            return null;
        }

        public bool IsPrimaryField(System.Enum enumField)
        {
            return FilterPrimary.Contains(enumField);
        }

        public bool IsSecondaryField(System.Enum enumField)
        {
            return FilterSecondary.Contains(enumField);
        }
        #endregion Public Members

        int IComparable.CompareTo(object obj)
        {
            // Orders by TableName with string.CompareTo, which uses the current culture; any other
            // object, including null, gives -1.
            TzTableInfo info = obj as TzTableInfo;
            if (info != null)
                return TableName.CompareTo(info.TableName);
            else
                return -1;
        }

        /// <summary>
        /// True when the table carries a modify-table attribute.
        /// </summary>
        public bool IsModifyTable
        {
            get
            {
                return modifyTableAttribute != null;
            }
        }

        public bool UseGlobalID
        {
            get
            {
                // False whenever the table has no validation attribute.
                return validationTableAttribute != null && validationTableAttribute.UseGlobalID;
            }
        }

        #region IsLinkedTo
        public static bool IsLinkedTo(System.Enum enumFiled, System.Enum etalonFiled)
        {
            // One visited table serves the whole search, so each field is expanded at most once
            // and cyclic references end with false instead of endless recursion.
            Hashtable htCheckedFields = new Hashtable();
            return IsLinkedTo(enumFiled, etalonFiled, htCheckedFields);
        }

        private static bool IsLinkedTo(System.Enum enumFiled, System.Enum etalonFiled, Hashtable htCheckedFields)
        {
            if (htCheckedFields.Contains(enumFiled))
                return false;

            htCheckedFields.Add(enumFiled, enumFiled);

            // check join params
            TzJoinAttribute joinAttribute = TzAttributProvider.GetJoinAttribute(enumFiled);
            if (joinAttribute != null)
            {
                // GetInfo is asked for the reference toward etalonFiled. A key equal to it is a
                // direct link; any other key is searched further before the join's reference enums
                // are tried.
                TzReferenceInfo reference = joinAttribute.GetInfo(etalonFiled);

                // direct join
                if (reference != null && reference.keyEnum.Equals(etalonFiled))
                    return true;

                // recursive reference
                if (reference != null)
                    if (IsLinkedTo(reference.keyEnum, etalonFiled, htCheckedFields))
                        return true;

                // indirect join - several references
                List<System.Enum> conditionRefs = new List<System.Enum>(joinAttribute.GetReferenceEnums());
                // Each reference enum of the join is searched with the same visited table, so a
                // field already expanded through the key above is not searched again.
                foreach (System.Enum conditionRef in conditionRefs)
                    if (IsLinkedTo(conditionRef, etalonFiled, htCheckedFields))
                        return true;
            }

            // check links by reference param
            TzReferenceAttribute refAttribute = TzAttributProvider.GetReferenceAttribute(enumFiled);
            // A plain reference attribute is followed last. Example: A references C, and C's join
            // gives B as the key for B, so IsLinkedTo(A, B) visits A, then C, and returns true. If
            // C referred back to A instead, A would already be visited and that branch would end
            // with false.
            if (refAttribute != null)
                if (IsLinkedTo(refAttribute.ReferenceEnum, etalonFiled, htCheckedFields))
                    return true;

            return false;
        }
        #endregion IsLinkedTo
    }
}
