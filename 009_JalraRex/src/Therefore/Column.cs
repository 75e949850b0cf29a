/*
 * Describes one index field of a document category as read from JSON: its name, caption, layout,
 * type, validation and access rules. Nearly every value-type member is nullable, so a value
 * missing from the payload stays null instead of defaulting to zero or false. Document reads only
 * ColName, FieldID and FieldType from each column and ignores the rest.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace Therefore
{
    public class Column
    {
        /// <summary>
        /// Document uses this as the key of its metadata dictionary and as each field's name, so
        /// two columns with the same name overwrite each other's metadata entry.
        /// </summary>
        public string ColName { get; set; }
        public string Caption { get; set; }
        public string ForeignCol { get; set; }
        public string DefaultVal { get; set; }
        public string WorkflowField { get; set; }
        public int? FieldNo { get; set; }
        public int? PosX { get; set; }
        public int? PosY { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public int? Length { get; set; }
        public int? BelongsTo { get; set; }
        public int? IndexType { get; set; }
        public int? TabOrderPos { get; set; }
        /// <summary>
        /// Document passes this nullable code to FieldTypeResolver.GetType and keeps the name of
        /// the returned type as the field's data type.
        /// </summary>
        public int? FieldType { get; set; }
        public int? TypeNo { get; set; }
        public bool? DontLoadValues { get; set; }
        public bool? KeepRedundant { get; set; }
        public bool? Mandatory { get; set; }
        public bool? Visible { get; set; }
        public bool? CaseSensitive { get; set; }
        public string IndexDataFieldName { get; set; }
        public int? TypeGroup { get; set; }
        public string TypeTableName { get; set; }
        public string TypeIndexColumn { get; set; }
        public string TypeMultiJoin { get; set; }
        public string TypeMultiInner { get; set; }
        public string TypeMultiOuter { get; set; }
        public bool? IsSingleKeyword { get; set; }
        public bool? IsMultipleKeyword { get; set; }
        public bool? IsForeignDatatype { get; set; }
        public string RegularExpr { get; set; }
        public int? BelongsToTable { get; set; }
        public int? DisplayOrderPos { get; set; }
        public int? CounterMode { get; set; }
        public int? DependencyMode { get; set; }
        public string Guid { get; set; }
        public bool? SelectFromDropDownBox { get; set; }
        /// <summary>
        /// Nested objects such as this one are left null when the payload omits them.
        /// </summary>
        public DisplayProperties DisplayProperties { get; set; }
        public int? ImageDocNo { get; set; }
        public bool? IsImageFieldType { get; set; }
        public bool? IsTabControlFieldType { get; set; }
        public int? ParentFieldNo { get; set; }
        public int? ShowInTabNo { get; set; }
        public List<Tab> Tabs { get; set; }
        public AccessMask AccessMask { get; set; }
        public bool? IsAutoAppendField { get; set; }
        public bool? IsDateTimeFieldType { get; set; }
        public int? Scale { get; set; }
        public string RegExSample { get; set; }
        /// <summary>
        /// Copied unchanged onto each FieldValue that Document builds from this column.
        /// </summary>
        public string FieldID { get; set; }
        public string Formula { get; set; }
        public string Condition { get; set; }
        public ConditionalFormatting ConditionalFormatting { get; set; }
        public bool? IsCalculationTrigger { get; set; }
        public bool? IsFormattingTrigger { get; set; }
        public RoleAccessMask RoleAccessMask { get; set; }
        public bool? SortDescending { get; set; }
    }
}
