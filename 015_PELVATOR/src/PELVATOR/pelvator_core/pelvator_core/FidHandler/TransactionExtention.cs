/*
 * Fills in missing account, VAT and cost center ids on each posting of a transaction. It finds
 * them by code in the three lookup tables given.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
    public static class TransactionExtention
    {
        /// <summary>
        /// A posting id is looked up only when it is zero or negative and the posting carries a
        /// trimmed, non-empty code. The match is exact and takes the first row whose "code" equals
        /// it. With no match, the id becomes -1. For example, account code "4400" with no such row
        /// sets AccountFID to -1, and since -1 is still at most 0, a later call looks it up again.
        /// </summary>
        public static void HandleFIDs(this DradaVel.Transaction transaction, DataTable dt_Account, DataTable dt_Vat, DataTable dt_CostCenter)
        {
            foreach (Posting posting in transaction.Postings)
            {
                // ACCOUNT FID
                TzDataRow postingRow = posting;
                // The posting is read through its row view to get the trimmed code string.
                string accountCode = postingRow[TzPostingFrnFilter.account].StringTrimValue;
                if (posting.AccountFID <= 0 && !string.IsNullOrEmpty(accountCode))
                {
                    posting.AccountFID = dt_Account.AsEnumerable()
                        .Where(a => a.GetSafeValue<string>("code", "") == accountCode)
                        .FirstOrDefault()?.GetSafeValue("accountID", -1) ?? -1;
                }

                // VAT FID
                string vatCode = postingRow[TzPostingFrnFilter.vatcode].StringTrimValue;
                if (posting.VatFID <= 0 && !string.IsNullOrEmpty(vatCode))
                {
                    posting.VatFID = dt_Vat.AsEnumerable()
                        .Where(a => a.GetSafeValue<string>("code", "") == vatCode)
                        .FirstOrDefault()?.GetSafeValue("vatID", -1) ?? -1;
                }

                // Costcenter
                string costCenterCode = postingRow[TzPostingFrnFilter.costCenter].StringTrimValue;
                if (posting.CostCenterFID <= 0 && !string.IsNullOrEmpty(costCenterCode))
                {
                    posting.CostCenterFID = dt_CostCenter.AsEnumerable()
                        .Where(a => a.GetSafeValue<string>("code", "") == costCenterCode)
                        .FirstOrDefault()?.GetSafeValue("costcenterID", -1) ?? -1;
                }


            }
        }
    }
}
