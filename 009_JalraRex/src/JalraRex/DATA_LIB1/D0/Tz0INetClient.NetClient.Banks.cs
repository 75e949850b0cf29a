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
        // bllGetBanks: nach Tz0INetClient.NetClient.BankList.cs verschoben (im Build)

        // bllGetBanksByClientID: nach Tz0INetClient.NetClient.BanksByClient.cs verschoben (im Build)

        // bllSaveBank, bllDeleteBank: nach Tz0INetClient.NetClient.BankList.cs verschoben (im Build)

        // bllSynchronizeBankFile: nach Tz0INetClient.NetClient.BankSync.cs verschoben (im Build)

        // bllGetBankAccounts: nach Tz0INetClient.NetClient.BankList.cs verschoben (im Build)

        /// <summary>
        /// Сохранение расчётного счёта
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllSaveBankAccount()
        {
            TzCommandError err;

            err = SQLTransaction.IsEsrSupported(this, out var ESRBool);
            if (err != TzCommandError.NoError)
                return err;


            TzDataManager DM = new TzDataManager(this, true);

            TzTable Table1 = TzTable.BankAccount;
            err = TzDataManager.CheckInputValues(this, Table1, 1,
                                                    ESRBool
                                                    ? (new TzFilter(typeof(TzBankAccountFilter))).All ^ TzBankAccountFilter.Client
                                                    :  new TzFilter(typeof(TzBankAccountFilter))
                                                      .All
                                                      ^ TzBankAccountFilter.Client
                                                      ^ TzBankAccountFilter.ESRRules
            );
            if (err != TzCommandError.NoError)
                return err;

            TzDataRow rowBankAccount = new TzDataRow(GetDataTableIn(Table1).Rows[0]);


            #region Процессинг введённого Iban
            rowBankAccount[TzBankAccountFilter.IBAN].Value =
                Regex.Replace(
                    rowBankAccount[TzBankAccountFilter.IBAN].StringTrimValue,
                    "\\s",
                    ""
                ).ToUpper();

            rowBankAccount[TzBankAccountFilter.QRIBAN].Value =
               Regex.Replace(
                   rowBankAccount[TzBankAccountFilter.QRIBAN].StringTrimValue,
                   "\\s",
                   ""
               ).ToUpper();
            #endregion Процессинг введённого Iban

            var DBM = new TzDBManager(this);

            var isNeedToConvert = false;
            if (rowBankAccount[TzBankAccountFilter.IBAN].StringTrimValue != string.Empty)
            {
                var currentIbanValue = rowBankAccount[TzBankAccountFilter.IBAN].StringTrimValue.ToUpper();
                isNeedToConvert = true;
                currentIbanValue = Regex.Replace(currentIbanValue, "\\s", "");
                rowBankAccount[TzBankAccountFilter.IBAN].Value = currentIbanValue;
            }



            // На случай если update

            if (isNeedToConvert && rowBankAccount.ID != -1 /*update*/)
            {
                TzDataTable dt = null;
                DBM.Table = TzTable.BankAccount;
                DBM.SelFlt = DBM.SelFlt.All;
                DBM.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.OpEqual, rowBankAccount.ID);
                err = DBM.dbSelect(out dt); ;
                if (err != TzCommandError.NoError)
                    return err;

                isNeedToConvert = dt.Rows.Count > 0
                    ? dt.Rows[0][TzBankAccountFilter.IBAN].StringTrimValue !=
                      rowBankAccount[TzBankAccountFilter.IBAN].StringTrimValue
                    : false;
            }

            // Генерация Нr из Iban в случае с бд
            if (isNeedToConvert)
            {
                err = (bllGetIbanInfo(
                    rowBankAccount[TzBankAccountFilter.IBAN].StringTrimValue,
                    out var ibanNumber,
                    out var bankFID));
                if (err != TzCommandError.NoError)
                    return err;

                if (!ibanNumber.IsCorrect)
                    rowBankAccount[TzBankAccountFilter.IBAN].Value = string.Empty;

                if (ibanNumber.IsCorrect && bankFID != -1)
                {
                    rowBankAccount[TzBankAccountFilter.BankFID].Value = bankFID;
                    if (rowBankAccount[TzBankAccountFilter.Nr].StringTrimValue == string.Empty)
                    {
                        rowBankAccount[TzBankAccountFilter.Nr].Value =
                            ibanNumber.AccountNumber;
                    }
                }
            }




            err = (DM.ImportLocalRow(rowBankAccount)); //! Обновит значение rowBankAccount на записанное в БД
            if (err != TzCommandError.NoError)
                return err;

            err = bllCheckIsInactiveBankAccount(rowBankAccount.ID);
            if (err != TzCommandError.NoError)
                return err;


            TzDBDataViewManager databaseViewManager = null;
            err = (TzDBDataViewManager.GetInstance(this, TzDataViewEnum.BankAccount, ref databaseViewManager));
            if (err != TzCommandError.NoError)
                return err;

            databaseViewManager.FillDBManager(DBM, true);
            DBM.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.OpEqual, ClientID);
            DBM.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.OpEqual, rowBankAccount.ID);
            DBM.SetParam(TzFieldParam.FiscalYearEnd, FiscalYearID);

            DataTable localDT = null;
            err = (databaseViewManager.FillDBTable(DBM, ref localDT));
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(localDT);
            return err;
        }


        // bllDeleteBankAccount: nach Tz0INetClient.NetClient.BankAccountDelete.cs verschoben (im Build)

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
            DBM.SetParam(TzFieldParam.FiscalYearEnd, FiscalYearID);

            // Выбираем таблицу
            err = (DBM.dbSelect(out localDT));
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(localDT);
            return TzCommandError.NoError;
        }

        internal TzCommandError bllGetBankAccountTable(bool isInactive, List<int> linkedBA, ref DataTable dtBankAccount)
        {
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
            dt.Rows.Add(dt.NewRow());
            dt.Rows[0]["isCorrect"] = ibanNumber.IsCorrect;
            dt.Rows[0]["accountNumber"] = ibanNumber.AccountNumber;
            dt.Rows[0]["bankFID"] = bankFID;

            AddOutTable(dt);
            return TzCommandError.NoError;
        }

        // SavePublicSettings: nach Tz0INetClient.NetClient.BankList.cs verschoben (im Build)

        /// <summary>
        /// Разбирает IBAN и ищет банк клиента по клирингу и коду страны
        /// </summary>
        /// <param name="ibanString">Строка IBAN</param>
        /// <param name="ibanNumber">Разобранный IBAN</param>
        /// <param name="bankFID">Идентификатор найденного банка или -1</param>
        /// <returns>Описание ошибки</returns>
        private TzCommandError bllGetIbanInfo(string ibanString, out IBANNumber ibanNumber, out int bankFID)
        {
            ibanNumber = new IBANNumber(ibanString);
            bankFID = -1;
            if (ibanNumber.IsCorrect)
            {
                TzDataTable dtBank = null;
                TzDBManager DBM = new TzDBManager(this);
                DBM.Table = TzTable.Bank;
                DBM.SelFlt = DBM.SelFlt.All;
                DBM.FrnFlt = DBM.FrnFlt.Empty | TzBankFrnFilter.CountryCode;
                DBM.Criteria.Add(TzBankFilter.Client, TzSQLOperator.OpEqual, ClientID);
                DBM.Criteria.Add(TzBankFilter.ClearingNr, TzSQLOperator.OpEqual, ibanNumber.ClearingNumber);
                DBM.Criteria.Add(TzBankFrnFilter.CountryCode, TzSQLOperator.OpEqual, ibanNumber.CountryCode);

                TzCommandError err = DBM.dbSelect(out dtBank);
                if (err != TzCommandError.NoError)
                    return err;

                if (dtBank.Rows.Count > 0)
                    bankFID = dtBank.Rows[0].ID;
            }
            return TzCommandError.NoError;
        }
    }
}
