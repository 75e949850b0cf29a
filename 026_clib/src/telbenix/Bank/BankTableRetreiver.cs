/*
 * Fetches bank records from the banks service and copies them into a new DataTable named
 * SourceBank, one row per record. The method awaits the service first and passes the cancellation
 * token through. It then defines eleven string columns and fills each row by column name, so the
 * names used in the loop must match those added above. The rows are added but not accepted here,
 * so they are returned in the Added state.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using TelbeNix.Core.Online;

namespace IxtaVik
{
    public class BankTableRetreiver
    {
        public static async Task<DataTable> GetBankTable(CancellationToken cancellationToken)
        {
            var bankRecords = await ServiceLocator.BanksService.GetBankRecords(cancellationToken);
            
            DataTable tblTab = new DataTable("SourceBank");
            tblTab.Columns.Add("code", typeof(string));
            tblTab.Columns.Add("codeNew", typeof(string));
            tblTab.Columns.Add("branchID", typeof(string));
            tblTab.Columns.Add("name", typeof(string));
            tblTab.Columns.Add("address", typeof(string));
            tblTab.Columns.Add("postAddress", typeof(string));
            tblTab.Columns.Add("city", typeof(string));
            tblTab.Columns.Add("bankPC", typeof(string));
            tblTab.Columns.Add("swift", typeof(string));
            tblTab.Columns.Add("zipCode", typeof(string));
            tblTab.Columns.Add("countryCode", typeof(string));

            // Rows keep the order in which the service enumerates the records; an empty sequence
            // yields a table with all columns but no rows.
            foreach (var bankRecord in bankRecords)
            {
                DataRow row = tblTab.NewRow();
                row["code"] = bankRecord.Iid;
                row["codeNew"] = bankRecord.NewIid;
                row["branchID"] = bankRecord.BranchId;
                row["name"] = bankRecord.BankOrInstitutionName;
                row["address"] = bankRecord.DomicileAddress;
                row["postAddress"] = bankRecord.PostalAddress;
                row["city"] = bankRecord.Place;
                row["bankPC"] = bankRecord.PostalAccount;
                row["swift"] = bankRecord.Bic;
                row["zipCode"] = bankRecord.ZipCode;
                row["countryCode"] = bankRecord.CountryCode;

                tblTab.Rows.Add(row);
            }

            return tblTab;
        }
    }
}
