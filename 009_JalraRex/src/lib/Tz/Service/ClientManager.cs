/*
 * Handles the client row itself during import and export. Import acts in only two modes. For a new
 * client it accepts exactly one row, enforces the user-client license limit and inserts the row
 * through OnImportRow. For client verification it writes the current file version into the stored
 * client row found by GUID; in any other case it does nothing. OnImportRow and OnUpdateRow make
 * the client name unique. OnImportRow also sets the version fields and, when needed, a fresh GUID,
 * then stores the new id, GUID and name on parent. EndImport refreshes the client cache and turns
 * a failed refresh into an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using IxtaVik;

namespace JalraRex
{
    class TzClientManager : TzTableManager
    {		
        #region Properties

        internal override TzTable TableEnum
        {
            get
            {
                return TzTable.Client;
            }
        }

        #endregion Properties

        #region Methods

        internal override void Init()
        {
            base.Init();
            // der Mandant selbst hat keinen Verweis auf einen Mandanten (sein Schlüssel clientID ist keiner)
            enumClientFID = null;
            isHaveClientFID = false;

        }

        internal override TzCommandError Import()
        {
            TzCommandError err = TzCommandError.None;
            if (parent.IsNewClient)
            {
                // A missing table and an empty table both return TableDataAreNotAvailable.
                if (dt == null)
                {
                    return TzCommandError.TableDataAreNotAvailable;
                }

                int rowCount = dt.Rows.Count;
                if (rowCount == 0)
                {
                    return TzCommandError.TableDataAreNotAvailable;
                }
                else if (rowCount != 1)
                {
                    return TzCommandError.ParamNotSupported;   // data for more then 1 client
                }
                else
                {
                    var licenseInstance = TzLicenseManager.GetInstance(TZ_CI.Login);
                    var itemType = TzLicenseItemType.UserClient;
                    var licenceItem = licenseInstance.AllLicenseItems[itemType] as TzUserClientLicenseItem;
                    string groupName = licenseInstance.GroupName;
                    List<TzDataRow> listUserClientDataRow =
                      new List<TzDataRow>(TZ_CI.UserClients);
                    // The count comes from the license item and is based on the license group
                    // name, the user-client rows and the users of TZ_CI.
                    int count = licenceItem.GetCount(groupName, listUserClientDataRow, TZ_CI.Users);

                    // The limit is enforced only when CheckLicense is true and RestrictionCount is
                    // positive. With a limit of 5, a count of 5 is refused and a count of 4
                    // passes.
                    if (CheckLicense && (licenceItem.RestrictionCount > 0) &&
                      (count >= licenceItem.RestrictionCount))
                    {
                        // DB Clients
                        TzTypesSettings.LogMessage("Licensing: ", string.Format("{0} Item Type: {1} Restriction Count: {2}/{3} License Status: {4}",
                            TzCommandError.EXLIC_AllowedClients,
                          licenceItem.Type,
                          TZ_CI.sqlHelper.ClientCache.Count(),
                          licenceItem.RestrictionCount,
                          TzLicenseManager.GetInstance(TZ_CI.Login).Status) +
                          " License File: " + TzLicenseManager.GetInstance(TZ_CI.Login).LicenseFilePath);

                        // The error is recorded through AddError, together with the localized
                        // license item type, and is also returned, so no row is inserted.
                        AddError(new TzErrorItem(TzCommandError.EXLIC_AllowedClients, new TzGenericErrorDataRow(
                          TzLocalization.GetEnumText(licenceItem.Type))));

                        return TzCommandError.EXLIC_AllowedClients;
                    }

                    // The single row is wrapped in a new TzDataRow and goes through this class's
                    // OnImportRow override.
                    err = OnImportRow(new TzDataRow(dt.Rows[0]));
                    return err;
                }
            }
            else if (parent.isClientVerify)
            {
                string softwareVersionString = TzUtils.GetFileVersion();
                dbm.Table = TableEnum;
                // Only ObbenixFileVersion is written, and only for the client whose GUID equals
                // parent.clientGUID.
                dbm.DataRow[TzClientFilter.ObbenixFileVersion].Value = softwareVersionString;
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzClientFilter.ObbenixFileVersion;
                dbm.Criteria.Add(TzClientFilter.GUID, TzSQLOperator.Equal, parent.clientGUID);

                err = dbm.dbUpdate();
                return err;
            }
            return err;
        }

        internal override void EndImport()
        {
            base.EndImport();
            // #24726, Update cache, changed to full cache update.
            TzCommandError errRefreshClients = ClientHelper.RefreshClientCache(TZ_CI, parent.clientGUID,
                null, null, TZ_CI.sqlHelper.DB);

            // A failed cache refresh is raised as an exception whose message is the error name,
            // because EndImport has no return value.
            if (errRefreshClients != TzCommandError.None)
            {
                throw new Exception(errRefreshClients.ToString());
            }
        }

        internal override TzCommandError OnImportRow(TzDataRow row)
        {
            // The row is checked before anything is changed, so a failed check leaves the row
            // untouched and inserts nothing.
            TzCommandError err = base.OnCheckRow(row);
            if (err != TzCommandError.None)
            {
                return err;
            }

            if (row[TzClientFilter.ObbenixSourceVersion].StringTrimValue == "0.0.0.0")
            {
                row[TzClientFilter.ObbenixSourceVersion].Value = TzUtils.GetFileVersion();
                row[TzClientFilter.ObbenixSourceDate].Value = DateTime.Now;
            }
            row[TzClientFilter.ObbenixFileVersion].Value = TzUtils.GetFileVersion();

            parent.isSendGlobalDataNeeded = true;

            // Check Client Name Uniqueness, #24629
            string currentClientName = row[TzClientFilter.ClientName].StringTrimValue;
            string uniqueClientName = TZ_CI.sqlHelper.ClientCache.CheckName(currentClientName);
            // The comparison ignores case, so a name that CheckName returns with only different
            // casing does not count as a change. Otherwise a warning is added, and if AddError
            // returns an error, the import stops before the name is replaced.
            if (!(currentClientName.EqualNoCase(uniqueClientName)))
            {
                // Client Name has been changed automatically
                err = AddError(new TzWarningItem(TzCommandError.Client_NameWasAutomaticallyChanged, row));
                if (err != TzCommandError.None)
                {
                    return err;
                }
                row[TzClientFilter.ClientName].Value = uniqueClientName;
            }

            // Assign a new GUID for an empty/duplicate GUID on import
            Guid newClientGUID = row[TzClientFilter.GUID].GuidValue;
            // A GUID that is empty or is already found in the client cache is replaced by
            // Guid.NewGuid().
            if (newClientGUID == Guid.Empty || parent.TZ_CI.sqlHelper.ClientCache.FindClient(
                newClientGUID) != null)
            {
                row[TzClientFilter.GUID].Value = Guid.NewGuid();
            }

            err = base.OnImportRow(row);
            if (err != TzCommandError.None)
            {
                return err;
            }

            // The client is stored on parent only after a successful insert: the id comes from
            // dbID, and the GUID and name are read back from the row so they include any
            // replacement made above.
            parent.clientID = (int)this.dbID;
            parent.clientGUID = row[TzClientFilter.GUID].GuidValue;
            parent.clientName = row[TzClientFilter.ClientName].StringTrimValue;
            return err;
        }

        internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
        {
            // Updates apply the same name rule as imports, but this method changes neither the
            // GUID nor the version fields.
            parent.isSendGlobalDataNeeded = true;

            // Check Client Name Uniqueness, #24629
            string currentClientName = row[TzClientFilter.ClientName].StringTrimValue;
            string uniqueClientName = TZ_CI.sqlHelper.ClientCache.CheckName(currentClientName);
            if (!currentClientName.EqualNoCase(uniqueClientName))
            {
                // Client Name has been changed automatically
                TzCommandError err = AddError(new TzWarningItem(TzCommandError.Client_NameWasAutomaticallyChanged, row));
                if (err != TzCommandError.None)
                {
                    return err;
                }
                row[TzClientFilter.ClientName].Value = uniqueClientName;
            }

            return base.OnUpdateRow(dbID, row);
        }

        internal override TzCommandError Export()
        {

            if (parent.clientID == -1)
            {
                TzDataRow row = new TzDataRow(TableEnum);
                // The template client uses fixed values: ID "1" and the name "Client", which is
                // not localized.
                row[TzClientFilter.ID].Value = "1";
                row[TzClientFilter.ClientName].Value = "Client";
                DS_OUT.Tables.Add(row.ExportPrimaryToDataTable());
                return TzCommandError.None;
            }
            else
            {
                return base.Export();
            }
        }

        // Export eines Mandanten: nur seine Zeile (ohne Verweis enumClientFID nähme GetData alle Mandanten der Datenbank, und
        // der Import in einen neuen Mandanten, z.B. bei der Migration, wiese mehr als einen ab)
        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // base.PrepareExportCriteria is not called, so this ID condition is the only one this
            // method adds.
            criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, parent.clientID);
            return TzCommandError.None;
        }

        internal override bool OnGetImportCheckLicense()
        {
            // Whether the license is checked on import follows parent.checkLicense.
            return parent.checkLicense;
        }

        #endregion Methods
    }
}
