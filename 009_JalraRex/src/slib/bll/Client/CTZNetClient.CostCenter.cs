using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Projekte (Kostenstellen mit isProject) speichern, aus CTZNetClient.cs hierher verschoben, mit der Prüfung
    /// CheckIsInactiveCostCenter, der Kostenstellenliste GetCostCenterList und GetCostCenterTable aus
    /// JalraRex/General/TzNetClient.BLL.cs: der Rest jener Dateien ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        #region Kostenstellen

        internal TzCommandError bllSaveProject()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CostCenter", 1,
                    "costCenterID", typeof(Int32),
                    "code", typeof(String), 16, 1,
                    "name", typeof(String), 64,
                    "comment", typeof(String), 128,
                    "startDate", typeof(DateTime),
                    "endDate", typeof(DateTime)
                );

            if (error != TzCommandError.None)
                return error;

            DataTable inTable = ds_in.Tables["Costcenter"];
            TzDBManager dbManager = new TzDBManager(this);

            TzDataRow projectInputRow = new TzDataRow(TzTable.Project);

            projectInputRow.Import(inTable.Rows[0]);
            projectInputRow[TzCostCenterFilter.IsProject].Value = true;

            // IsLocked (gesperrtes Archivprojekt, ArchivedProjectLocked) ist eine Spalte eines anderen Schemas

            int existingCodeCount = 0;
            dbManager.Table = TzTable.Project;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzCostCenterFilter.ClientID, TzSQLOperator.Equal, ClientID, true);
            dbManager.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.Equal, projectInputRow[TzCostCenterFilter.Code].StringTrimValue, true);
            dbManager.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.NoEquel, projectInputRow[TzCostCenterFilter.ID].IntValue, true);
            error = dbManager.dbCount(out existingCodeCount);
            if (error != TzCommandError.None)
                return error;

            if (existingCodeCount > 0)
                return TzCommandError.ProjectCodeAlreadyExists;

            if (projectInputRow.PKey.IntValue != -1)
            {
                dbManager.Table = TzTable.PostingFrn;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.Criteria.Add(TzPostingFilter.CCostCenterID, TzSQLOperator.Equal, projectInputRow.PKey.IntValue, true);
                dbManager.Criteria.BeginGroup();
                dbManager.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.GreaterEqual, projectInputRow[TzCostCenterFilter.StartDate].DateValue, true);
                dbManager.Criteria.GroupOperator(TzSQLGroupOperator.And);
                dbManager.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.LessEqual, projectInputRow[TzCostCenterFilter.EndDate].DateValue, true);
                dbManager.Criteria.EndGroup();
                dbManager.Criteria.Add(TzPostingFrnFilter.DeletedYN, TzSQLOperator.Equal, false, true);
                error = dbManager.dbCount(out existingCodeCount);
                if (error != TzCommandError.None)
                    return error;

                if (existingCodeCount > 0)
                    return TzCommandError.OperatingWithProjectNotPossible;
            }

            error = SaveCostCenterRow(dbManager, TzTable.Project, projectInputRow, out inTable);
            if (error != TzCommandError.None)
                return error;

            error = CheckIsInactiveCostCenter(projectInputRow.ID);
            if (error != TzCommandError.None)
                return error;

            ds_out.Tables.Add(inTable);

            return TzCommandError.None;
        }

        /// <summary>
        /// Kostenstelle oder Projekt des Mandanten einfügen (ID -1) oder ändern, mit der Rechteprüfung; aus bllSaveProject
        /// herausgelöst, damit bllSaveCostCenter dasselbe tut.
        /// </summary>
        private TzCommandError SaveCostCenterRow(TzDBManager dbManager, TzTable table, TzDataRow projectInputRow, out DataTable inTable)
        {
            TzCommandError error;
            inTable = null;

            projectInputRow[TzCostCenterFilter.ClientID].Value = ClientID;
            dbManager.Table = table;
            dbManager.DataRow = projectInputRow;
            dbManager.SelFlt = dbManager.SelFlt.All;

            // die Bezeichnung der übergeordneten Kostenstelle (ParentDescr) ist keine Spalte dieses Schemas
            dbManager.FrnFlt = dbManager.FrnFlt.Empty;

            if (projectInputRow.PKey.IntValue != -1)
            {

                if (!Access(TzAccessMethod.Edit))
                    return TzCommandError.NoAccessToform;

                dbManager.UpdFlt = dbManager.UpdFlt.All ^ TzCostCenterFilter.ID ^ TzCostCenterFilter.ClientID;
                dbManager.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.Equal, projectInputRow.PKey.IntValue, true);
                error = dbManager.dbUpdate(out inTable);
                if (error != TzCommandError.None)
                    return error;
            }
            else
            {
                if (!Access(TzAccessMethod.Add))
                    return TzCommandError.NoAccessToform;

                error = dbManager.dbInsert(out inTable);

                if (error != TzCommandError.None)
                    return error;
            }
            if (error != TzCommandError.None)
                return error;

            return error;
        }


        // Projekte lesen (CMD_PROJECT_GET, 015 TzCOANavPane.GetProjects), aus slib/bll/netClient/TzNetClient.cs hierher verschoben
        internal TzCommandError bllGetProjectList()
        {
            TzCommandError error = TzCommandError.Failed;
            TzDBManager dbMgr = new TzDBManager(this);
            DataTable dtCOATreeView = null;

            error = GetCostCenterTable(false, true, true, ref dtCOATreeView);
            if (error != TzCommandError.Successful)
                return error;

            this.ds_out.Tables.Add(dtCOATreeView);

            return TzCommandError.Successful;
        }

        // Projekte löschen (CMD_PROJECT_DELETE, 015 TzCOANavPane über TzDataViewManager.RemoveRows), aus CTZNetClient.cs hierher verschoben
        internal TzCommandError bllDeleteProject()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CostCenter", -1,
                    "costCenterID", typeof(Int32)
                );

            if (error != TzCommandError.None)
                return error;

            DataTable inTable = ds_in.Tables["CostCenter"];
            TzRemover remover = new TzRemover(inTable);

            error = remover.Remove(this, ds_out);

            if (error != TzCommandError.None)
                return error;
            ds_out.Tables.Add(inTable.Copy());

            return TzCommandError.None;
        }

        /// <summary>
        /// Get a CostCenter list (CMD_CC_TREEITEM_GET, 024 TzClientManager.LoadCostCenters); aus
        /// JalraRex/General/TzNetClient.BLL.cs hierher verschoben
        /// </summary>
        /// <returns>commanderror</returns>
        internal TzCommandError GetCostCenterList()
        {
            TzCommandError errorResult = TzCommandError.NoError;
            TzDBManager Manager = new TzDBManager(this, false);

            DataTable dtCostCenter = null;
            errorResult = GetCostCenterTable(false, null, false, ref dtCostCenter);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            Manager.Table = TzTable.CostCenterMethod;
            Manager.SelFlt = Manager.SelFlt.All;
            // der Name der umlegenden Kostenstelle (MasterCostCenter) ist keine Spalte dieses Schemas: nur die Empfängerin
            Manager.FrnFlt = Manager.FrnFlt.Empty | TzCostCenterMethodFrnFilter.ChildCostCenter;
            Manager.Criteria.Add(TzCostCenterMethodFrnFilter.MasterCostCenterWorkgroupFID, TzSQLOperator.Equal, ClientID);
            Manager.Order.Add(TzCostCenterMethodFrnFilter.ChildCostCenter);


            DataTable dtCostCenterMethod = null;

            errorResult = Manager.dbSelect(out dtCostCenterMethod);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            if (!(TzLicenseManager.GetInstance(Login).AllLicenseItems[TzLicenseItemType.ProjectAccounting] as ITzLicenseItem).Licensed)
            {
                dtCostCenter.Rows.Clear();
                dtCostCenterMethod.Rows.Clear();
            }

            // eine Kostenstelle (015 CCTreeView.ShowProperties, für das Formular): sie zuerst, nur ihre Umlagen, alle in CostCenters
            DataTable inTable = ds_in.Tables["CostCenter"];
            if (inTable != null && inTable.Rows.Count == 1 && inTable.Columns.Contains("costCenterID"))
            {
                object id = inTable.Rows[0]["costCenterID"];
                DataTable dtAll = dtCostCenter.Copy();
                dtAll.TableName = "CostCenters";
                ds_out.Tables.Add(dtAll);
                foreach (DataRow dr in dtCostCenter.Select("costcenterID <> " + id))
                {
                    dtCostCenter.ImportRow(dr);
                    dr.Delete();
                }
                foreach (DataRow dr in dtCostCenterMethod.Select("costCenterMasterFID <> " + id))
                    dr.Delete();
                dtCostCenter.AcceptChanges();
                dtCostCenterMethod.AcceptChanges();
            }

            ds_out.Tables.Add(dtCostCenter);
            ds_out.Tables.Add(dtCostCenterMethod);

            return TzCommandError.NoError;
        }

        internal TzCommandError GetCostCenterTable(bool isInactive, bool? isProject, bool withoutMethods, bool withoutGroup, ref DataTable dtCostCenter)
        {
            return GetCostCenterTable(isInactive, null, isProject, withoutMethods, withoutGroup, ref dtCostCenter);
        }

        internal TzCommandError GetCostCenterTable(bool isInactive, bool? isProject, bool withoutGroup, ref DataTable dtCostCenter)
        {
            return GetCostCenterTable(isInactive, null, isProject, false, withoutGroup, ref dtCostCenter);
        }

        internal TzCommandError GetCostCenterTable(bool isInactive, List<int> includedCC, bool? isProject, bool withoutMethod, bool withoutGroups, ref DataTable dtCostCenter)
        {
            TzCommandError errorResult = TzCommandError.NoError;
            TzDBManager Manager = new TzDBManager(this, false);
            Manager.Table = TzTable.CostCenter;
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.FrnFlt = Manager.FrnFlt.All;

            Manager.Criteria.Add(TzCostCenterFilter.Workgroup, TzSQLOperator.Equal, ClientID);

            if (isProject != null)
            {
                Manager.Criteria.Add(TzCostCenterFilter.IsProject, TzSQLOperator.Equal, isProject.Value);
            }
            if (withoutMethod)
            {
                Manager.Criteria.Add(TzCostCenterFrnFilter.Method, TzSQLOperator.Equal, false);
            }
            if (withoutGroups)
            {
                Manager.Criteria.Add(TzCostCenterFilter.IsGroup, TzSQLOperator.Equal, false);
            }

            if (isInactive)
            {
                Manager.Criteria.BeginGroup();
                Manager.Criteria.Add(TzCostCenterFilter.IsInactive, TzSQLOperator.Equal, false);
                if (includedCC != null)
                {
                    Manager.Criteria.GroupOperator(TzSQLGroupOperator.Or);
                    Manager.Criteria.Add(TzCostCenterFilter.CostCenterID, TzSQLOperator.In, includedCC);
                }
                Manager.Criteria.EndGroup();
                Manager.Criteria.GroupOperator(TzSQLGroupOperator.And);
            }
            Manager.Order.Add(TzCostCenterFilter.Code);

            errorResult = Manager.dbSelect(out dtCostCenter);
            if (errorResult != TzCommandError.NoError)
            {
                return errorResult;
            }

            return TzCommandError.NoError;
        }

        /// <summary>
        /// Kostenstelle speichern (CMD_CC_TREEITEM_SAVE): ein Handler dafür steht in keinem Teil; geschrieben aus den Aufrufern
        /// (024 TzClientManager.SaveCostCenter, 015 CCTreeView: Tabelle CostCenter mit einer Zeile, dazu CostCenterMethod
        /// mit den Umlagen, wenn es welche gibt; zurück dieselben zwei Tabellen) wie bllSaveProject: Code je Mandant eindeutig,
        /// neue Zeile (ID -1) oder Änderung, die Umlagen der Kostenstelle werden durch die geschickten ersetzt.
        /// </summary>
        internal TzCommandError bllSaveCostCenter()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CostCenter", 1,
                    "costCenterID", typeof(Int32),
                    "code", typeof(String), 16, 1,
                    "name", typeof(String), 64,
                    "comment", typeof(String), 128
                );

            if (error != TzCommandError.None)
                return error;

            DataTable inTable = ds_in.Tables["Costcenter"];
            TzDBManager dbManager = new TzDBManager(this);

            TzDataRow costCenterRow = new TzDataRow(TzTable.CostCenter);
            costCenterRow.Import(inTable.Rows[0]);
            costCenterRow[TzCostCenterFilter.IsProject].Value = false;

            int existingCodeCount = 0;
            dbManager.Table = TzTable.CostCenter;
            dbManager.Criteria.Add(TzCostCenterFilter.ClientID, TzSQLOperator.Equal, ClientID, true);
            dbManager.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.Equal, costCenterRow[TzCostCenterFilter.Code].StringTrimValue, true);
            dbManager.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.NoEquel, costCenterRow[TzCostCenterFilter.ID].IntValue, true);
            error = dbManager.dbCount(out existingCodeCount);
            if (error != TzCommandError.None)
                return error;

            if (existingCodeCount > 0)
                return TzCommandError.COST_CENTER_CODE_DUPLICATION;

            // die Umlagen (Anteile an andere Kostenstellen) zusammen höchstens 100 Prozent
            DataTable methodTable = ds_in.Tables["CostCenterMethod"];
            if (methodTable != null && methodTable.Columns.Contains("percentage"))
            {
                decimal percentageSum = 0;
                foreach (DataRow dr in methodTable.Rows)
                    percentageSum += Convert.ToDecimal(dr["percentage"]);
                if (percentageSum > 100)
                    return TzCommandError.CostMethodPercentageExceeded;
            }

            // eine neue Kostenstelle reiht sich hinter ihre Vorgängerin ein: die dort folgende hängt sich an sie (wie bllMoveCostCenter)
            bool isNew = costCenterRow.PKey.IntValue == -1;
            DataTable dtCostCenter = null;
            if (isNew && (error = GetCostCenterTable(false, null, false, ref dtCostCenter)) != TzCommandError.None)
                return error;

            costCenterRow[TzCostCenterFilter.userFID].Value = UserID;
            costCenterRow[TzCostCenterFilter.modifyDate].Value = DateTime.Now;
            error = SaveCostCenterRow(dbManager, TzTable.CostCenter, costCenterRow, out inTable);
            if (error != TzCommandError.None)
                return error;

            int costCenterID = isNew ? Convert.ToInt32(inTable.Rows[0]["costcenterID"]) : costCenterRow.PKey.IntValue;
            if (isNew && !(inTable.Rows[0]["groupFID"] is DBNull) && !(inTable.Rows[0]["parentFID"] is DBNull))
            {
                List<int> followers = new List<int>();
                foreach (DataRow dr in dtCostCenter.Select("groupFID = " + inTable.Rows[0]["groupFID"] + " AND parentFID = " + inTable.Rows[0]["parentFID"]))
                    followers.Add(Convert.ToInt32(dr["costcenterID"]));
                error = SetCostCenterParent(followers, costCenterID);
                if (error != TzCommandError.None)
                    return error;
            }
            if (methodTable != null)
            {
                dbManager.Table = TzTable.CostCenterMethod;
                dbManager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, costCenterID, true);
                error = dbManager.dbDelete();
                if (error != TzCommandError.None)
                    return error;

                foreach (DataRow dr in methodTable.Rows)
                {
                    TzDataRow methodRow = new TzDataRow(TzTable.CostCenterMethod);
                    methodRow.Import(dr);
                    if (methodRow[TzCostCenterMethodFilter.ChildCostCenterFID].IntValue == costCenterID)
                        return TzCommandError.TooMuchCostCenterSelected;
                    methodRow.PKey.Value = -1;
                    methodRow[TzCostCenterMethodFilter.MasterCostCenterFID].Value = costCenterID;
                    dbManager.Table = TzTable.CostCenterMethod;
                    dbManager.DataRow = methodRow;
                    error = dbManager.dbInsert();
                    if (error != TzCommandError.None)
                        return error;
                }
            }

            error = CheckIsInactiveCostCenter(costCenterID);
            if (error != TzCommandError.None)
                return error;

            DataTable outMethods = null;
            dbManager.Table = TzTable.CostCenterMethod;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.FrnFlt = dbManager.FrnFlt.Empty;
            dbManager.Criteria.Add(TzCostCenterMethodFilter.MasterCostCenterFID, TzSQLOperator.Equal, costCenterID, true);
            error = dbManager.dbSelect(out outMethods);
            if (error != TzCommandError.None)
                return error;

            // das Formular des Baums (015 CCTreeView.OnTreeItemSaved) liest die gespeicherte zuerst, dann die übrigen (für den Baum),
            // und alle Kostenstellen des Mandanten als Auswahl der Umlage in der Tabelle CostCenters
            error = GetCostCenterTable(false, null, false, ref dtCostCenter);
            if (error != TzCommandError.None)
                return error;
            foreach (DataRow dr in dtCostCenter.Select("costcenterID <> " + costCenterID))
                inTable.ImportRow(dr);
            dtCostCenter.TableName = "CostCenters";

            ds_out.Tables.Add(inTable);
            ds_out.Tables.Add(outMethods);
            ds_out.Tables.Add(dtCostCenter);

            return TzCommandError.None;
        }

        /// <summary>
        /// Kostenstelle im Baum löschen (CMD_CC_TREEITEM_DELETE, 015 CCTreeView.DeleteTreeItem): ein Handler dafür steht in
        /// keinem Teil; geschrieben aus dem Aufrufer wie bllDeleteProject. Geschickt wird die Tabelle CostCenter mit der ID;
        /// die folgende Kostenstelle (parentFID = ID) rückt an ihren Platz, dann löscht der TzRemover (samt Gliedern einer
        /// Gruppe, bebuchte bleiben). Zurück: CostCenter (die verbliebenen) und CostCenterRemoved (die gelöschten).
        /// </summary>
        internal TzCommandError bllDeleteCostCenter()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CostCenter", 1,
                    "costCenterID", typeof(Int32)
                );
            if (error != TzCommandError.None)
                return error;

            DataTable inTable = ds_in.Tables["CostCenter"];
            int costCenterID = Convert.ToInt32(inTable.Rows[0]["costCenterID"]);

            DataTable dtBefore = null;
            error = GetCostCenterTable(false, null, false, ref dtBefore);
            if (error != TzCommandError.None)
                return error;
            DataRow[] deleted = dtBefore.Select("costcenterID = " + costCenterID);
            if (deleted.Length == 0)
                return TzCommandError.ObjectNotFound;
            object previousID = deleted[0]["parentFID"];

            // die folgende Kostenstelle hängt an der gelöschten: an deren Vorgängerin hängen
            List<int> followers = new List<int>();
            foreach (DataRow dr in dtBefore.Select("parentFID = " + costCenterID))
                followers.Add(Convert.ToInt32(dr["costcenterID"]));
            error = SetCostCenterParent(followers, previousID);
            if (error != TzCommandError.None)
                return error;

            TzRemover remover = new TzRemover(inTable);
            error = remover.Remove(this, ds_out);
            if (error != TzCommandError.None)
            {
                SetCostCenterParent(followers, costCenterID);
                return error;
            }

            DataTable dtAfter = null;
            error = GetCostCenterTable(false, null, false, ref dtAfter);
            if (error != TzCommandError.None)
                return error;

            DataTable dtRemoved = dtBefore.Clone();
            dtRemoved.TableName = "CostCenterRemoved";
            foreach (DataRow dr in dtBefore.Rows)
                if (dtAfter.Select("costcenterID = " + dr["costcenterID"]).Length == 0)
                    dtRemoved.ImportRow(dr);

            ds_out.Tables.Add(dtAfter);
            ds_out.Tables.Add(dtRemoved);
            return TzCommandError.None;
        }

        /// <summary>
        /// Angaben für einen neuen Eintrag des Baums (CMD_CC_TREEITEM_NEW, 015 CCTreeView.OnNodeDragged mit ID -1): ein
        /// Handler dafür steht in keinem Teil; das Formular (CCElementForm) liest nur die Kostenstellen des Mandanten aus
        /// der Tabelle CostCenters (die aktiven als Auswahl der Umlage).
        /// </summary>
        internal TzCommandError bllNewCostCenter()
        {
            DataTable dtCostCenter = null;
            TzCommandError error = GetCostCenterTable(false, null, false, ref dtCostCenter);
            if (error != TzCommandError.None)
                return error;
            dtCostCenter.TableName = "CostCenters";
            ds_out.Tables.Add(dtCostCenter);
            return TzCommandError.None;
        }

        /// <summary>
        /// Kostenstelle im Baum verschieben (CMD_CC_TREEITEM_MOVE, 015 CCTreeView.OnNodeDragged): ein Handler dafür steht in
        /// keinem Teil; geschrieben aus dem Aufrufer. Geschickt wird die Zeile CostCenter mit neuer Gruppe (groupFID) und
        /// Vorgängerin (parentFID); die folgende rückt an den alten Platz, die am neuen Platz folgende hängt sich an die
        /// verschobene. Zurück: CostCenter, die verschobene zuerst, dann die übrigen des Mandanten.
        /// </summary>
        internal TzCommandError bllMoveCostCenter()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CostCenter", 1,
                    "costCenterID", typeof(Int32)
                );
            if (error != TzCommandError.None)
                return error;

            DataRow inRow = ds_in.Tables["CostCenter"].Rows[0];
            int costCenterID = Convert.ToInt32(inRow["costCenterID"]);
            object groupID = inRow["groupFID"], parentID = inRow["parentFID"];

            DataTable dtCostCenter = null;
            error = GetCostCenterTable(false, null, false, ref dtCostCenter);
            if (error != TzCommandError.None)
                return error;
            DataRow[] moved = dtCostCenter.Select("costcenterID = " + costCenterID);
            if (moved.Length == 0)
                return TzCommandError.ObjectNotFound;

            // alten Platz verlassen
            List<int> followers = new List<int>();
            foreach (DataRow dr in dtCostCenter.Select("parentFID = " + costCenterID))
                followers.Add(Convert.ToInt32(dr["costcenterID"]));
            error = SetCostCenterParent(followers, moved[0]["parentFID"]);
            if (error != TzCommandError.None)
                return error;

            // am neuen Platz einreihen
            error = GetCostCenterTable(false, null, false, ref dtCostCenter);
            if (error != TzCommandError.None)
                return error;
            followers.Clear();
            foreach (DataRow dr in dtCostCenter.Select("groupFID = " + groupID + " AND parentFID = " + parentID + " AND costcenterID <> " + costCenterID))
                followers.Add(Convert.ToInt32(dr["costcenterID"]));
            error = SetCostCenterParent(followers, costCenterID);
            if (error != TzCommandError.None)
                return error;

            TzDBManager dbManager = new TzDBManager(this);
            dbManager.Table = TzTable.CostCenter;
            dbManager.DataRow[TzCostCenterFilter.groupFID].Value = groupID;
            dbManager.DataRow[TzCostCenterFilter.parentFID].Value = parentID;
            dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzCostCenterFilter.groupFID | TzCostCenterFilter.parentFID;
            dbManager.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.Equal, costCenterID, true);
            error = dbManager.dbUpdate();
            if (error != TzCommandError.None)
                return error;

            error = GetCostCenterTable(false, null, false, ref dtCostCenter);
            if (error != TzCommandError.None)
                return error;
            DataTable outTable = dtCostCenter.Clone();
            foreach (DataRow dr in dtCostCenter.Select("costcenterID = " + costCenterID))
                outTable.ImportRow(dr);
            foreach (DataRow dr in dtCostCenter.Select("costcenterID <> " + costCenterID))
                outTable.ImportRow(dr);
            ds_out.Tables.Add(outTable);
            return TzCommandError.None;
        }

        // parentFID (Vorgängerin im Baum, 0 ohne) der Kostenstellen setzen
        private TzCommandError SetCostCenterParent(List<int> costCenterIDs, object parentID)
        {
            if (costCenterIDs.Count == 0)
                return TzCommandError.None;
            TzDBManager dbManager = new TzDBManager(this);
            dbManager.Table = TzTable.CostCenter;
            dbManager.DataRow[TzCostCenterFilter.parentFID].Value = parentID;
            dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzCostCenterFilter.parentFID;
            dbManager.Criteria.Add(TzCostCenterFilter.ID, TzSQLOperator.In, costCenterIDs, true);
            return dbManager.dbUpdate();
        }

        /// <summary>
        /// Method to check if inactive CostCenter used - if true is used, the user could not deactivate the CostCenter.
        /// </summary>
        /// <param name="costCenterID">the CostCenter</param>
        internal TzCommandError CheckIsInactiveCostCenter(int costCenterID)
        {

            TzCommandError errorResult = TzCommandError.NoError;

            if (costCenterID != -1)
            {
                TzDBManager Manager = new TzDBManager(this, false);
                TzDataTable dtCostCenter = null;
                Manager.Table = TzTable.CostCenter;
                Manager.SelFlt = Manager.SelFlt.All;
                Manager.Criteria.Add(TzCostCenterFilter.CostCenterID, TzSQLOperator.Equal, costCenterID);

                errorResult = Manager.dbSelect(out dtCostCenter);
                if (errorResult != TzCommandError.NoError)
                {
                    return errorResult;
                }

                if (dtCostCenter.Rows[0][TzCostCenterFilter.IsInactive].BooleanValue)
                {
                    List<Enum> tables = new List<Enum>();
                    tables.Add(TzTable.Project);

                    var remover = new TzRemover(dtCostCenter.Export(), tables) { ShowTopItem = false };
                    errorResult = remover.Remove(this, ds_out, false);
                    if (errorResult != TzCommandError.NoError)
                    {
                        return errorResult;
                    }
                }
            }
           
            return TzCommandError.NoError;
        }

        #endregion
    }
}
