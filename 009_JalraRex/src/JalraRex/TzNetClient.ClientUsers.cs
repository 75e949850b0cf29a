/*
 * Handles users linked to a client across the UserClient, UserAccount and UserFiscalYear tables.
 * GetClientUsers resolves a client's user IDs from UserClient, then reads ID and login for the
 * non-demo accounts among them. DeleteUserAccount removes one user's rows from all three tables on
 * the database chosen by the user's dbID, then runs TzRemover and optionally sqlHelper.DeleteUser.
 * CheckClientFeatures spreads feature purchase flags to every user row of a client and license,
 * writing the change to the database and refreshing UserClientCache.
 */
using System;
using System.Data;
using IxtaVik;
using System.Collections.Generic;
using System.Linq;

namespace JalraRex
{
    public partial class TzNetClient
    {
        /// <summary>
        /// Общая информация о пользователях
        /// </summary>
        /// <param name="TZ_CI">Объект класса INetClient, из которого вызывается метод.</param>
        /// <param name="clientID">Идентификатор клиента, у которого следует получить список пользователей</param>
        /// <param name="dtUser">Таблица данных о пользователях</param>
        /// <returns>В случае успешного выполнения - элемент перечисления TzCommandError.NoError.
        ///          В случае не успешного выполнения - элемент перечислений с описанием ошибки</returns>
        internal TzCommandError GetClientUsers(TzNetClient TZ_CI, int clientID, out DataTable dtUser)
        {
            // The manager is built on TZ_CI rather than this and is reused for the second select
            // after its Table and SelFlt are switched.
            var DBM = new TzDBManager(TZ_CI);
            dtUser = null;
            TzDataTable dtUserClient = null;

            DBM.Table = TzTable.UserClient;
            DBM.SelFlt = DBM.SelFlt.Empty |
                TzUserClientFilter.User;
            DBM.Criteria.Add(TzUserClientFilter.Client,
                   TzSQLOperator.OpEqual, clientID);

            err = (DBM.dbSelect(out dtUserClient));
            if (err != TzCommandError.NoError)
                return err;

            // Duplicates are skipped, so UserClient rows for users 5, 5 and 8 yield [5, 8] for the
            // IN condition below.
            var users = new List<int>();
            foreach (TzDataRow userrow in dtUserClient.Rows)
                if (!users.Contains(userrow[TzUserClientFilter.User].IntValue))
                    users.Add(userrow[TzUserClientFilter.User].IntValue);

            DBM.Table = TzTable.UserAccount;
            DBM.SelFlt = DBM.SelFlt.Empty |
                TzUserAccountFilter.ID |
                TzUserAccountFilter.Login;

            // Demo accounts are excluded, so dtUser can hold fewer rows than the distinct user
            // list.
            DBM.Criteria.Add(TzUserAccountFilter.Demo,
                   TzSQLOperator.OpEqual, false);

            DBM.Criteria.Add(TzUserAccountFilter.ID,
                   TzSQLOperator.OpIn, users);


            err = (DBM.dbSelect(out dtUser));
            if (err != TzCommandError.NoError)
                return err;

            return TzCommandError.NoError;
        }

        internal TzCommandError DeleteUserAccount(MasterDB.UserAccount user, bool autoDeleteUser = true)
        {
            // The database settings are picked by user.dbID and initialised on the instance
            // sqlHelper, whose DBM runs every delete below; each step returns at the first failing
            // call, and deletes already done are not undone here.
            var dradeRen = InstanceSettings.DBSettings[user.dbID];
            err = this.sqlHelper.InitSQL(dradeRen);
            if (err != TzCommandError.NoError)
                return err;

            var DBM = this.sqlHelper.DBM;

            DBM.Table = TzTable.UserAccount;
            DBM.Criteria.Add(TzUserAccountFilter.ID, TzSQLOperator.OpEqual, user.userID);
            err = DBM.dbDelete();
            if (err != TzCommandError.NoError)
                return err;

            DBM.Table = TzTable.UserClient;
            DBM.Criteria.Add(TzUserClientFilter.User, TzSQLOperator.OpEqual, user.userID);
            err = DBM.dbDelete();
            if (err != TzCommandError.NoError)
                return err;

            DBM.Table = TzTable.UserFiscalYear;
            DBM.Criteria.Add(TzUserFiscalYearFilter.User, TzSQLOperator.OpEqual, user.userID);
            err = DBM.dbDelete();
            if (err != TzCommandError.NoError)
                return err;

            // After the table deletes, TzRemover runs on the user's own row exported as a table,
            // recording into ds_out.
            var rm = new TzRemover(user.Row.ExportToDataTable());
            err = rm.Remove(this, this.ds_out);
            if (err != TzCommandError.NoError)
                return err;

            // err still holds the remover's result here, so the return value does not depend on
            // DeleteUser; passing autoDeleteUser false skips that call.
            if (autoDeleteUser)
                sqlHelper.DeleteUser(user.login, user.dbID);
            return err;
        }

        /// <summary>
        /// Если у кого-то из пользователей клиента с данной лицензией стоит галка покупки фитчи
        /// (BuyOnline, BuyRuleBased, SideProject), проставляет эту галку всем пользователям клиента с этой лицензией.
        /// </summary>
        /// <param name="licenseName">Название лицензии</param>
        /// <param name="sqlHelper">Помощник для работы с БД клиента</param>
        /// <param name="clientGUID">GUID клиента</param>
        internal TzCommandError CheckClientFeatures(string licenseName, TzSQLHelper sqlHelper, Guid clientGUID)
        {
            // The sqlHelper parameter hides the instance field, so the cache and DBM used below
            // belong to the caller's helper.
            TzCommandError err = TzCommandError.NoError;
            // Rows come from the in-memory UserClientCache, matched on client GUID and on the
            // trimmed license name compared with EqualNoCase.
            List<TzDataRow> userRows = sqlHelper.UserClientCache.UserClients
                                                .Where(x => x[TzUserClientFrnFilter.ClientGUID].GuidValue == clientGUID
                                                        && x[TzUserClientFrnFilter.LicenseName].StringTrimValue.EqualNoCase(licenseName))
                                                .ToList();
            // updFlt becomes the union of flags set on any matching row: if one user has BuyOnline
            // and another SideProject, updFlt holds both and every matching row gets both set to
            // true.
            TzFilter updFlt = TzFilter.EmptyFilter;
            foreach (var row in userRows)
            {
                if (row[TzUserClientFilter.BuyOnline].BooleanValue)
                    updFlt |= TzUserClientFilter.BuyOnline;
                if (row[TzUserClientFilter.BuyRuleBased].BooleanValue)
                    updFlt |= TzUserClientFilter.BuyRuleBased;
                if (row[TzUserClientFilter.SideProject].BooleanValue)
                    updFlt |= TzUserClientFilter.SideProject;
            }
            // With no flag set on any row, including an empty row list, neither the cached rows
            // nor the database is touched.
            if (updFlt.Count == 0)
                return TzCommandError.NoError;

            foreach (var row in userRows)
                foreach (Enum flt in updFlt)
                    row[flt].Value = true;


            var DBM = sqlHelper.DBM;

            DBM.Table = TzTable.UserClient;
            // License checking is off for this update and AutoSetDBID is on; UpdFlt is set to the
            // same flags given true in DBM.DataRow, and the update targets the IDs of the matched
            // rows.
            DBM.CheckLicense = false;
            DBM.AutoSetDBID = true;
            foreach (Enum flt in updFlt)
                DBM.DataRow[flt].Value = true;
            DBM.SelFlt = DBM.SelFlt.All;
            DBM.FrnFlt = DBM.FrnFlt.All;
            DBM.UpdFlt = updFlt;
            DBM.Criteria.Add(
                TzUserClientFilter.ID,
                TzSQLOperator.OpIn,
                userRows.Select(x => x.ID).ToArray()
            );


            err = DBM.dbUpdate(out TzDataTable updatedRows);
            if (err != TzCommandError.NoError)
                return err;
            // A count mismatch is only logged with the database ID, and processing continues.
            if (updatedRows.Rows.Count != userRows.Count)
                TzServer.LogMessage(
                    nameof(TzNetClient) + "." + nameof(CheckClientFeatures),
                    "Updated rows count not equal to count. Database: '" + sqlHelper.DBID + "'",
                    1
                );
            // The cache is refreshed from the rows the update returned.
            sqlHelper.UserClientCache.Refresh(updatedRows);
            return err;
        }
    }
}
