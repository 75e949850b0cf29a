using System;
using System.Data;
using System.Text.RegularExpressions;

using IxtaVik;
using IxtaVik.IBAN;

namespace JalraRex
{
    /// <summary>
    /// Bankkonto speichern (CMD_MD_BANKACCOUNT_SAVE = CMD_BANKACCOUNT_SAVE: 024 TzClientManager.SaveBankAccount, 028 IxvaLia
    /// BankAccountController), aus TzNetClient.Banks.cs verschoben und an dieses Schema angepasst
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// Сохранение расчётного счёта
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllSaveBankAccount()
        {
            TzCommandError err;

            // die ESR-Regeln (ESRRules) des Bankkontos gibt es in diesem Schema nicht: ohne die Prüfung IsEsrSupported
            TzTable Table1 = TzTable.BankAccount;
            err = TzDataManager.CheckInputValues(this, Table1, 1,
                                                    (new TzFilter(typeof(TzBankAccountFilter))).All ^ TzBankAccountFilter.Client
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




            // der Tabellenmanager der Bankkonten (TzBankAccountManager) ist noch nicht im Build (TzDataManager:
            // TABELLENMANAGER_AUSSTEHEND): die Zeile des Mandanten direkt schreiben, wie ImportLocalRow sie schriebe
            rowBankAccount[TzBankAccountFilter.Client].Value = ClientID;
            var dbmSave = new TzDBManager(this, rowBankAccount);
            if (rowBankAccount.ID > 0)
            {
                dbmSave.UpdFlt = dbmSave.UpdFlt.All ^ TzBankAccountFilter.ID;
                dbmSave.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.OpEqual, rowBankAccount.ID);
                dbmSave.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.OpEqual, ClientID);
                err = dbmSave.dbUpdate(out int updated);
                if (err != TzCommandError.NoError)
                    return err;
                if (updated == 0)
                    return TzCommandError.SrvCantFindEntityInTable;
            }
            else
            {
                err = dbmSave.dbInsert();
                if (err != TzCommandError.NoError)
                    return err;
                rowBankAccount.ID = dbmSave.DataRow.ID;
            }

            // bllCheckIsInactiveBankAccount (TzNetClient.Banks.cs) löst die Verweise der Tabellen BankAccountFKeys und
            // BankAccountLabel, die es in diesem Schema nicht gibt: entfällt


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
