using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Globaler Mandant, globales Geschäftsjahr und MWST-Periode des angemeldeten Benutzers und die Rechte (SAR) einer
    /// Gruppe, aus TzNetClient.XmlBackupRestore.cs hierher geteilt: der Rest jener Datei (XML-Sicherung der Mandanten) ist noch nicht
    /// im Build.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetGlobalClients()
        {
            TzCommandError err;

            var user = sqlHelper.UserService.GetUser(Login);

            if (user == null)
            {
                return TzCommandError.geMasterDBNoUser;
            }

            bool temporaryClient = false;
            var hasClient = this.ClientGUID;

            if ((sqlHelper.UserClientCache.FindUserClients(user.login, hasClient).Count == 0) ||
                (hasClient == Guid.Empty))
            {
                temporaryClient = true;

                hasClient = Guid.Empty;

                err = SetDefaultClient(ref hasClient, Login);
                if (err != TzCommandError.geNone) return err;
            }

            err = SetClient(hasClient, temporaryClient: temporaryClient);
            if (err != TzCommandError.geNone) return err;

            err = ApplyUserClient(ds_out, false, temporaryClient);
            return err;
        }

        internal TzCommandError bllSetGlobalClient()
        {
            TzCommandError err;

            err = SaveUserConfig();
            if (err != TzCommandError.geNone) return err;

            err = TzDataManager.CheckInputValues(this, "Current", 1, "currClientGUID");
            if (err != TzCommandError.geNone) return err;

            var dt = ds_in.Tables["Current"];
            var currClientGUID = (Guid)dt.Rows[0]["currClientGUID"];

            string currClientName = null;
            var isCurrClientName = TzDataManager.CheckOptionalInputValues(this, "Current", 1, "currClientName");
            if (isCurrClientName == TzCommandError.geNone)
            {
                currClientName = (string)dt.Rows[0]["currClientName"];
            }

            string currClientPassword = null;
            var isCurrClientPassword = TzDataManager.CheckOptionalInputValues(this, "Current", 1, "currClientPassword");
            if (isCurrClientPassword == TzCommandError.geNone)
            {
                currClientPassword = (string)dt.Rows[0]["currClientPassword"];
            }

            if (ClientGUID != Guid.Empty)
            {
                err = sqlHelper.InitSQL(autoDone: true);
                if (err != TzCommandError.geNone)
                    return err;
                try
                {
                    err = SaveClientConfig();
                    if (err != TzCommandError.geNone) return err;

                    err = SaveUserClientConfig();
                    if (err != TzCommandError.geNone) return err;

                    err = sqlHelper.DBM.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(this));
                    if (err != TzCommandError.geNone)
                        return err;
                }
                finally
                {
                    sqlHelper.DoneSQL(err);
                }
            }

            CurrentView = null;

            err = SetClient(currClientGUID, currClientName, true, currClientPassword);
            if (err != TzCommandError.geNone) return err;

            err = ApplyUserClient(ds_out, false);
            return err;
        }

        internal TzCommandError bllSetGlobalFiscalYear()
        {
            var ds = ds_in;

            _ = ds_out;

            TzCommandError err;

            err = TzDataManager.CheckInputValues(this, "Current", 1, "currFiscalYearFID");

            if (err != TzCommandError.geNone) return err;

            var dt = ds.Tables["Current"];
            int currFiscalYearFID = (int)dt.Rows[0]["currFiscalYearFID"];
            DateTime currFiscalYearDateFrom = DateTime.MinValue;
            var isPeriod = TzDataManager.CheckOptionalInputValues(this, "Current", 1, "currFiscalYearDateFrom");
            if (isPeriod == TzCommandError.geNone)
            {
                currFiscalYearDateFrom = (DateTime)dt.Rows[0]["currFiscalYearDateFrom"];
            }

            err = SetGlobalFiscalYear(currFiscalYearFID, currFiscalYearDateFrom);
            if (err != TzCommandError.geNone) return err;

            var dt1 = new DataTable("Current");
            dt1.Columns.Add("currFiscalYearFID", typeof(int));
            dt1.Columns.Add("currVatPeriodFID", typeof(int));


            var dr1 = dt1.NewRow();

            dr1["currFiscalYearFID"] = FiscalYearID;
            dr1["currVatPeriodFID"] = VatPeriodID;
            dt1.Rows.Add(dr1);
            AddOutTable(dt1);

            // das gewählte Geschäftsjahr und seine MWST-Periode, die die Clients (024 SAPI, 025 TelneZa) übernehmen
            var fiscalYearTable = FiscalYearRow.ExportToDataTable();
            fiscalYearTable.TableName = "FiscalYear";
            AddOutTable(fiscalYearTable);
            var vatPeriod = FindVatPeriod(VatPeriodID, DateTime.MinValue);
            if (vatPeriod != null)
            {
                var vatPeriodTable = vatPeriod.ExportToDataTable();
                vatPeriodTable.TableName = "VATPeriod";
                AddOutTable(vatPeriodTable);
            }

            return TzCommandError.geNone;
        }

        internal TzCommandError bllSetGlobalVatPeriod()
        {
            TzCommandError err;

            err = TzDataManager.CheckInputValues(this, "Current", 1, "currVatPeriodFID");
            if (err != TzCommandError.geNone) return err;

            int currVatPeriodFID = (int)ds_in.Tables["Current"].Rows[0]["currVatPeriodFID"];
            DateTime currVatPeriodDateFrom = DateTime.MinValue;
            var isPeriod = TzDataManager.CheckOptionalInputValues(this, "Current", 1, "currVatPeriodDateFrom");
            if (isPeriod == TzCommandError.geNone)
            {
                currVatPeriodDateFrom = (DateTime)ds_in.Tables["Current"].Rows[0]["currVatPeriodDateFrom"];
            }

            err = SetGlobalVatPeriod(currVatPeriodFID, currVatPeriodDateFrom);

            return err;
        }

        internal TzCommandError bllGetSaR()
        {
            TzCommandError err;

            err = TzDataManager.CheckInputValues(this, TzTable.USRGroups,
                // NOTE: Process only single group
                1,
                TzFilter.EmptyFilter
                | TzUserGroupFilter.Name
            );
            if (err != TzCommandError.geNone) return err;

            var dt = new TzDataTable(TzTable.USRGroups, ds_in);
            var dr = dt.Rows[0];
            var usrGroup = sqlHelper.UserGroupService.GetUserGroup(dr[TzUserGroupFilter.Name].StringTrimValue);
            if (usrGroup == null)
            {
                return TzCommandError.geMasterDBNoGroup;
            }

            AddOutTable(usrGroup.Row.ExportToDataTable());

            return err;
        }

        /// <summary>
        /// ! This may trigger SaR resync between clients !
        /// </summary>
        internal TzCommandError bllSetSaR()
        {
            var userGroupName = string.Empty;

            TzCommandError err;

            err = TzDataManager.CheckInputValues(this, TzTable.USRGroups,
                // NOTE: Process only single group
                1,
                TzFilter.EmptyFilter
                | TzUserGroupFilter.Name
                | TzUserGroupFilter.SaR
            );
            if (err != TzCommandError.geNone) return err;

            var dt = new TzDataTable(TzTable.USRGroups, ds_in);
            var dr = dt.Rows[0];
            userGroupName = dr[TzUserGroupFilter.Name].StringTrimValue;
            var usrGroup = sqlHelper.UserGroupService.GetUserGroup(dr[TzUserGroupFilter.Name].StringTrimValue);
            if (usrGroup == null)
            {
                return TzCommandError.geMasterDBNoGroup;
            }

            var sar = new SaR();
            var isSaR = sar.StringToSar(dr[TzUserGroupFilter.SaR].StringValue);
            if (!isSaR)
            {
                return TzCommandError.geBaseFail;
            }

            // NOTE: Do not allow modify admin group SaR
            if (usrGroup.IsAdmin)
            {
                return TzCommandError.geMasterDBAdminSaR;
            }

            usrGroup.sar = sar.SarToString();
            sqlHelper.UserGroupService.SaveUserGroup(usrGroup, TzFilter.EmptyFilter | TzUserGroupFilter.SaR);

            var clientsToResync = new List<INetClient>();

            foreach (MasterDB.UserAccount usrAccount in sqlHelper.UserAccounts.Where(x => TzIxtaVikHelper.EqualNoCase(x.userGroupName, userGroupName, false)).ToList())
            {
                foreach (INetClient client in Server.FindClientsByUserID(usrAccount.login))
                {
                    var tzClient = client as TzNetClient;
                    tzClient.SAR = new SaR(usrGroup.sar);

                    if (!clientsToResync.Contains(tzClient))
                    {
                        clientsToResync.Add(tzClient);
                    }
                }
            }

            foreach (var client in clientsToResync)
            {
                ((TzNetClient)client).SendSar();
            }

            return err;
        }
    }
}
