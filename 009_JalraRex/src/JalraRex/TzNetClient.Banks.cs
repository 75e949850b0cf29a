/*
 * Reads and adjusts bank account data for the current client, returning results as output tables
 * or through parameters. Both account queries filter the BankAccount table by ClientID, sort by
 * name and pass FiscalYearID. bllGetAllBankAccounts hands the table to AddOutTable, while
 * bllGetBankAccountTable returns it by ref after masking deleted banks.
 * bllCheckIsInactiveBankAccount runs TzRemover over one account, and bllProcessIBAN turns the IBAN
 * of the first input row into a one-row result table via bllGetIbanInfo.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Collections.Generic;

using IxtaVik;
using IxtaVik.IBAN;
using JalraRex.MasterDB;

namespace JalraRex
{
    public partial class TzNetClient
    {
        // bllGetBanks: nach TzNetClient.BankList.cs verschoben (im Build)

        // bllGetBanksByClientID: nach TzNetClient.BanksByClient.cs verschoben (im Build)

        // bllSaveBank, bllDeleteBank: nach TzNetClient.BankList.cs verschoben (im Build)

        // bllSynchronizeBankFile: nach TzNetClient.BankSync.cs verschoben (im Build)

        // bllGetBankAccounts: nach TzNetClient.BankList.cs verschoben (im Build)

        // bllSaveBankAccount: nach TzNetClient.BankAccountSave.cs verschoben (im Build)

        // bllDeleteBankAccount: nach TzNetClient.BankAccountDelete.cs verschoben (im Build)

        /// <summary>
        /// Переносит информацию обо всех банковских счетах выбранного клиента
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllGetAllBankAccounts()
        {
            DataTable localDT = null;
            TzDBManager DBM = new TzDBManager(this);
            DBM.Table = TzTable.BankAccount;
            DBM.SelFlt = DBM.SelFlt.All;
            DBM.FrnFlt = DBM.FrnFlt.All;

            //Условие выбора
            DBM.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.OpEqual, ClientID);

            // Порядок сортировки
            DBM.Order.Add(TzBankAccountFilter.Name);
            // FiscalYearID is passed as the FiscalYearEnd parameter of the select;
            // bllGetBankAccountTable repeats this same client, order and parameter setup.
            DBM.SetParam(TzFieldParam.FiscalYearEnd, FiscalYearID);

            // Выбираем таблицу
            err = (DBM.dbSelect(out localDT));
            // err here is the instance member, not a local, so a failure code stays on the
            // instance after return.
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(localDT);
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Loads the client's bank accounts into dtBankAccount without adding an output table; with
        /// isInactive an extra group matches accounts whose Allowed is false or, when linkedBA is
        /// given, whose ID is in that list.
        /// </summary>
        internal TzCommandError bllGetBankAccountTable(bool isInactive, List<int> linkedBA, ref DataTable dtBankAccount)
        {
            // This local hides the instance err, so this method leaves the member untouched.
            TzCommandError err = TzCommandError.NoError;

            TzDBManager DBM = new TzDBManager(this);
            DBM.Table = TzTable.BankAccount;
            DBM.SelFlt = DBM.SelFlt.All;
            DBM.FrnFlt = DBM.FrnFlt.All;

            //Условие выбора
            DBM.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.OpEqual, ClientID);

            // Порядок сортировки
            DBM.Order.Add(TzBankAccountFilter.Name);
            DBM.SetParam(TzFieldParam.FiscalYearEnd, FiscalYearID);

            if (isInactive)
            {
                DBM.Criteria.BeginGroup();
                DBM.Criteria.Add(TzBankAccountFilter.Allowed, TzSQLOperator.OpEqual, false);
                // A null linkedBA leaves the group with the single Allowed test; an empty but
                // non-null list still adds an IN condition.
                if (linkedBA != null)
                {
                    DBM.Criteria.GroupOperator(TzSQLGroupOperator.OpOr);
                    DBM.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.OpIn, linkedBA);
                }
                DBM.Criteria.EndGroup();
                DBM.Criteria.GroupOperator(TzSQLGroupOperator.OpAnd);
            }

            // Выбираем таблицу
            err = (DBM.dbSelect(out dtBankAccount));
            if (err != TzCommandError.NoError)
                return err;

            foreach (DataRow row in dtBankAccount.Rows)
            {
                TzDataRow tzDataRow = new TzDataRow(row);
                // BLZDELETED stays true, with Bank forced to 0, only when the bank is marked
                // deleted and the caller lacks read access to the BankAccount area; otherwise the
                // flag is written back as false, so readers with access see deleted banks as
                // ordinary ones.
                if (tzDataRow[TzBankAccountFrnFilter.BLZDELETED].BooleanValue &&
                    !Access(TzAccessArea.BankAccount, TzAccessMethod.Read))
                {
                    tzDataRow[TzBankAccountFrnFilter.BLZDELETED].Value = true;
                    tzDataRow[TzBankAccountFrnFilter.Bank].Value = 0;
                }
                else
                    tzDataRow[TzBankAccountFrnFilter.BLZDELETED].Value = false;
                tzDataRow.ExportToDataRow(row);
            }

            return TzCommandError.NoError;
        }
        /// <summary>
        /// Does nothing for bankAccountID -1; otherwise loads that account and, when its Allowed
        /// flag is true, runs TzRemover over it with BankAccountFKeys and BankAccountLabel as the
        /// table list, writing into ds_out.
        /// </summary>
        internal TzCommandError bllCheckIsInactiveBankAccount(int bankAccountID)
        {
            TzCommandError err = TzCommandError.NoError;
            if (bankAccountID != -1)
            {
                TzDataTable dtBankAccount = null;
                TzDBManager DBM = new TzDBManager(this);
                DBM.Table = TzTable.BankAccount;
                DBM.SelFlt = DBM.SelFlt.All;
                DBM.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.OpEqual, bankAccountID);
                err = (DBM.dbSelect(out dtBankAccount));
                if (err != TzCommandError.NoError)
                    return err;

                if (dtBankAccount.Rows[0][TzBankAccountFilter.Allowed].BooleanValue)
                {
                    System.Collections.Generic.List<Enum> ts = new System.Collections.Generic.List<Enum>();
                    ts.Add(TzTable.BankAccountFKeys);
                    ts.Add(TzTable.BankAccountLabel);
                    TzRemover remover = new TzRemover(dtBankAccount.Export(), ts);
                    remover.ShowTopItem = false;
                    err = remover.Remove(this, ds_out, false);
                    if (err != TzCommandError.NoError)
                        return err;
                }
            }
            return TzCommandError.NoError;
        }


        internal TzCommandError bllProcessIBAN()
        {
            TzTable Table = TzTable.BankAccount;
            // The filter handed to the input check holds only IBAN, OR-ed onto an empty
            // TzBankAccountFilter set.
            TzCommandError err = TzDataManager.CheckInputValues(this, Table, 1, new TzFilter(typeof(TzBankAccountFilter)).Empty |
                                                                            TzBankAccountFilter.IBAN);
            if (err != TzCommandError.NoError)
                return err;

            TzDataRow rowBankAccount = new TzDataRow(GetDataTableIn(Table).Rows[0]);
            var iban = rowBankAccount[TzBankAccountFilter.IBAN].StringTrimValue;
            err = (bllGetIbanInfo(
                iban,
                out var ibanNumber,
                out var bankFID
                ));
            if (err != TzCommandError.NoError)
                return err;

            // Создать таблицу
            var dt = new DataTable("IbanResult");
            dt.Columns.Add("isCorrect", typeof(bool));
            dt.Columns.Add("accountNumber", typeof(string));
            dt.Columns.Add("bankFID", typeof(int));
            // The result always has exactly one row; a failing bllGetIbanInfo returns before the
            // table is built, so callers get either this row or an error code.
            dt.Rows.Add(dt.NewRow());
            dt.Rows[0]["isCorrect"] = ibanNumber.IsCorrect;
            dt.Rows[0]["accountNumber"] = ibanNumber.AccountNumber;
            dt.Rows[0]["bankFID"] = bankFID;

            AddOutTable(dt);
            return TzCommandError.NoError;
        }

        // SavePublicSettings: nach TzNetClient.BankList.cs verschoben (im Build)

        // bllGetIbanInfo: nach TzNetClient.BankAccountSave.cs verschoben (im Build)
    }
}
