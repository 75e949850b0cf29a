using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Belege lesen: alle Belege des Geschäftsjahrs mit Buchungen (CMD_TRANSACTIONS_LOAD), die Buchungsliste einer
    /// Datenansicht (CMD_TRANSACTIONS_GET), einen Beleg mit den Tabellen der Buchungsmaske (CMD_TRANSACTION_GET) und
    /// einen Beleg nach Belegnummer (CMD_TRANSACTION_FIND). Aus OAT.cs dieses Ordners hierher verschoben und an das
    /// Schema der Installation angepasst (Transaction, Posting und deren Fremdfelder).
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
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
            db.FrnFlt = db.FrnFlt.Empty | TzTransactionFrnFilter.userName | TzTransactionFrnFilter.creatorName;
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
            // Belegart, Konto (Code, Namen), Währung, MWST-Code und Kostenstelle der Buchung; sortiert nach Belegdatum,
            // Belegnummer und Zeile (Länder, Wertpapiere und Haupt-/Unterkonten gibt es in diesem Schema nicht)
            db.FrnFlt = db.FrnFlt.Empty
                | TzPostingFrnFilter.transactionTypeFID | TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate
                | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.accountName | TzPostingFrnFilter.accountName2
                | TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.vatCode | TzPostingFrnFilter.costCenterCode | TzPostingFrnFilter.costCenterName;
            db.Order.Add(TzPostingFrnFilter.docDate);
            db.Criteria.Add(TzPostingFrnFilter.fiscalYearID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);
            db.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.EqualTo, false);

            if (guid != null)
            {
                db.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In, guid);
            }

            db.Order.Add(TzPostingFrnFilter.docNum);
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
            if (dvm.IsStatic && !TZ_CI.ClientRow[TzClientFilter.showAllLastTransaction].BooleanValue)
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
            // (Datum der Buchungsliste ist das Belegdatum; ein Zeitraum steht hier als Kriterium ab und bis)
            var dataCriteria = db.Criteria.Cast<TzCriteriaItem>().Where(x => x.enumValue.Equals(TzPostingFrnFilter.docDate) && x.objValue is DateTime);
            bool hasEqualOperator = dataCriteria.Any(x => x.op.Equals(TzSQLOperator.EqualTo));
            bool hasBTOperator = dataCriteria.Any(x => x.op.Equals(TzSQLOperator.GreaterThan) || x.op.Equals(TzSQLOperator.GreaterThanOrEqual));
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
            ret = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transactions, 1, TzFilter.EmptyFilter | TzTransactionFilter.transactionID | TzTransactionFilter.transactionTypeFID);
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
    }
}
