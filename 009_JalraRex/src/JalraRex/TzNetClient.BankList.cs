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
    /// <summary>
    /// Banken und Bankkonten des Mandanten für die Seiten der Stammdaten (015 TzBankDVManager, TzBankAccountDVManager,
    /// BankAccountsLoader); aus TzNetClient.Banks.cs verschoben
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        /// Переносит информацию о банках выбранного клиента
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllGetBanks()
        {
            TzCommandError err = TzCommandError.NoError;
            TzDBManager DBM = new TzDBManager(this, TzTable.Bank);

            DBM.Criteria.Add(TzBankFilter.Client, TzSQLOperator.OpEqual, ClientID);

            TzDBDataViewManager databaseViewManager = null;
            err = (TzDBDataViewManager.GetInstance(this, TzDataViewEnum.Bank, ref databaseViewManager));
            if (err != TzCommandError.NoError)
                return err;

            databaseViewManager.FillDBManager(DBM, true);

            DataTable dtBank = null;
            err = (databaseViewManager.FillDBTable(DBM, ref dtBank));
            if (err != TzCommandError.NoError)

                return err;

            AddOutTable(dtBank);
            return err;
        }

        /// <summary>
        /// Осуществляет передачу в БД данных о банках выбранного клиента
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllSaveBank()
        {
            TzCommandError err = TzCommandError.NoError;
            TzDataManager DM = new TzDataManager(this, true);

            TzTable Table1 = TzTable.Bank;
            err = TzDataManager.CheckInputValues(this, Table1, 1,
                (new TzFilter(typeof(TzBankFilter))).All ^
                TzBankFilter.Client);
            if (err != TzCommandError.NoError)
                return err;

            TzDataRow rowBank = new TzDataRow(GetDataTableIn(Table1).Rows[0]);

            err = (DM.ImportLocalRow(rowBank));
            if (err != TzCommandError.NoError)
                return err;

            DataTable localDTBank = rowBank.ExportToDataTable();
            AddOutTable(localDTBank);
            return err;
        }

        /// <summary>
        /// Осуществляет удаление выбранных банков в выбранной БД. 
        /// Если при этом удаленные банки использовались, доступна опция авторматического перепривязывания 
        /// на другие необходимые позиции
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllDeleteBank()
        {
            TzCommandError err = TzCommandError.NoError;

            //Описываем таблицу
            TzTable Table = TzTable.Bank;
            TzTableProvider.Instance.GetTableName(Table);


            err = (TzDataManager.CheckInputValues(this, Table, -1,
                TzFilter.EmptyFilter |
                TzBankFilter.ID));
            if (err != TzCommandError.NoError)
                return err;
            DataTable dtIn = GetDataTableIn(Table);

            err = JalraRex.SQLTransaction.CheckIfEntitiesExists(TZ_CI, dtIn);
            if (err != TzCommandError.NoError)
                return err;

            TzRemover remover = new TzRemover(dtIn);
            err = remover.Remove(this, ds_out);
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(dtIn.Copy());
            return err;
        }

        /// <summary>
        /// Переносит информацию о банковских счетах выбранного клиента
        /// </summary>
        /// <returns>Описание ошибки</returns>
        internal TzCommandError bllGetBankAccounts()
        {
            TzCommandError err = TzCommandError.NoError;
            TzDBManager DBM = new TzDBManager(this, TzTable.BankAccount);

            // die IBAN ist in diesem Schema eine Spalte von BankAccount (014 Obbenix.sql)
            DBM.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.OpEqual, ClientID);
            DBM.SetParam(TzFieldParam.FiscalYearEnd, FiscalYearID);

            TzDBDataViewManager databaseViewManager = null;
            err = (TzDBDataViewManager.GetInstance(this, TzDataViewEnum.BankAccount, ref databaseViewManager));
            if (err != TzCommandError.NoError)
                return err;

            databaseViewManager.FillDBManager(DBM, true);

            DataTable dtBankAccount = null;
            err = (databaseViewManager.FillDBTable(DBM, ref dtBankAccount));
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(dtBankAccount);
            return err;
        }

        internal TzCommandError SavePublicSettings()
        {
            TzDBManager DBM = new TzDBManager(TZ_CI);

            TzTable Table = TzTable.BankAccount;
            TzCommandError err = TzDataManager.CheckInputValues(TZ_CI, Table, -1,
                    new TzFilter(typeof(TzBankAccountFilter)).Empty | TzBankAccountFilter.ID | TzBankAccountFilter.PublicSettings);
            if (err != TzCommandError.NoError)
                return err;

            DataTable dtIn = GetDataTableIn(Table);
            var tables = new TzDataTable(TzTable.BankAccount);

            //dtIn/local.rowsCount каждой стротке
            foreach (DataRow rowIn in dtIn.Rows)
            {
                TzDataRow row = new TzDataRow(rowIn);

                #region Получить инфо о счёте
                //Выбрали конкретный счёт RowIn
                DBM.Table = Table; DBM.DataRow = row;
                DBM.SelFlt = DBM.SelFlt.Empty | TzBankAccountFilter.Bank;
                DBM.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.OpEqual, row.ID);

                err = DBM.dbSelect(out TzDataTable selectedFlags);
                if (err != TzCommandError.NoError)
                    return err;
                if (selectedFlags.Rows.Count == 0)
                    return TzCommandError.SrvCantFindEntityInTable;

                int rowBankID = selectedFlags.Rows[0][TzBankAccountFilter.Bank].IntValue;
                #endregion

                //Получили dbMan по db одного выбранного счёта.
                //Составляем фильтры для выбора из БД - начало
                DBM.Table = Table; DBM.DataRow = row;
                DBM.SelFlt = DBM.SelFlt.All;
                DBM.UpdFlt = DBM.UpdFlt.Empty | TzBankAccountFilter.PublicSettings;

                #region Выбираем только нужные строки по "SP = pkey" или по "ID = pkey"

                if (rowBankID == -1)
                    DBM.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.OpEqual, row.ID);
                else
                    DBM.Criteria.Add(TzBankAccountFilter.Bank, TzSQLOperator.OpEqual, rowBankID);

                //Выбираем только счета данного клиента
                DBM.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.OpEqual, TZ_CI.ClientID);
                #endregion

                //Выполняем обновление
                err = DBM.dbUpdate(out TzDataTable resultTable);
                if (err != TzCommandError.NoError)
                    return err;

                tables.Rows.Add(resultTable.Rows[0]);
            }

            AddOutTable(tables);
            return err;
        }
    }
}
