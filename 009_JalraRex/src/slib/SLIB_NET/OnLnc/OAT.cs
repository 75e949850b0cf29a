/*
 * Collects the transactions for a mass change. It reads the transaction keys of postings in the
 * current transaction view for the client's fiscal year, narrows them to the selected rows if
 * there are any, and builds a list of distinct transaction IDs. It then loads the full
 * transactions and postings for those IDs, along with account and VAT tables, and adds all four to
 * the client's output. If any step returns a non-zero error code, the method returns it at once,
 * so nothing reaches the output unless every query succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;
using static IxtaVik.TzFilter;
using static JalraRex.TzAccessoryFunctionsCommon;
using static JalraRex.TzSharedDataManager;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        // bllLoadTransactions, bllGetTransactions, bllGetTransaction und bllFindTransaction stehen im Build in
        // OAT.Transactions.cs (dorthin verschoben)
        internal static TzCommandError bllGetTransactionsForMassChange(TzNetClient TZ_CI)
        {
            DataSet ds_in = TZ_CI.ds_in;
            DataSet ds_out = TZ_CI.ds_out;

            // Cria um DataViewManager para obter as transações que estão selecionadas.
			TzDBDataViewManager dvm = null;

            TzCommandError returnValue = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Transactions, ref dvm);
            // Error codes are compared as ushort: zero means success, and any other value is
            // passed back unchanged to the caller.
            if ((ushort)returnValue != 0)
            {
                return returnValue;
            }

            TzDBManager db = new TzDBManager(TZ_CI, TzTable.Postings);
			returnValue = dvm.FillDBManager(db, true);
			if ((ushort)returnValue != 0)
			{
				return returnValue;
			}

            // This pass needs only the transaction key of each posting. So only transactionFID is
            // selected, foreign columns are cleared, and rows are limited to the client's fiscal
            // year.
            db.SelFlt = db.SelFlt.Empty | TzPostingFilter.transactionFID;
            db.FrnFlt = db.FrnFlt.Empty;
            db.Criteria.Add(TzPostingFrnFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);

            DataTable trans = null;
            // The last argument is true only when the view has selected rows, the same condition
            // that picks the branch below.
            returnValue = dvm.FillDBTable(db, ref trans, dvm.DataView.SelectedItems.Rows.Count > 0);
            if ((ushort)returnValue != 0)
            {
                return returnValue;
            }

            // Isto pressupõe que as linhas no DataView se mantém igual que aos do DataTable, o que não é
            // completamente verdade. Porém uma transação não pode ser inserida pelo que o primeiro pode
            // ser um subset do segundo mas nunca ao contrário.
            DataTable trans_tmp = null;
            if (dvm.DataView.SelectedItems.Rows.Count > 0)
            {
                // Clone copies the schema without rows. Each selected view row's itemNum is used
                // as an index into trans, so itemNum 3 imports trans.Rows[3]. With no selection,
                // every row of trans is used as is.
                trans_tmp = trans.Clone();
                foreach (DataRow row in dvm.DataView.SelectedItems.Rows)
                {
                    trans_tmp.ImportRow(trans.Rows[(int)row["itemNum"]]);
                }
            }
            else
            {
                trans_tmp = trans;
            }

            List<Guid> freeGuids = new List<Guid>();
            // Several postings can share one transaction, so the Contains check keeps each ID
            // once. For example, postings with IDs A, A, B give the list [A, B].
            foreach (DataRow row in trans_tmp.Rows)
            {
                Guid gid = (Guid)row["transactionFID"];
                if (!freeGuids.Contains(gid))
                {
                    freeGuids.Add(gid);
                }
            }

            // A new manager is created so that the postings filters from the first pass do not
            // carry over. Transactions are ordered by raw entry date, then by document number.
            db = new TzDBManager(TZ_CI);
            db.Table = TzTable.Transactions;
            db.SelFlt = db.SelFlt.All;
            db.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.In, freeGuids);
            db.Order.Add(TzTransactionFilter.rawEntryDate);
            db.Order.Add(TzTransactionFilter.docNum);
            DataTable tran = null;
            returnValue = db.dbSelect(out tran);
            
            if ((ushort)returnValue != 0)
            {
                return returnValue;
            }
            // POSTINGS
            db.Table = TzTable.Postings;
            db.SelFlt = db.SelFlt.All;
            // Postings for the same IDs are loaded with country, transaction type and account
            // number columns joined in.
            db.FrnFlt = db.FrnFlt.Empty | TzPostingFrnFilter.countryShortSign | TzPostingFrnFilter.countrySign | TzPostingFrnFilter.countryName | TzPostingFrnFilter.showTrType | TzPostingFrnFilter.accountNum;
            db.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In, freeGuids);
            db.Order.Add(TzPostingFrnFilter.rawEntryDate);
            db.Order.Add(TzPostingFrnFilter.showEntryDate);
            db.Order.Add(TzPostingFilter.itemNumber);
            DataTable post = null;
            returnValue = db.dbSelect(out post);
            if ((ushort)returnValue != 0)
            {
                return returnValue;
            }
            DataTable account = null;
            returnValue = GetAccountTable(TZ_CI, ref account);
            if ((ushort)returnValue != 0)
            {
                return returnValue;
            }
            DataTable vat = null;
            // The VAT table is built from the fetched postings, so it must run after the postings
            // select.
            returnValue = GetVATTable(TZ_CI, post, ref vat);
            if ((ushort)returnValue != 0)
            {
                return returnValue;
            }
            
            TZ_CI.AddOutTable(tran, null, true);
            TZ_CI.AddOutTable(post, null, true);
            TZ_CI.AddOutTable(account, null, true);
            TZ_CI.AddOutTable(vat, null, true);

            return returnValue;
        }
        // bllSaveMassChangedTransactions steht im Build in OAT.MassChange.cs (dorthin verschoben)
    }
}
