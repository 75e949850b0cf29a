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
        // Internal functions
        internal static TzCommandError bllLoadTransactions(TzNetClient TZ_CI)
        {
            // A variável guid limita as transações por furl
            List<Guid> guid = null;            
            if (TZ_CI.ds_in.Tables.Contains("Transaction"))
            {
                guid = new List<Guid>();
                foreach (DataRow row in TZ_CI.ds_in.Tables["Transaction"].Rows)
                {
                    guid.Add((Guid)row["transactionID"]);
                }
            }

            TzDBManager db = new TzDBManager(TZ_CI);

            // TRANSACTIONS
            db.Table = TzTable.Transactions;
            db.SelFlt = db.SelFlt.All;
            db.FrnFlt = db.FrnFlt.Empty | TzTransactionFrnFilter.documentShowID;
            db.Order.Add(TzTransactionFilter.rawEntryDate);
            db.Criteria.Add(TzTransactionFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);
            db.Criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.EqualTo, false);

            if (guid != null)
            {
                db.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.In, guid);
            }

            db.Order.Add(TzTransactionFilter.docNum);
            DataTable dt;            

            TzCommandError ret = db.dbSelect(out dt);
            if ((short)ret != 0)
            {
                return ret;
            }

            // POSTINGS is added as a dependency

            db.Table = TzTable.Postings;
            db.SelFlt = db.SelFlt.All;
            db.FrnFlt = db.FrnFlt.Empty
                | TzPostingFrnFilter.countryShortSign | TzPostingFrnFilter.countrySign | TzPostingFrnFilter.countryName | TzPostingFrnFilter.showTrType | TzPostingFrnFilter.accountNum | TzPostingFrnFilter.wpNum
                | TzPostingFrnFilter.accountName | TzPostingFrnFilter.RUAccountName | TzPostingFrnFilter.prName | TzPostingFrnFilter.mainAccountName | TzPostingFrnFilter.subAccountName;
            db.Order.Add(TzPostingFrnFilter.rawEntryDate);
            db.Criteria.Add(TzPostingFrnFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);
            db.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.EqualTo, false);

            if (guid != null)
            {
                db.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In, guid);
            }

            db.Order.Add(TzPostingFrnFilter.showEntryDate);
            db.Order.Add(TzPostingFilter.itemNumber);
            DataTable pt;
            ret = db.dbSelect(out pt);
            if ((short)ret != 0)
            {
                return ret;
            }

            TZ_CI.AddOutTable(dt, null, true);
            TZ_CI.AddOutTable(pt, null, true);

            return ret;
        }
        internal static TzCommandError bllGetTransactionsForMassChange(TzNetClient TZ_CI)
        {
            DataSet ds_in = TZ_CI.ds_in;
            DataSet ds_out = TZ_CI.ds_out;

            // Cria um DataViewManager para obter as transações que estão selecionadas.
			TzDBDataViewManager dvm = null;

            TzCommandError returnValue = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Transactions, ref dvm);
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

            db.SelFlt = db.SelFlt.Empty | TzPostingFilter.transactionFID;
            db.FrnFlt = db.FrnFlt.Empty;
            db.Criteria.Add(TzPostingFrnFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);

            DataTable trans = null;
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
            foreach (DataRow row in trans_tmp.Rows)
            {
                Guid gid = (Guid)row["transactionFID"];
                if (!freeGuids.Contains(gid))
                {
                    freeGuids.Add(gid);
                }
            }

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
        internal static TzCommandError bllGetTransactions(TzNetClient TZ_CI)
        {
            TzCommandError ret = TzCommandError.ok;
            DataSet ds_in = TZ_CI.ds_in;
            DataSet ds_out = TZ_CI.ds_out;

            // Cria um DataViewManager para obter as transações que estão selecionadas.
            TzDBDataViewManager dvm = null;

            ret = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Transactions, ref dvm);
            if ((ushort)ret != 0)
            {
                return ret;
            }

            TzDBManager db = new TzDBManager(TZ_CI, TzTable.Postings);
            if (dvm.IsStatic && !TZ_CI.ShowAllLastTransaction)
            {
                db.Criteria.Add(TzPostingFrnFilter.userID, TzSQLOperator.EqualTo, TZ_CI.UserID);
            }
            DataTable tbTrans = null;

            ret = dvm.FillDBManager(db, true);
            if ((ushort)ret != 0)
            {
                return ret;
            }

            // Obter o critério relativo à data e verificar o seu operador
            var dataCriteria = db.Criteria.Cast<TzCriteriaItem>().Where(x => x.enumValue.Equals(TzPostingFrnFilter.rawEntryDate) && x.objValue is DateTime);
            bool hasEqualOperator = dataCriteria.Any(x => x.op.Equals(TzSQLOperator.EqualTo));
            bool hasBTOperator = dataCriteria.Any(x => x.op.Equals(TzSQLOperator.BetweenAND) || x.op.Equals(TzSQLOperator.BetweenOR));
            bool hasLTOperator = dataCriteria.Any(x => x.op.Equals(TzSQLOperator.LessThan) || x.op.Equals(TzSQLOperator.LessThanOrEqual));

            if (hasEqualOperator || (hasBTOperator && hasLTOperator))
            {
                db.Criteria.Add(TzPostingFrnFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            }
            else
            {
                db.Criteria.Add(TzPostingFrnFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);
            }

            ret = dvm.FillDBTable(db, ref tbTrans);
            if ((ushort)ret != 0)
            {
                return ret;
            }

            TZ_CI.AddOutTable(tbTrans);

            return ret;
        }
        internal static TzCommandError bllGetTransaction(TzNetClient TZ_CI)
        {
            TzCommandError ret = TzCommandError.ok;
            // Só é permitido pedir uma transação de cada vez.
            ret = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transactions, 1, TzFilter.EmptyFilter | TzTransactionFilter.transactionID | TzTransactionFilter.trTypeShowID);
            if ((ushort)ret != 0)
            {
                return ret;
            }
            DataTable dt = TZ_CI.GetDataTableIn(TzTable.Transactions);
            TzDataRow row = new TzDataRow(dt.Rows[0]);

            ret = GetTransaction(TZ_CI, row);
            if ((ushort)ret != 0)
            {
                return ret;
            }

            return AnalizeDefNumRange(TZ_CI);
        }
        internal static TzCommandError bllFindTransaction(TzNetClient TZ_CI)
        {
            TzCommandError ret = TzCommandError.ok;
            ret = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transactions, 1, TzFilter.EmptyFilter | TzTransactionFilter.docNum);
            if ((ushort)ret != 0)
            {
                return ret;
            }

            TzDataRow row = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.Transactions).Rows[0]);

            // Procura registo a partir do docNum
            TzDBManager db = new TzDBManager(TZ_CI) { Table = TzTable.Transactions };
            db.SelFlt = db.SelFlt.All;
            db.Order.Add(TzTransactionFilter.rawEntryDate);
            db.Criteria.Add(TzTransactionFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);
            db.Criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.EqualTo, false);
            db.Criteria.Add(TzTransactionFilter.docNum, TzSQLOperator.EqualTo, row[TzTransactionFilter.docNum].IntValue);

            DataTable table = null;
            ret = db.dbSelect(out table);
            if ((ushort)ret != 0)
            {
                return ret;
            }
            if (table.Rows.Count == 0)
            {
                return TzCommandError.defErrCodeNoRecordsFound; 
            }
            else if (table.Rows.Count > 1)
            {
                return TzCommandError.defErrCodeMultipleRecordsFound; 
            }

            row = new TzDataRow(table.Rows[0]);

            return GetTransaction(TZ_CI, row);
        }
        internal static TzCommandError bllSaveMassChangedTransactions(TzNetClient TZ_CI)
        {
            TzCommandError returnValue = TzCommandError.ok;
            DataSet ds_in = TZ_CI.ds_in;
            DataSet ds_out = TZ_CI.ds_out;

            TzDBManager db = new TzDBManager(TZ_CI);

            TzDataTable trans = new TzDataTable(ds_in.Tables["Transaction"]);
            TzDataTable posts = new TzDataTable(ds_in.Tables["Posting"]);

            List<Guid> invoiceGuids = new List<Guid>();
            List<Guid> paymentGuids = new List<Guid>();
            foreach (TzDataRow row in trans.Rows)
            {
                TzTransactionType type = (TzTransactionType)row[TzTransactionFilter.trTypeShowID].IntValue;
                if (type == TzTransactionType.Invoice)
                {
                    invoiceGuids.Add(row.Guid);
                }
                else if (type == TzTransactionType.Payment)
                {
                    paymentGuids.Add(row.Guid);
                }
            }

            Dictionary<int, TzTransactionNumberArray> dates = new Dictionary<int, TzTransactionNumberArray>();
            foreach (TzDataRow row in trans.Rows)
            {
                returnValue = TransactionRowProcessing(TZ_CI, row, null, dates);
                if ((ushort)returnValue != 0)
                {
                    return returnValue;
                }
            }

            using (DataSet ds = new DataSet())
            {
                ds.Tables.Add(trans.Export());
                ds.Tables.Add(posts.Export());
                if (invoiceGuids.Count > 0)
                {
                    // Faturas
                    db.Table = TzTable.Invoices;
                    db.SelFlt = db.SelFlt.All;
                    db.FrnFlt = db.FrnFlt.Empty;
                    db.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.In, invoiceGuids);
                    db.Criteria.Add(TzInvoiceFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
                    db.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.EqualTo, false);

                    DataTable ci = null;
                    returnValue = db.dbSelect(out ci);
                    if ((ushort)returnValue != 0)
                    {
                        return returnValue;
                    }
                    ds.Tables.Add(ci);
                }
                if (paymentGuids.Count > 0)
                {
                    // Pagamentos
                    db.Table = TzTable.Payments;
                    db.SelFlt = db.SelFlt.All;
                    db.FrnFlt = db.FrnFlt.Empty;
                    db.Criteria.Add(TzPaymentFilter.paymentID, TzSQLOperator.In, paymentGuids);
                    db.Criteria.Add(TzPaymentFrnFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
                    db.Criteria.Add(TzPaymentFrnFilter.isDeleted, TzSQLOperator.EqualTo, false);

                    DataTable payTab = null;
                    returnValue = db.dbSelect(out payTab);
                    if ((ushort)returnValue != 0)
                    {
                        return returnValue;
                    }
                    ds.Tables.Add(payTab);

                    // RUN
                    db.Table = TzTable.PaymentsRun;
                    db.SelFlt = db.SelFlt.All;
                    db.FrnFlt = db.FrnFlt.Empty;
                    db.Criteria.Add(TzPaymentRunFilter.paymentRunID, TzSQLOperator.In, paymentGuids);
                    db.Criteria.Add(TzPaymentRunFrnFilter.clientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
                    db.Criteria.Add(TzPaymentRunFrnFilter.isDeleted, TzSQLOperator.EqualTo, false);

                    DataTable payrTab = null;
                    returnValue = db.dbSelect(out payrTab);
                    if ((ushort)returnValue != 0)
                    {
                        return returnValue;
                    }
                    ds.Tables.Add(payrTab);
                }

                TzDataManager TZ_DM_TMP = new TzDataManager(TZ_CI, true);

                returnValue = TZ_DM_TMP.Import(TzImportKind.MassChangeTransactions, TzFilter.EmptyFilter | TzTable.Transactions, ds, false); 
                if ((ushort)returnValue != 0)
                {
                    return returnValue;
                }
            }
            TZ_CI.CurrentView = null;
            return returnValue;
        }
    }
}
