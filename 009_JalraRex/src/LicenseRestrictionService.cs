/*
 * Decides whether one login's license instance is violated and records the outcome in its
 * ProtectResult and ErrorManager. After a reset, and only when the global license is activated, it
 * checks whether the license code is shared across groups or appears in license files of other
 * instance directories. Either finding ends the check with a dedicated result. Otherwise count
 * checks run in turn for user-client links, user accounts, web users, consolidation sub-clients,
 * client-dependent items and licensed tables. Each violation adds an error and sets
 * AccountCountError but does not stop the run, so all violations are collected. Database failures
 * return their error code before ProtectResult is assigned.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    public class LicenseRestrictionService
    {
        /// <summary>
        /// Prüft die Einhaltung aller Lizenzeinschränkungen und setzt gegebenenfalls den Protect Result vom Typ <see cref="TzLicenseProtectResult.AccountCountError"/>
        /// </summary>
        public static TzCommandError CheckCustomClientRestriction(IDBInfo dbInfo, Dictionary<string, string> allInstacesPath, string login, int clientFID,
            IEnumerable<TzDataRow> userClients, IEnumerable<TzDataRow> users, IEnumerable<TzDataRow> clients)
        {
            TzLicenseInstance lInst = TzLicenseManager.GetInstance(login);
            lInst.Reset();

            // When the license is not activated, the method returns right after Reset without
            // assigning ProtectResult.
            if (TzLicenseManager.LicenseInstance.Status != TzLicenseStatus.Activated)
                return TzCommandError.NoError;

            // Group names are compared ignoring case and surrounding whitespace. The same license
            // code under a different group name is rejected, first against the global instance and
            // then against each server instance.
            if (TzLicenseManager.LicenseInstance.GroupName.ToLower().Trim() != lInst.GroupName.ToLower().Trim() &&
                TzLicenseManager.LicenseInstance.LicenseCode == lInst.LicenseCode)
            {
                lInst.ProtectResult = TzLicenseProtectResult.Error_LicenseCheckSetFalse;
                return TzCommandError.NoError;
            }

            foreach (TzLicenseInstance lic in TzLicenseServer.AllInstances)
            {
                if (lic.GroupName.ToLower().Trim() != lInst.GroupName.ToLower().Trim() && lic.LicenseCode == lInst.LicenseCode)
                {
                    lInst.ProtectResult = TzLicenseProtectResult.Error_LicenseCheckSetFalse;
                    return TzCommandError.NoError;
                }
            }

            List<string> licenseCodes = new List<string>();
            // Collects distinct license codes from top-level .lic files in each instance directory
            // other than the common application directory. A file whose code the server lookup
            // does not return is read by constructing a license instance from its path.
            foreach (string instPath in allInstacesPath.Values)//all other instances
            {
                if (instPath != TzTypesSettings.GetCommonAppDirectory(null))//common or user lic are global
                {
                    string[] paths = Directory.GetFiles(instPath, "*.lic", SearchOption.TopDirectoryOnly);
                    foreach (string path in paths)
                    {
                        string code = TzServerLicenseInstance.GetLicenseCodeByPath(path);
                        if (code == null)
                            code = new TzLicenseInstance(path).LicenseCode;

                        if (!licenseCodes.Contains(code))
                            licenseCodes.Add(code);
                    }
                }
            }
            // A code found in another instance's directory, whether it is the login's own or any
            // server instance's, gives the per-client error and skips all count checks.
            if (licenseCodes.Contains(lInst.LicenseCode))
            {
                lInst.ProtectResult = TzLicenseProtectResult.Error_LicenseCheckSetFalsePerClient;
                return TzCommandError.NoError;
            }

            foreach (TzLicenseInstance lic in TzLicenseServer.AllInstances)
            {
                if (licenseCodes.Contains(lic.LicenseCode))
                {
                    lInst.ProtectResult = TzLicenseProtectResult.Error_LicenseCheckSetFalsePerClient;
                    return TzCommandError.NoError;
                }
            }

            TzLicenseProtectResult success = TzLicenseProtectResult.NoError;
            TzCommandError outError = TzCommandError.NoError;
            TzDBManager dbm = new TzDBManager(dbInfo, false)
            {
                CheckLicense = false,
                AutoResetCheckLicense = false
            };

            TzUserClientLicenseItem userClientLicense = lInst.AllLicenseItems[TzLicenseItemType.TZLIZ_USERCLIENT] as TzUserClientLicenseItem;

            int usedUserClientLicenseCount = userClientLicense.GetCount(lInst.GroupName, userClients, users);

            // A RestrictionCount of 0 or less disables this limit. For example, a limit of 5 with
            // 7 used links records LicenseCount 5 and RealCount 7.
            if (userClientLicense.RestrictionCount > 0 && usedUserClientLicenseCount > userClientLicense.RestrictionCount)
            {
                TzLicenseRestrictionError er = new TzLicenseRestrictionError();
                er.Table = TzTable.tzUserClients;
                er.LicenseCount = userClientLicense.RestrictionCount;
                er.RealCount = usedUserClientLicenseCount;
                lInst.ErrorManager.AddError(er);
                success = TzLicenseProtectResult.AccountCountError;
            }

            var userAccountLicense = lInst.AllLicenseItems[TzLicenseItemType.TZLIZ_USERACCOUNT] as TzUserAccountLicenseItem;
            int usedUserAccountLicenseCount = userAccountLicense.GetCount(lInst.GroupName, users);
            if (userAccountLicense.RestrictionCount > 0 && usedUserAccountLicenseCount > userAccountLicense.RestrictionCount)
            {
                TzLicenseRestrictionError er = new TzLicenseRestrictionError();
                er.Table = TzTable.tzUsers;
                er.LicenseCount = userAccountLicense.RestrictionCount;
                er.RealCount = usedUserAccountLicenseCount;
                lInst.ErrorManager.AddError(er);
                success = TzLicenseProtectResult.AccountCountError;
            }

            // Web users are checked only when the user account item is not marked IsTopalino.
            // Unlike the checks above there is no positive-limit guard, so a total of 0 with any
            // web user is a violation.
            if (!((TzUserAccountLicenseItem)lInst.AllLicenseItems[TzLicenseItemType.TZLIZ_USERACCOUNT]).IsTopalino)
            {
                TzWebUserPackage webaccounts = lInst.AllLicenseItems[TzLicenseItemType.TZLIZ_WEBACCOUNT] as TzWebUserPackage;
                int webUserCount = userAccountLicense.GetWebUsersCount(lInst.GroupName, users);
                if (webUserCount > webaccounts.TotalWebUserCount)
                {
                    TzLicenseRestrictionError er = new TzLicenseRestrictionError();
                    er.Table = TzTable.tzWebUsers;
                    er.LicenseCount = webaccounts.TotalWebUserCount;
                    er.RealCount = webUserCount;
                    lInst.ErrorManager.AddError(er);
                    success = TzLicenseProtectResult.AccountCountError;
                }
            }

            TzConsolidationLicenseItem consLicense = lInst.AllLicenseItems[TzLicenseItemType.TZLIZ_CONSOLIDA] as TzConsolidationLicenseItem;
            // Without a consolidation license, the client's GUID is looked up by clientFID. Any
            // consolidation entry that names it as consolidation client then counts as a
            // violation. Rows[0] requires the client row to exist.
            if (!consLicense.Licensed)
            {
                dbm.Table = TzTable.tzClients;
                dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.GUID;
                dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, clientFID, true);
                outError = dbm.dbSelect(out TzDataTable tmp);
                if (outError != TzCommandError.NoError)
                    return outError;
                dbm.Table = TzTable.tzConsolidationClients;
                dbm.Criteria.Add(TzConsolidationClientFilter.ConsolidationClientGUID, TzSQLOperator.Equal, tmp.Rows[0][TzClientFilter.GUID].GuidValue, true);
                outError = dbm.dbm.dbCount(out int consSubClientsCount);
                if (outError != TzCommandError.NoError)
                    return outError;

                if (consSubClientsCount > 0)
                {
                    TzLicenseRestrictionError er = new TzLicenseRestrictionError();
                    er.Table = TzTable.tzConsolidationClients;
                    er.LicenseCount = consLicense.RestrictionCount;
                    er.RealCount = consSubClientsCount;
                    lInst.ErrorManager.AddError(er);
                    success = TzLicenseProtectResult.AccountCountError;
                }
            }

            foreach (var item in lInst.GetAllLicenseItemsValues())
            {
                if (item is TzClientDependentLicenseItem clientLicense)
                {
                    // Counts distinct client GUIDs among this group's links (group name compared
                    // ignoring case) whose flag column for this license is true. For example,
                    // three flagged links to two clients give 2.
                    var activeClientGuids = userClients
                        .Where(dr => dr[TzUserClientFrnFilter.TZLINK_DIV_NAME].StringTrimValue.EqualNoCase(lInst.GroupName)
                            && dr[clientLicense.FieldEnum].BooleanValue)
                        .Select(dr => dr[TzUserClientFrnFilter.TZLINK_CLIENT_GUID].GuidValue).Distinct();

                    int activeClientsCount = activeClientGuids.Count();
                    if (activeClientsCount > item.RestrictionCount)
                    {
                        // The names of all clients in the counted set are joined with commas for
                        // the error.
                        var clientGuids = activeClientGuids.ToList();
                        var erItem = new TzLicenseClientRestrictionError
                        {
                            Clients = string.Join(",", clients.Where(c => clientGuids.Contains(c[TzClientFilter.GUID].GuidValue)).Select(c => c[TzClientFilter.NAME].StringTrimValue).ToArray()),
                            LicenseName = clientLicense.LicenseName,
                            LicenseCount = item.RestrictionCount,
                            RealCount = activeClientsCount,
                        };
                        lInst.ErrorManager.AddError(erItem);
                        success = TzLicenseProtectResult.AccountCountError;
                    }
                }
            }

            foreach (TzTableInfo tableInfo in TzTableProvider.Instance.tableInfoList)
            {
                // The table is set before the license-use test because GetLicenseType and the
                // count both read from this manager.
                dbm.Table = tableInfo.Table;
                if (tableInfo.TableLicense.UseInLicenseCheck)
                {
                    // An empty group name checks every license-relevant table, while a named group
                    // checks only tables flagged for group checks.
                    if (lInst.GroupName == string.Empty || tableInfo.TableLicense.UseInGroupLicenseCheck)
                    {
                        bool doCheck = tableInfo.TableLicense.IsCheckRequiered(lInst, dbm.Criteria);
                        ITzServerLicenseItem lItem = null;

                        System.Enum licType = tableInfo.TableLicense.GetLicenseType(dbm);
                        if (lInst.AllLicenseItems.Contains(licType))
                            lItem = lInst.AllLicenseItems[licType] as ITzServerLicenseItem;
                        // A restriction-type item with a limit of 0 or more forces the check even
                        // when the table reports none is required.
                        if (!doCheck && lItem != null && lItem.IsRestrictionLicense && lItem.RestrictionCount >= 0)//overwrites Tables license check with settings
                            doCheck = true;
                        if (doCheck)
                        {
                            int realCount = 0;
                            // For per-client tables, the count is narrowed to the first filter
                            // field linked to the client ID, matched against clientFID.
                            if (!tableInfo.TableLicense.GlobalLicense && tableInfo.TableLicense.CheckByClientFID)
                                foreach (System.Enum item in tableInfo.Filter)
                                {
                                    if (TzTableInfo.IsLinkedTo(item, TzClientFilter.ID))
                                    {
                                        dbm.Criteria.Add(item, TzSQLOperator.Equal, clientFID, true);
                                        break;
                                    }
                                }
                            outError = dbm.dbCount(out realCount);
                            if (outError != TzCommandError.NoError)
                                return outError;
                            // A missing license item counts as a limit of 0, both for the decision
                            // and in the recorded error.
                            if (!tableInfo.TableLicense.IsLicensed(lItem != null ? lItem.RestrictionCount : 0, realCount))
                            {
                                TzLicenseRestrictionError err = new TzLicenseRestrictionError();
                                err.Table = (TzTable)tableInfo.Table;
                                err.LicenseCount = lItem != null ? lItem.RestrictionCount : 0;
                                err.RealCount = realCount;
                                lInst.ErrorManager.AddError(err);
                                success = TzLicenseProtectResult.AccountCountError;
                            }
                        }
                    }
                }
            }
            // AccountCountError stays if any check above failed; otherwise NoError is stored.
            lInst.ProtectResult = success;
            return TzCommandError.NoError;
        }
    }
}
