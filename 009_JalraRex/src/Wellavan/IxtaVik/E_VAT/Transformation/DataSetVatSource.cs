/*
 * Reads VAT report data from a DataSet into the IVatSource properties that the declaration
 * builders use. Every value comes from the first row of one of three named tables. Flags look in
 * the VAT group table first, then in a fallback table, and fail if neither holds a non-null value.
 * Each column named g_<number> becomes a VatGroup, together with its net_g_ and rate_g_ columns,
 * unless both amounts are missing or zero. All reading happens once, in the constructor.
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
            // The value is parsed from its text form, so the column may hold a bool or a string
            // such as "True". The result picks the net tax rate builder.
            Simplified = bool.Parse(ds.Tables[VatGroupTableName].Rows[0]["vatSimplefied"].ToString());
            ReportDate = (DateTime)ds.Tables[VatGroupTableName].Rows[0]["date"];
            DateFrom = (DateTime)ds.Tables[VatGroupTableName].Rows[0]["dateFrom"];
            DateUntil = (DateTime)ds.Tables[VatGroupTableName].Rows[0]["dateUntil"];
            // These flags later set submission type 3 instead of 1, and form of reporting 2
            // instead of 1.
            Reconciliation = (bool)GetValue(ds, "isReconciliation", ReportFilterTableName);
            PaymentBased = (bool)GetValue(ds, "vatPaymentBased", CurrentClientTableName);
            SwissRounding = (bool)GetValue(ds, "isVATSwissrounded", CurrentClientTableName);

            // Keeps only the digits, so "CHE-123.456.789 MWST" becomes "123456789".
            VatNumber = GetVatCode((string)GetValue(ds, "vatNumber", CurrentClientTableName));
            OrganisationName = (string)ds.Tables[CurrentClientTableName].Rows[0]["name"];
            // Joins 14 digits of report time with 8 digits each of period start and end, 30
            // characters in all. The "hh" format gives the hour on a 12-hour clock.
            BusinessReferenceId = ReportDate.ToString("yyyyMMddhhmmss") + DateFrom.ToString("yyyyMMdd") + DateUntil.ToString("yyyyMMdd");

            var lst = new List<VatGroup>();
            foreach (DataColumn col in ds.Tables[VatGroupTableName].Columns)
            {
                // Matches names like g_200, where the text after "g_" must parse as an int and
                // becomes the group code. Columns named net_g_ and rate_g_ don't start with "g_"
                // and are skipped here.
                if (col.ColumnName.StartsWith("g_") && int.TryParse(col.ColumnName.Substring(2, col.ColumnName.Length - 2), out int code))
                {
                    object amount = GetColumnValue(ds, VatGroupTableName, col.ColumnName);
                    object netAmount = GetColumnValue(ds, VatGroupTableName, $"net_g_{code}");

                    // Groups whose two amounts are both null or zero are dropped, so the builders'
                    // sums count missing codes as zero. For a kept group, rate_g_<code> must be
                    // present and non-null, because null cannot be unboxed to decimal.
                    if ((amount != null && (decimal)amount != 0) || (netAmount != null && (decimal)netAmount != 0))
                    {
                        VatGroup group = new VatGroup
                        {
                            Code = code,
                            Amount = amount == null ? 0 : (decimal)amount,
                            NetAmount = netAmount == null ? 0 : (decimal)netAmount,
                            Rate = (decimal)GetColumnValue(ds, VatGroupTableName, $"rate_g_{code}"),
                            Description = "hardcoded replace in the future",
                        };
                        lst.Add(group);
                    }
                }
            }

            Groups = lst.ToArray();

            // Localized text, later copied into the declaration's various-deduction description.
            DescriptionVariousDeduction = TzLocalization.Localize("various");
        }

        /// <summary>
        /// Looks in the VAT group table first, then in the given table. It throws if the column is
        /// absent or null in both.
        /// </summary>
        private object GetValue(DataSet ds, string columnName, string alterNativeTableName)
        {
            object value = GetColumnValue(ds, VatGroupTableName, columnName);
            if (value != null)
            {
                return value;
            }

            value = GetColumnValue(ds, alterNativeTableName, columnName);
            if(value != null)
            {
                return value;
            }

            throw new Exception($"Missing column {columnName}");
        }

        /// <summary>
        /// Returns null both when the column is missing and when the first row holds DBNull. The
        /// table must exist and have at least one row.
        /// </summary>
        private object GetColumnValue(DataSet ds, string tableName, string columnName)
        {
            if(ds.Tables[tableName].Columns.Contains(columnName) == false || ds.Tables[tableName].Rows[0].IsNull(columnName))
            {
                return null;
            }

            return ds.Tables[tableName].Rows[0][columnName];
        }

        private string GetVatCode(string vatCode)
        {
            return string.Join(string.Empty, vatCode.ToCharArray().Where(c => char.IsDigit(c)).ToArray());
        }

        public bool SwissRounding { get; set; }
        public IList<VatGroup> Groups { get; set; }
        public bool Simplified { get; set; }
        public bool PaymentBased { get; set; }
        public bool Reconciliation { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public DateTime ReportDate { get; set; }
        public string VatNumber { get; set; }
        public string DescriptionVariousDeduction { get; set; }
        public string OrganisationName { get; set; }
        public string BusinessReferenceId { get; set; }
    }
}
