using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Speichern eines Eintrags des Kontenplan-Baums (CMD_COA_TREEITEM_SAVE, 015 TzCOAElementEditor.SaveClick aus dem
    /// Eigenschaften-Fenster TzFormCOAElement). Aus den Aufrufern geschrieben: der Editor schickt die Tabelle COATreeView
    /// (die Felder des Knotens mit coaTreeViewID_Src, coaTreeViewID_Dst, coaFID und action), ein Kontoknoten dazu die
    /// Tabelle Account (Kontoart und Einstellungen des Kontos), Gruppe, Zähler, Erfolg und Spiegel die Tabelle Assignment
    /// (Zuordnung), Kopie und Spiegel im Knoten accountFID (das gewählte Konto). Neue Knoten legt CMD_COA_TREEITEM_NEW an; gespeichert wird
    /// ein bestehender Knoten eines Kontenplans des Mandanten. Der Code eines Kontos ist im Kontenplan eindeutig, die
    /// Kontoart eines bebuchten Kontos bleibt. Die Antwort: COATreeView mit dem gespeicherten Knoten
    /// (TzCOATreeView.OnCOASaveCOATreeItem).
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>Die Felder des Knotens, die der Editor ändern kann (Spaltennamen wörtlich: ToString gäbe Aliasnamen).</summary>
        static readonly string[] COATreeItemSaveFields = { "code", "name", "name2", "remarks", "name2usage", "isInvisible",
            "pageBefore", "isCredit", "noAccBalance", "linesBefore", "compareFID" };

        /// <summary>Die Felder des Kontos, die der Editor eines Kontoknotens ändern kann.</summary>
        static readonly string[] COATreeItemSaveAccountFields = { "accTypeFID", "currencyFID", "vatFID", "costCenterFID",
            "isMoneyAcc", "noAccDetails", "isCcRequired", "noZeroPrint", "noDirectPosting", "isInactiv" };

        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager SaveCOATreeItem
        /// </summary>
        internal TzCommandError bllSaveCOATreeItem()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COATreeView", 1, "coaTreeViewID", "System.Int32");
            if (err != TzCommandError.NoError) return err;
            if (!Access(TzAccessArea.Write_Chart_of_Accounts, TzAccessMethod.UPDATE))
                return TzCommandError.Access;
            DataRow input = ds_in.Tables["COATreeView"].Rows[0];
            int nodeID = input["coaTreeViewID"] == DBNull.Value ? -1 : (int)input["coaTreeViewID"];

            // der Knoten; er gehört zu einem Kontenplan dieses Mandanten
            DataTable node;
            err = ReadClientCOATreeItem(nodeID, TzCommandError.COA_TREE_CANT_FIND_ITEM, TzCommandError.COA_DOES_NOT_EXIST, out node);
            if (err != TzCommandError.NoError) return err;
            DataRow nodeRow = node.Rows[0];
            int coaFID = (int)nodeRow["coaFID"];
            TzDBManager dbm;

            // die geschickten Felder des Knotens
            TzDataRow row = new TzDataRow(TzTable.COATreeView);
            TzFilter updFlt = new TzDBManager(this) { Table = TzTable.COATreeView }.UpdFlt.Empty;
            foreach (string column in COATreeItemSaveFields)
            {
                if (!input.Table.Columns.Contains(column))
                    continue;
                TzCOATreeViewFilter field = (TzCOATreeViewFilter)Enum.Parse(typeof(TzCOATreeViewFilter), column);
                object value = input[column];
                if (value is string)
                    value = ((string)value).Trim();
                row[field].Value = value;
                updFlt |= field;
            }
            string code = input.Table.Columns.Contains("code") ? Convert.ToString(input["code"]).Trim() : (string)nodeRow["code"];
            string name = input.Table.Columns.Contains("name") ? Convert.ToString(input["name"]).Trim() : Convert.ToString(nodeRow["name"]);
            // ein Kommentar hat keinen Code (TzCOACommentEditor schickt "")
            TzTreeItemType type = (TzTreeItemType)Convert.ToInt32(nodeRow["type"]);
            if ((code.Length == 0 && type != TzTreeItemType.Comment) || name.Length == 0)
                return TzCommandError.INVALID_INPUT_PARAMETR;

            if (type == TzTreeItemType.Account)
            {
                // kein zweites Konto mit diesem Code im Kontenplan
                dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
                dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID;
                dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coaFID);
                dbm.Criteria.Add(TzCOATreeViewFilter.type, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account);
                dbm.Criteria.Add(TzCOATreeViewFilter.code, TzSQLOperator.EqualTo, code);
                dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.NOT_EQUAL, nodeID);
                DataTable same = null;
                err = dbm.dbSelect(out same);
                if (err != TzCommandError.NoError) return err;
                if (same.Rows.Count > 0)
                    return TzCommandError.COA_TREE_CANT_DUPLICATE_ACC_CODE;

                DataTable account = ds_in.Tables["Account"];
                if (account != null && account.Rows.Count > 0)
                {
                    err = SaveCOATreeItemAccount(nodeRow, nodeID, account.Rows[0]);
                    if (err != TzCommandError.NoError) return err;
                }
            }
            else if ((type == TzTreeItemType.AccountCopy || type == TzTreeItemType.AccountMirror) && input.Table.Columns.Contains("accountFID"))
            {
                // Kopie und Spiegel: das gewählte Konto muss ein Konto dieses Kontenplans sein
                int accountFID = input["accountFID"] == DBNull.Value ? -1 : Convert.ToInt32(input["accountFID"]);
                dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
                dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID;
                dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coaFID);
                dbm.Criteria.Add(TzCOATreeViewFilter.type, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account);
                dbm.Criteria.Add(TzCOATreeViewFilter.accountFID, TzSQLOperator.EqualTo, accountFID);
                DataTable master = null;
                err = dbm.dbSelect(out master);
                if (err != TzCommandError.NoError) return err;
                if (master.Rows.Count == 0)
                    return TzCommandError.COA_TREE_CANT_FIND_ITEM;
                row[TzCOATreeViewFilter.accountFID].Value = accountFID;
                updFlt |= TzCOATreeViewFilter.accountFID;
            }

            // Gruppe, Zähler, Erfolg und Spiegel: die Zuordnung (TzCOATreeViewAssignmentControl.Save)
            DataTable assignment = ds_in.Tables["Assignment"];
            if (assignment != null && assignment.Rows.Count > 0 && (type == TzTreeItemType.AccountGroup || type == TzTreeItemType.Counter
                || type == TzTreeItemType.Result || type == TzTreeItemType.AccountMirror))
            {
                err = SaveCOATreeItemAssignment(nodeID, assignment.Rows[0]);
                if (err != TzCommandError.NoError) return err;
            }

            row[TzCOATreeViewFilter.coaTreeViewID].Value = nodeID;
            row[TzCOATreeViewFilter.userFID].Value = UserID;
            row[TzCOATreeViewFilter.modifyDate].Value = DateTime.Now;
            updFlt |= TzCOATreeViewFilter.userFID | TzCOATreeViewFilter.modifyDate;
            dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.DataRow = row;
            dbm.UpdFlt = updFlt;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, nodeID);
            DataTable saved = null;
            err = dbm.dbUpdate(out saved);
            if (err != TzCommandError.NoError) return err;
            if (saved == null || saved.Rows.Count == 0)
                return TzCommandError.COA_TREE_CANT_FIND_ITEM;

            saved.TableName = "COATreeView";
            AddOutTable(saved, null, true);
            return err;
        }

        /// <summary>
        /// Die Zuordnung des Knotens: seine Zeile in Assignment wird angelegt oder geändert (-1: kein Verweis, NULL);
        /// verweist sie auf nichts mehr, wird sie gelöscht.
        /// </summary>
        TzCommandError SaveCOATreeItemAssignment(int nodeID, DataRow input)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.Assignment };
            dbm.SelFlt = dbm.SelFlt.Empty | TzAssignmentFilter.assignmentID;
            dbm.Criteria.Add(TzAssignmentFilter.coaTreeViewFID, TzSQLOperator.EqualTo, nodeID);
            DataTable existing = null;
            TzCommandError err = dbm.dbSelect(out existing);
            if (err != TzCommandError.NoError) return err;
            int assignmentID = existing.Rows.Count > 0 ? (int)existing.Rows[0]["assignmentID"] : -1;

            TzDataRow row = new TzDataRow(TzTable.Assignment);
            dbm = new TzDBManager(this) { Table = TzTable.Assignment };
            TzFilter updFlt = dbm.UpdFlt.Empty;
            bool any = false;
            foreach (string column in COATreeItemAssignmentFields)
            {
                TzAssignmentFilter field = (TzAssignmentFilter)Enum.Parse(typeof(TzAssignmentFilter), column);
                int value = input.Table.Columns.Contains(column) && input[column] != DBNull.Value ? Convert.ToInt32(input[column]) : -1;
                row[field].Value = value == -1 ? (object)DBNull.Value : value;
                updFlt |= field;
                any |= value != -1;
            }

            if (!any)
            {
                if (assignmentID == -1)
                    return TzCommandError.NoError;
                dbm.Criteria.Add(TzAssignmentFilter.assignmentID, TzSQLOperator.EqualTo, assignmentID);
                return dbm.dbDelete();
            }
            row[TzAssignmentFilter.coaTreeViewFID].Value = nodeID;
            dbm.DataRow = row;
            if (assignmentID == -1)
                return dbm.dbInsert();
            row[TzAssignmentFilter.assignmentID].Value = assignmentID;
            dbm.UpdFlt = updFlt;
            dbm.Criteria.Add(TzAssignmentFilter.assignmentID, TzSQLOperator.EqualTo, assignmentID);
            return dbm.dbUpdate();
        }

        /// <summary>
        /// Das Konto eines Kontoknotens: die geschickten Felder; die Kontoart eines bebuchten Kontos bleibt.
        /// </summary>
        TzCommandError SaveCOATreeItemAccount(DataRow nodeRow, int nodeID, DataRow input)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.Account };
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.accTypeFID;
            if (nodeRow["accountFID"] != DBNull.Value)
                dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, (int)nodeRow["accountFID"]);
            else
                dbm.Criteria.Add(TzAccountFilter.coaTreeViewFID, TzSQLOperator.EqualTo, nodeID);
            DataTable accounts = null;
            TzCommandError err = dbm.dbSelect(out accounts);
            if (err != TzCommandError.NoError) return err;
            if (accounts.Rows.Count != 1)
                return TzCommandError.COA_TREE_CANT_FIND_ITEM;
            int accountID = (int)accounts.Rows[0]["accountID"];

            TzDataRow row = new TzDataRow(TzTable.Account);
            dbm = new TzDBManager(this) { Table = TzTable.Account };
            TzFilter updFlt = dbm.UpdFlt.Empty;
            bool any = false;
            foreach (string column in COATreeItemSaveAccountFields)
            {
                if (!input.Table.Columns.Contains(column))
                    continue;
                row[(TzAccountFilter)Enum.Parse(typeof(TzAccountFilter), column)].Value = input[column];
                updFlt |= (TzAccountFilter)Enum.Parse(typeof(TzAccountFilter), column);
                any = true;
            }
            if (!any)
                return TzCommandError.NoError;

            // die Kontoart eines bebuchten Kontos bleibt
            if (input.Table.Columns.Contains("accTypeFID") && input["accTypeFID"] != DBNull.Value
                && Convert.ToInt32(input["accTypeFID"]) != Convert.ToInt32(accounts.Rows[0]["accTypeFID"])
                && IsCOATreeItemAccountPosted(new System.Collections.Generic.List<int> { accountID }))
                return TzCommandError.COA_TREE_ACCOUNT_DELETE_USING_IN_POSTINGS;

            row[TzAccountFilter.accountID].Value = accountID;
            dbm.DataRow = row;
            dbm.UpdFlt = updFlt;
            dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, accountID);
            return dbm.dbUpdate();
        }
    }
}
