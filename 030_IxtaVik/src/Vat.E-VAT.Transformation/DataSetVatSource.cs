/*
 * Builds a VAT report source from a DataSet, reading scalar settings from row 0 of the VAT group
 * table. Some flags fall back to the client or report filter tables. Columns "g_N" with companions
 * "net_g_N" and "rate_g_N" become VatGroup entries. The constructor assigns every property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IxtaVik.E_VAT.Transformation
{
    public class DataSetVatSource : IVatSource
    {
        public const string VatGroupTableName = "_Report_VatGroup";
        public const string CurrentClientTableName = "_Report_CurrentClient";
        public const string ReportFilterTableName = "_Report_ReportFilter";

        public DataSetVatSource(DataSet ds)
        {
            // These reads have no fallback: each column must exist in row 0 with a non-null value
            // of the cast type, or the constructor throws.
            Simplified = (bool)ds.Tables[VatGroupTableName].Rows[0]["vatSimplefied"];
            ReportDate = (DateTime)ds.Tables[VatGroupTableName].Rows[0]["date"];
            DateFrom = (DateTime)ds.Tables[VatGroupTableName].Rows[0]["dateFrom"];
            DateUntil = (DateTime)ds.Tables[VatGroupTableName].Rows[0]["dateUntil"];
            // These values may sit in the VAT group table or in the named fallback table, and
            // GetValue tries them in that order.
            Reconciliation = (bool)GetValue(ds, "isReconciliation", ReportFilterTableName);
            PaymentBased = (bool)GetValue(ds, "vatPaymentBased", CurrentClientTableName);
            SwissRounding = (bool)GetValue(ds, "isVATSwissrounded", CurrentClientTableName);
            VatNumber = GetVatCode((string)GetValue(ds, "vatNumber", CurrentClientTableName));
            OrganisationName = (string)ds.Tables[CurrentClientTableName].Rows[0]["name"];
            // Joins 14, 8 and 8 digits into a 30-character id, so the same report date and period
            // always give the same id.
            BusinessReferenceId = ReportDate.ToString("yyyyMMddhhmmss") +
                                    DateFrom.ToString("yyyyMMdd") +
                                    DateUntil.ToString("yyyyMMdd");

            var list = new List<VatGroup>();
            foreach (DataColumn item in ds.Tables[VatGroupTableName].Columns)
            {
                int groupId;
                // Only a column named "g_" followed by an integer counts: "g_12" yields group 12,
                // "g_x" fails TryParse, and "net_g_12" fails the prefix test.
                if (item.ColumnName.StartsWith("g_") && int.TryParse(item.ColumnName.Substring(2, item.ColumnName.Length - 2), out groupId))
                {
                    var value = GetColumnValue(ds, VatGroupTableName, item.ColumnName);
                    var net_value = GetColumnValue(ds, VatGroupTableName, string.Format("net_g_{0}", groupId));

                    // A group is kept if its amount or its net amount is present and non-zero, and
                    // a missing value counts as zero. Both columns must hold decimals for the
                    // casts to succeed.
                    if ((value != null && (decimal)value != decimal.Zero) || (net_value != null && (decimal)net_value != decimal.Zero))
                    {
                        var group = new VatGroup
                        {
                            Code = groupId,
                            Amount = value != null ? (decimal)value : decimal.Zero,
                            NetAmount = net_value != null ? (decimal)net_value : decimal.Zero,
                            Rate = (decimal)GetColumnValue(ds, VatGroupTableName, string.Format("rate_g_{0}", groupId)),
                            Description = "hardcoded replace in the future"
                        };
                        list.Add(group);
                    }
                }
            }
            Groups = list.ToArray();
            DescriptionVariousDeduction = TzLocalization.Localize("various");
        }

        /// <summary>
        /// Looks in row 0 of the VAT group table first, then of the given table, and throws if
        /// neither has a non-null value.
        /// </summary>
        private object GetValue(DataSet ds, string columnName, string alterNativeTableName)
        {
            object value = GetColumnValue(ds, VatGroupTableName, columnName);
            if (value != null)
                return value;

            value = GetColumnValue(ds, alterNativeTableName, columnName);
            if (value != null)
                return value;

            throw new Exception("Missing column " + columnName);
        }

        /// <summary>
        /// Reads only row 0 and returns null both for an absent column and for DBNull. The table
        /// must exist and have a row.
        /// </summary>
        private object GetColumnValue(DataSet ds, string tableName, string columnName)
        {
            if (ds.Tables[tableName].Columns.Contains(columnName) && !ds.Tables[tableName].Rows[0].IsNull(columnName))
                return ds.Tables[tableName].Rows[0][columnName];

            return null;
        }

        /// <summary>
        /// Drops every non-digit, so "AB-12.34 X" becomes "1234"; input without digits gives an
        /// empty string.
        /// </summary>
        private string GetVatCode(string vatCode)
        {
            return string.Join(string.Empty, vatCode.ToCharArray().Where(c => char.IsDigit(c)).ToArray());
        }

        public bool SwissRounding { get; set; }

        #region IVatSource Members

        public IList<VatGroup> Groups { get; set; }

        #endregion

        #region IVatSource Members

        public bool Simplified { get; set; }

        #endregion

        #region IVatSource Members

        public bool PaymentBased { get; set; }

        #endregion

        #region IVatSource Members

        public bool Reconciliation { get; set; }

        #endregion

        public DateTime DateFrom { get; set; }

        public DateTime DateUntil { get; set; }

        public DateTime ReportDate { get; set; }

        #region IVatSource Members

        public string VatNumber { get; set; }

        #endregion

        #region IVatSource Members

        public string DescriptionVariousDeduction { get; set; }

        #endregion

        #region IVatSource Members

        public string OrganisationName { get; set; }

        #endregion

        #region IVatSource Members

        public string BusinessReferenceId { get; set; }

        #endregion
    }
}
