/*
 * Shows a chart of accounts next to an editable migrated copy, and records for each grid row which
 * migration actions (move, delete, new, change) the user has applied. FillData pairs each original
 * tree item with the item at the same index in a fresh COAMigration. It keeps both items in hidden
 * columns and indexes the rows by key in dictRows. Menu clicks and cell edits then go through
 * Change, NewItem, MoveItem, DeleteItem and DeleteGroup, which update the migrated model and the
 * row together, while a row's Tag holds its MigrationAction flags. SaveMigrationFile expands those
 * flags into one XML record per action, and LoadMigrationFile replays such a file against
 * dictRows, so FillData must run first; MarkItems shows the flags on a COATree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;
using static System.Windows.Forms.ListViewItem;

namespace COAMigrationTool
{
    /// <summary>
    /// Grid in which each row pairs an original chart-of-accounts item with its migrated
    /// counterpart; the row's Tag carries the pending MigrationAction flags.
    /// </summary>
    public class MigrationGrid : TzGrid
    {
        /// <summary>
        /// Chart last passed to FillData.
        /// </summary>
        COA coa;
        /// <summary>
        /// Migrated model built from the chart in FillData; every edit method changes it together
        /// with the grid rows, and CheckItems validates its TreeItems.
        /// </summary>
        COAMigration coaM;

        public COAMigration COAMigration
        {
            get { return coaM; }
        }

        /// <summary>
        /// Maps an original item's Key to its grid row. FillData rebuilds it, and LoadMigrationFile
        /// uses it to find the row an action targets; rows added later by NewItem or MoveItem are
        /// not entered here.
        /// </summary>
        Dictionary<string, TzRow> dictRows = new Dictionary<string, TzRow>();

        /// <summary>
        /// Builds the fixed column layout and the context menu; all entries except the New parent
        /// share mi_Click, which tells them apart by the MigrationAction stored in Tag.
        /// </summary>
        public MigrationGrid()
        {
            this.Name = "MigrationGrid";
            CanAddNewRow = false;
            TzGridTreeViewControl treeViewCtr = new TzGridTreeViewControl();
            TzColumn column;

            {
                // Tree column: its value is a TzTreeNodeInfo drawn through the shared tree-view
                // edit control.
                column = new TzColumn("item", "Item");
                column.EditControl = treeViewCtr;
                column.AllowEdit = false;
                column.Width = 320;
                column.CaptionID = 309096;
                column.AllowSort = false;
                Columns.Add(column, -1);
            }            
            {
                column = new TzColumn("code", "Code");
                column.AllowEdit = false;
                column.Width = 60;
                column.CaptionID = 309097;
               column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                column = new TzColumn("name", "Name");
                column.AllowEdit = false;
                column.Width = 240;
                column.CaptionID = 309098;
               column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                // Only codeM and nameM are editable; OnAfterRowEdited turns edits of them into
                // Change calls.
                column = new TzColumn("codeM", "Migrated Code");
                column.AllowEdit = true;
                column.Width = 60;
                column.CaptionID = 309099;
               column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                column = new TzColumn("nameM", "Migrated Name");
                column.AllowEdit = true;
                column.Width = 240;
                column.CaptionID = 309100;
               column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                // Hidden column holding the raw MigrationAction value; MoveItem reads it to keep
                // the New flag, and the Change menu entry clears it to an empty string.
                column = new TzColumn("action", "Migration Action Type");
                column.AllowEdit = false;
                column.Width = 0;
                column.CaptionID = 309101;
                column.Visible = false;
               column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                column = new TzColumn("localizedAction", "Migration Action");
                column.AllowEdit = false;
                column.Width = 300;
                column.CaptionID = 309102;
               column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                // treeItem and treeItemM are zero-width columns that carry each row's original and
                // migrated COATreeView objects; treeItem is null for rows created by NewItem.
                column = new TzColumn("treeItem", "");
                column.AllowEdit = false;
                column.Visible = true;
                column.Width = 0;
                column.CaptionID = 0;
                column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                column = new TzColumn("treeItemM", "");
                column.AllowEdit = false;
                column.Visible = true;
                column.Width = 0;
                column.CaptionID = 0;
                column.AllowSort = false;
                Columns.Add(column, -1);
            }
            {
                // Move, Delete and Change entries each carry their action in Tag for mi_Click.
                MigrationAction action = MigrationAction.Move;
                TzMenuItem miMigratoinAction = new TzMenuItem(TzLocalization.GetEnumText(action));
                miMigratoinAction.Click += new EventHandler(mi_Click);
                miMigratoinAction.Tag = action;
                AddMenuItem(miMigratoinAction, TzContextMenuItemEnabled.Allways);
            }
            AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.Never, null);
            {
                MigrationAction action = MigrationAction.Delete;
                TzMenuItem miMigratoinAction = new TzMenuItem(TzLocalization.GetEnumText(action));
                miMigratoinAction.Click += new EventHandler(mi_Click);
                miMigratoinAction.Tag = action;
                AddMenuItem(miMigratoinAction, TzContextMenuItemEnabled.Allways);
            }
            AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.Never, null);
            {
                // The New entry is only a submenu parent with no Click handler; its two children
                // choose account or account group in mi_Click by comparing the sender with the
                // fields below.
                MigrationAction action = MigrationAction.New;
                TzMenuItem miMigratoinAction = new TzMenuItem(TzLocalization.GetEnumText(action));
                AddMenuItem(miMigratoinAction, TzContextMenuItemEnabled.Move);

                action = MigrationAction.New;
                mi_NewAccount = new TzMenuItem("New Account");
                mi_NewAccount.Click += new EventHandler(mi_Click);
                mi_NewAccount.Tag = action;
                mi_NewAccount.TextID = 309103;
                action = MigrationAction.New;
                mi_NewAccountGroup = new TzMenuItem("New Account Group");
                mi_NewAccountGroup.TextID = 309104;
                mi_NewAccountGroup.Click += new EventHandler(mi_Click);
                mi_NewAccountGroup.Tag = action;

                miMigratoinAction.DropDownItems.Add(mi_NewAccount);
                miMigratoinAction.DropDownItems.Add(mi_NewAccountGroup);
            }
            AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.Never, null);
            {
                MigrationAction action = MigrationAction.Change;
                TzMenuItem miMigratoinAction = new TzMenuItem(TzLocalization.GetEnumText(action));
                miMigratoinAction.Click += new EventHandler(mi_Click);
                miMigratoinAction.Tag = action;
                AddMenuItem(miMigratoinAction, TzContextMenuItemEnabled.Allways);
            }
                   }
        /// <summary>
        /// Kept as fields so mi_Click can tell which New submenu entry was clicked.
        /// </summary>
        PelriDor.TzMenuItem mi_NewAccount;
        PelriDor.TzMenuItem mi_NewAccountGroup;

        /// <summary>
        /// Replaces all grid state for a new chart by pairing coa.TreeItems[i] with
        /// coaM.TreeItems[i] by position, so the migrated list must be in the same order and at
        /// least as long as the original.
        /// </summary>
        public void FillData(COA coa)
        {
            try
            {
                StringBuilder duplicateKeys = new StringBuilder();

                // A fresh dictionary, so keys from an earlier chart cannot match rows of this one.
                dictRows = new Dictionary<string, TzRow>();

                this.coa = coa;
                // The migrated model is rebuilt on every load, so migration edits made before this
                // call are dropped.
                this.coaM = new COAMigration(coa);

                this.BeginUpdate();

                // Rows are collected first and added with a single AddRange between BeginUpdate
                // and EndUpdate.
                List<TzRow> newRows = new List<TzRow>(); 
                for (int i = 0; i < coa.TreeItems.Count; i++)
                {
                    COATreeView treeItem = coa.TreeItems[i];
                    COATreeView treeItemM = coaM.TreeItems[i];
                    TzRow row;

                    {
                        row = this.NewRow();
                        // The original columns are shaded gray to set them apart as non-editable
                        // reference values.
                        row["code"].BackColor = Color.LightGray;
                        row["name"].BackColor = Color.LightGray;
                        row["action"].BackColor = Color.LightGray;
                        row["localizedAction"].BackColor = Color.LightGray;

                        TzTreeNodeInfo nodeInfo = new TzTreeNodeInfo();
                        nodeInfo.Text = treeItem.Code + " - " + treeItem.Name;
                        // The icon depends on whether the item is an account group; both icons
                        // come from embedded resources.
                        nodeInfo.Image = (treeItem.Type == COATreeView.TYPE_ACCOUNTGROUP) ? Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccountGroupClosed.ico")) : Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.TreeIcons.COAAccount.ico"));
                        nodeInfo.Expanded = true;
                        nodeInfo.ExpandedStore = true;
                        // Indentation follows the migrated item's Level.
                        nodeInfo.Level = treeItemM.Level;

                        row["item"].Value = nodeInfo;

                        row["code"].Value = treeItem.Code;
                        // The migrated columns start equal to the originals, so Change sees no
                        // difference until the user edits them.
                        row["codeM"].Value = treeItem.Code;
                        row["name"].Value = treeItem.Name;
                        row["nameM"].Value = treeItem.Name;
                        // The object columns let the edit methods reach both items without a
                        // lookup.
                        row["treeItem"].Value = treeItem;
                        row["treeItemM"].Value = treeItemM;

                        newRows.Add(row);

                        string key = treeItem.Key;
                        // With a duplicate key the first row keeps the dictionary slot and later
                        // rows are still shown but only reported, so file actions with that key
                        // always target the first row.
                        if (dictRows.ContainsKey(key))
                        {
                            duplicateKeys.AppendLine(key);
                        }
                        else
                        {
                            dictRows.Add(key, row);
                        }
                    }
                }
                this.Rows.AddRange(newRows);

                this.EndUpdate();

                string dublicateKeys = duplicateKeys.ToString();
                if (!string.IsNullOrEmpty(dublicateKeys))
                {
                    MessageBox.Show(this, TzLocalization.CreateToolTipText(309105, "COA containts duplicate items:{x}{0}", dublicateKeys), TzLocalization.CreateText(309105, "Load COA"));
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, TzLocalization.CreateToolTipText(309106, "Exception: {0}", ex.Message), TzLocalization.CreateText(309106, "Load COA"));
            }
        }

        /// <summary>
        /// Writes every pending action as XML with its schema; an existing file is first renamed to
        /// the same name plus .bak, replacing any older backup.
        /// </summary>
        public void SaveMigrationFile(string filePath)
        {
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    string backupFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filePath), System.IO.Path.GetFileName(filePath) + ".bak");
                    if (System.IO.File.Exists(backupFilePath)) System.IO.File.Delete(backupFilePath);
                    System.IO.File.Move(filePath, backupFilePath);
                }

                // One record per single action: a row flagged Move and Change yields two records.
                DataSet dataSet = new DataSet("Migration");

                DataTable table = dataSet.Tables.Add("MigrationAction");
                table.Columns.Add("key", typeof(string));
                table.Columns.Add("action", typeof(string));
                table.Columns.Add("code", typeof(string));
                table.Columns.Add("name", typeof(string));
                table.Columns.Add("type", typeof(int));
                table.Columns.Add("group", typeof(string));
                table.Columns.Add("parent", typeof(string));

                foreach (TzRow row in this.Rows)
                {
                    // Rows without a Tag are skipped, which includes original rows that MoveItem
                    // emptied after moving their item.
                    if ((row.Tag == null) || !(row["treeItemM"].Value is COATreeView)) continue;

                    // treeItem is null for rows created by NewItem; the New case below is the only
                    // one that does not read itemO.
                    COATreeView itemO = row["treeItem"].Value == null ? null : (COATreeView)row["treeItem"].Value;
                    COATreeView itemM = (COATreeView)row["treeItemM"].Value;

                    MigrationAction migrationAction = (MigrationAction)row.Tag;

                    if (migrationAction == MigrationAction.None) continue;

                    // Splits the combined flags into single actions; each set bit produces its own
                    // record.
                    foreach (MigrationAction singleAction in TzAttributProvider.GetEnums(typeof(MigrationAction)))
                    {
                        if (singleAction == MigrationAction.None) continue;

                        if ((migrationAction & singleAction) > 0)
                        {
                            DataRow dataRow = table.NewRow();
                            // The action goes into a string column, and LoadMigrationFile reads it
                            // back with Enum.Parse.
                            dataRow["action"] = singleAction;

                            switch (singleAction)
                            {
                                case MigrationAction.Change:
                                    {
                                        bool isAction = false;
                                        dataRow["key"] = itemO.InitKey;
                                        if (itemO.Code != itemM.Code)
                                        {
                                            dataRow["code"] = itemM.Code;
                                            isAction = true;
                                        }
                                        if (itemO.Name != itemM.Name)
                                        {
                                            dataRow["name"] = itemM.Name;
                                            isAction = true;
                                        }
                                        if (isAction == false) continue;
                                    }
                                    break;
                                // Delete records use Key, while Change and Move records use
                                // InitKey.
                                case MigrationAction.Delete:
                                    dataRow["key"] = itemO.Key;
                                    break;
                                // New records have no key; the item is rebuilt from code, name,
                                // type and the InitKeys of its group and parent.
                                case MigrationAction.New:
                                    dataRow["code"] = itemM.Code;
                                    dataRow["name"] = itemM.Name;
                                    dataRow["type"] = itemM.Type;
                                    if (itemM.Group != null)
                                    {
                                        dataRow["group"] = itemM.Group.InitKey;
                                    }
                                    if (itemM.Parent != null)
                                    {
                                        dataRow["parent"] = itemM.Parent.InitKey;
                                    }
                                    break;
                                case MigrationAction.Move:
                                    dataRow["key"] = itemO.InitKey;
                                    if (itemM.Group != null)
                                    {
                                        dataRow["group"] = itemM.Group.InitKey;
                                    }
                                    if (itemM.Parent != null)
                                    {
                                        dataRow["parent"] = itemM.Parent.InitKey;
                                    }
                                    break;
                                // Position records carry only the action.
                                case MigrationAction.Position:
                                    break;
                            }
                            table.Rows.Add(dataRow);
                        }
                    }
                }

                // Writing the schema keeps the type column typed as int when the file is read
                // back.
                dataSet.WriteXml(filePath, XmlWriteMode.WriteSchema);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, TzLocalization.CreateToolTipText(309107, "Exception: {0}", ex.Message), TzLocalization.CreateText(309107, "Save Migration File"));
            }
        }

        /// <summary>
        /// Replays a saved file against the current rows, so FillData must have run for dictRows to
        /// hold the original keys. A missing file returns quietly, and any exception stops the
        /// replay and is shown in one message.
        /// </summary>
        public void LoadMigrationFile(string filePath)
        {
            // BeginUpdate comes before try so that the finally EndUpdate also pairs with the early
            // return.
            BeginUpdate();
            try
            {
                if (System.IO.File.Exists(filePath) == false) return;

                DataSet dataSet = new DataSet();
                dataSet.ReadXml(filePath, XmlReadMode.Auto);

                DataTable table = dataSet.Tables["MigrationAction"];

                if (table == null) throw new Exception(TzLocalization.CreateText(309108, "Invalid Migration File"));

                // Helper column X holds each record's numeric flag value so the records can be
                // sorted by it.
                table.Columns.Add("X", typeof(int));

                foreach (DataRow dataRow in table.Rows)
                {
                    MigrationAction action = (MigrationAction)Enum.Parse(typeof(MigrationAction), (string)dataRow["action"]);
                    dataRow["X"] = (int)action;
                }

                // Empty filter keeps all records; records with the larger action value are applied
                // first.
                DataRow[] orderedRows = table.Select("", "x DESC");

                List<TzRow> rows2Delete = new List<TzRow>();

                foreach (DataRow dataRow in orderedRows)
                {
                    MigrationAction action = (MigrationAction)Enum.Parse(typeof(MigrationAction), (string)dataRow["action"]);
                    // Null columns become null (or 0 for type), matching the fields
                    // SaveMigrationFile left unset.
                    string key = dataRow.IsNull("key") ? null : (string)dataRow["key"];

                    string code = dataRow.IsNull("code") ? null : (string)dataRow["code"];
                    string name = dataRow.IsNull("name") ? null : (string)dataRow["name"];
                    int type = dataRow.IsNull("type") ? 0 : (int)dataRow["type"];
                    string group = dataRow.IsNull("group") ? null : (string)dataRow["group"];
                    string parent = dataRow.IsNull("parent") ? null : (string)dataRow["parent"];

                    TzRow row = null;
                    COATreeView itemO = null;

                    // Every action except New needs an existing row; records whose key is not in
                    // dictRows are skipped.
                    if (action != MigrationAction.New)
                    {
                        if (dictRows.ContainsKey(key)== false)
                        {
                            continue;
                        }
                        row = dictRows[key];
                        itemO = (COATreeView)row["treeItem"].Value;
                    }

                    switch (action)
                    {
                        case MigrationAction.Change:
                            Change(row, code, name);
                            break;
                        case MigrationAction.Delete:
                            // A group that still has members not flagged Delete is left unmarked
                            // and reported after the loop; otherwise DeleteItem also runs on the
                            // row.
                            if (itemO.Type == COATreeView.TYPE_ACCOUNTGROUP)
                            {
                                if (DeleteGroup(row) == false)
                                {
                                    rows2Delete.Add(row);
                                    continue;
                                }
                            }
                            DeleteItem(row);
                            break;
                        case MigrationAction.New:
                            // type is cast from the int written by SaveMigrationFile; a record
                            // without a type gives 0.
                            NewItem(code, name, group, parent, (COATreeViewType)type);
                            break;
                        case MigrationAction.Move:
                            MoveItem(row, group, parent);
                            break;
                    }
                }

                // Lists the groups that could not be deleted, if any.
                ShowNonDeletedGroupsMessage(rows2Delete);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, TzLocalization.CreateToolTipText(309109, "Exception: {0}", ex.Message), TzLocalization.CreateText(309109, "Load Migration File"));
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Shows the pending actions on a COATree: items flagged exactly Delete lose their node,
        /// and the nodes of all other flagged items turn red. Nodes are looked up by the migrated
        /// item's ID, and items without a node are ignored.
        /// </summary>
        public void MarkItems(COATree coaTree)
        {
            coaTree.BeginUpdate();

            foreach (TzRow row in Rows)
            {
                // Same filter as SaveMigrationFile: rows with no flags or no migrated item are
                // skipped.
                if ((row.Tag == null) || !(row["treeItemM"].Value is COATreeView)) continue;

                COATreeView itemM = (COATreeView)row["treeItemM"].Value;

                MigrationAction migrationAction = (MigrationAction)row.Tag;

                if (migrationAction == MigrationAction.None) continue;

                TreeNode node = coaTree.FindNode(itemM.ID);

                if (node != null)
                {
                    // Equality rather than a bit test, because DeleteItem and DeleteGroup set the
                    // Tag to Delete alone.
                    if (migrationAction == MigrationAction.Delete)
                    {
                        // A root node belongs to the tree's own Nodes collection instead of to a
                        // parent node.
                        if (node.Parent != null)
                        {
                            node.Parent.Nodes.Remove(node);
                        }
                        else
                        {
                            coaTree.Nodes.Remove(node);
                        }
                    }
                    else
                    {
                        node.ForeColor = Color.Red;
                    }
                }

            }
            coaTree.EndUpdate();
        }

        /// <summary>
        /// Validates the items of the migrated model.
        /// </summary>
        public bool CheckItems()
        {
            return CheckItems(coaM.TreeItems);
        }

        /// <summary>
        /// Returns false and shows one error box when a Key repeats or an item still has code "0".
        /// Each item whose Key was already seen adds one "code - name" line; when both problems
        /// occur, both lists appear in the same box, separated by a line break.
        /// </summary>
        public bool CheckItems(List<COATreeView> coaTreeView)
        {
            string errorMessage = string.Empty;

            string zeroCodes = string.Empty;


            HashSet<string> hashKeys = new HashSet<string>();
            foreach (COATreeView tvi in coaTreeView)
            {
                if (hashKeys.Contains(tvi.Key))
                {
                    errorMessage = errorMessage + tvi.Code + " - " + tvi.Name + System.Environment.NewLine;
                    
                }
                else
                {
                    hashKeys.Add(tvi.Key);
                }

                // "0" is the code mi_Click gives every new item, so this catches new items that
                // were never given a real code.
                if (tvi.Code == "0")
                {
                    zeroCodes = zeroCodes + tvi.Code + " - " + tvi.Name + System.Environment.NewLine;
                }
            }

            bool retValue = true;
            if (!string.IsNullOrEmpty(errorMessage))
            {
                retValue = false;
                errorMessage = TzLocalization.CreateToolTipText(309116, "There code duplications in some items. Please fix it before continue.{x}{0}", errorMessage);
            }

            // The zero-code list is appended after the duplicate list, or stands alone when there
            // are no duplicates.
            if (!string.IsNullOrEmpty(zeroCodes))
            {
                retValue = false;          
                zeroCodes = TzLocalization.CreateToolTipText(309117, "Please set code for new item.{x}{0}", zeroCodes);
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = zeroCodes;
                }
                else
                {
                    errorMessage = errorMessage + Environment.NewLine + zeroCodes;
                }
            }

            if (!retValue)
            {
                MessageBox.Show(this, errorMessage,
                    TzLocalization.CreateText(309095, "COA Migration"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            return retValue;
        }

        /// <summary>
        /// Each entry is "code name" plus a newline, and every entry after the first also starts
        /// with a comma; for example, groups 100 Cash and 200 Bank give "100 Cash\n,200 Bank\n".
        /// Nothing is shown for an empty list.
        /// </summary>
        public void ShowNonDeletedGroupsMessage(List<TzRow> rows)
        {
            string errorMessage = string.Empty;

            foreach (TzRow row in rows)
            {
                errorMessage = errorMessage + (string.IsNullOrEmpty(errorMessage) ? string.Empty : ",") + $"{row["code"].StringTrimValue} {row["name"].StringTrimValue}\n"; 
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                System.Windows.Forms.MessageBox.Show(this, TzLocalization.CreateToolTipText(309118, "Can't delete group because it is not empty:{x}") + errorMessage, TzLocalization.CreateText(309118, "Delete Group"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies a code/name edit to the migrated item and recomputes the row's flags; empty
        /// inputs fall back to the original item's values.
        /// </summary>
        private void Change(TzRow row, string code, string name)
        {
            BeginUpdate();
            try
            {
                if (string.IsNullOrEmpty(code))
                {
                    code = (row["treeItem"].Value as COATreeView).Code;
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = (row["treeItem"].Value as COATreeView).Name;
                }

                COATreeView cloneM = (COATreeView)row["treeItemM"].Value;

                // The key is read before the assignments below, so ChangeNewItemKey receives the
                // key the item had before this edit.
                string key = cloneM.Key;

                // Writes through to both the migrated object and the grid cell.
                row["codeM"].Value = cloneM.Code = code;
                row["nameM"].Value = cloneM.Name = name;

                MigrationAction migrationAction = (row.Tag == null) ? MigrationAction.None : (MigrationAction)row.Tag;

                // For existing items, the code check and then the name check each combine the
                // current flags with Change: XOR when the field matches, OR when it differs.
                // Starting from None, this gives Change if either field differs and None if both
                // match. Example: code 100 edited to 110 with the name kept sets Change at the
                // code step, and the name step XORs None with Change, leaving Change.
                if (migrationAction != MigrationAction.New)
                {
                    MigrationAction actionTo2Set = MigrationAction.Change;

                    // Comparisons use trimmed text, so added spaces alone do not count as a
                    // change.
                    if (row["codeM"].StringTrimValue == row["code"].StringTrimValue)
                    {
                        row["codeM"].ForeColor = Color.Black;

                        if (migrationAction == MigrationAction.None)
                        {
                            if (row["codeM"].StringTrimValue == row["code"].StringTrimValue &&
                            row["nameM"].StringTrimValue == row["name"].StringTrimValue)
                            {
                                actionTo2Set = MigrationAction.None;
                            }
                        }
                        row.Tag = actionTo2Set = (migrationAction ^ actionTo2Set);
                    }
                    else
                    {
                        // Red marks a migrated value that differs from the original; matching
                        // values go back to black.
                        row["codeM"].ForeColor = Color.Red;
                        row.Tag = actionTo2Set = (actionTo2Set | migrationAction);
                    }

                    if (row["nameM"].StringTrimValue == row["name"].StringTrimValue)
                    {
                        row["nameM"].ForeColor = Color.Black;

                        if (migrationAction == MigrationAction.None)
                        {
                            if (row["codeM"].StringTrimValue == row["code"].StringTrimValue &&
                            row["nameM"].StringTrimValue == row["name"].StringTrimValue)
                            {
                                actionTo2Set = MigrationAction.None;
                            }
                        }

                        row.Tag = actionTo2Set = (migrationAction ^ actionTo2Set);
                    }
                    else
                    {
                        row["nameM"].ForeColor = Color.Red;
                        row.Tag = actionTo2Set = (actionTo2Set | migrationAction);
                    }

                    // With no resulting action, both action columns are cleared instead of showing
                    // None.
                    row["action"].Value = actionTo2Set == MigrationAction.None ? null : row.Tag;
                    row["localizedAction"].Value = actionTo2Set == MigrationAction.None ? null : GetActionText(row.Tag);
                }
                else
                {
                    // New rows keep their Tag; coaM is only given the key from before the edit.
                    coaM.ChangeNewItemKey(key);
                }



            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, TzLocalization.CreateToolTipText(309110, "Exception: {0}", ex.Message), TzLocalization.CreateText(309110, "Change Code/Name"));
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Creates a migrated item and its grid row, and returns without change when coaM already
        /// has the new key or a given group key is unknown. The row shows "-" for the original code
        /// and name, which MoveItem treats as an added row to remove instead of an original to
        /// keep.
        /// </summary>
        private void NewItem(string code, string name, string group, string parent, COATreeViewType type)
        {
            BeginUpdate();
            try
            {
                COATreeView cloneM = new COATreeView(null);
                cloneM.Code = code;
                cloneM.Name = name;
                cloneM.Type = (int)type;

                if (
                    coaM.IsKeyExists(cloneM.Key)
                    ||
                    (!string.IsNullOrEmpty(group) && !coaM.IsKeyExists(group))
                    )
                {
                    return;
                }

                coaM.NewItem(cloneM, group, parent);

                TzRow mRow = this.NewRow();

                mRow["code"].Value = "-";
                mRow["name"].Value = "-";

                mRow["codeM"].Value = cloneM.Code;
                mRow["codeM"].ForeColor = Color.Red;
                mRow["nameM"].Value = cloneM.Name;
                mRow["nameM"].ForeColor = Color.Red;

                mRow["treeItem"].Value = null;
                mRow["treeItemM"].Value = cloneM;

                // Tag and the hidden action column both hold New.
                mRow["action"].Value = mRow.Tag = MigrationAction.New;
                mRow["localizedAction"].Value = GetActionText(MigrationAction.New);

                // The default position is the top of the grid; it is used when there is no group
                // or the group's row is not found.
                int idxToInsert = 0;

                // Places the row after the group's row, matched by migrated code.
                if (cloneM.Group != null)
                {
                    for (int idxO = 0; idxO < this.RowsCount; idxO++)
                    {
                        TzRow row1O = this.Rows[idxO];
                        if ((row1O["treeItemM"].Value is COATreeView) && ((COATreeView)row1O["treeItemM"].Value).Code == cloneM.Group.Code)
                        {
                            idxToInsert = idxO + 1;
                            break;
                        }
                    }
                }

                // With a parent, the row goes after the parent's row and then past the following
                // rows whose group code equals the parent's code. If that walk runs to the end
                // without stopping, idxToInsert is the last index, so the row goes in before the
                // final row.
                if (cloneM.Parent != null)
                {
                    for (int idxO = idxToInsert; idxO < this.RowsCount; idxO++)
                    {
                        TzRow row1O = this.Rows[idxO];
                        if ((row1O["treeItemM"].Value is COATreeView) && ((COATreeView)row1O["treeItemM"].Value).Code == cloneM.Parent.Code)
                        {
                            idxToInsert = idxO + 1;
                            break;
                        }
                    }

                    for (int idxO = idxToInsert; idxO < this.RowsCount; idxO++)
                    {
                        idxToInsert = idxO;
                        TzRow row1O = this.Rows[idxO];
                        if (row1O["treeItemM"].Value is COATreeView)
                        {
                            COATreeView cwv = (COATreeView)row1O["treeItemM"].Value;
                            if (cwv.Group == null || cwv.Group.Code != cloneM.Parent.Code)
                            {
                                break;
                            }
                        }
                    }
                }

                // The new row is not added to dictRows, so file actions by key cannot reach it.
                this.Rows.InsertAt(idxToInsert, new TzRow[] { mRow });
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, "Exception: " + ex.Message, "New Item");
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Moves the item in coaM, empties or removes its current row, and inserts a new row at the
        /// item's new place. There is no catch, so exceptions reach the caller: LoadMigrationFile
        /// reports them, and mi_Click has no catch of its own.
        /// </summary>
        private void MoveItem(TzRow row, string groupCode, string parentCode)
        {
            BeginUpdate();
            try
            {
                COATreeView itemO = (COATreeView)row["treeItem"].Value;
                COATreeView itemM = (COATreeView)row["treeItemM"].Value;

                coaM.MoveItem(itemM, groupCode, parentCode);

                MigrationAction actionPosition = MigrationAction.Move;

                // The flags are read before the row's Tag is cleared below.
                MigrationAction migrationAction = (row.Tag == null) ? MigrationAction.None : (MigrationAction)row.Tag;

                // A row showing "-" originals was created by NewItem or an earlier move, so it is
                // dropped. An original row stays in place as an empty marker with no Tag, which
                // SaveMigrationFile and MarkItems skip.
                if (row["code"].StringTrimValue == "-" && row["name"].StringTrimValue == "-")
                {
                    this.Rows.Remove(row);
                }
                else
                {
                    row["codeM"].Value = "-";
                    row["nameM"].Value = "-";
                    row.Tag = null;
                }
                // idxO walks to the new group's row, then to the parent's row after it; a search
                // that finds nothing stops on the last row.
                int idxO = 0;

                object r;
                if (itemM.Group != null)
                {
                    groupCode = itemM.Group.Code;
                    for (int j = idxO; j < this.RowsCount; j++)
                    {
                        idxO = j;
                        r = this.Rows[j]["treeItemM"].Value;
                        if ((r is COATreeView) && ((COATreeView)r).Code == groupCode)
                        {
                            break;
                        }
                    }
                }

                if (itemM.Parent != null)
                {
                    parentCode = itemM.Parent.Code;
                    for (int j = idxO + 1; j < this.RowsCount; j++)
                    {
                        idxO = j;
                        r = this.Rows[j]["treeItemM"].Value;
                        if ((r is COATreeView) && ((COATreeView)r).Code == parentCode)
                        {
                            break;
                        }
                    }
                }

                // Then idxO advances until the row holding the item that follows itemM in
                // coaM.TreeItems (matched by code), stopping on the row just before it. The new
                // row goes at idxO + 1; for example, a group row at 4, a parent row at 6 and the
                // next item at 9 give idxO 8 and an insert at index 9.
                int idxM = coaM.TreeItems.IndexOf(itemM);
                if (idxM + 1 < coaM.TreeItems.Count)
                {
                    COATreeView itemN = coaM.TreeItems[idxM + 1];

                    for (int j = idxO + 1; j < this.RowsCount; j++)
                    {
                        r = this.Rows[j]["treeItemM"].Value;
                        if ((r is COATreeView) && ((COATreeView)r).Code == itemN.Code)
                        {
                            break;
                        }
                        else
                        {
                            idxO = j;
                        }
                    }
                }

                TzRow rowM = this.NewRow();
                rowM["code"].Value = "-";
                rowM["name"].Value = "-";

                // The action column may hold an empty string after the Change menu entry, so it is
                // checked before the cast; a New row stays New instead of gaining Move.
                if (row["action"].Value != null && string.IsNullOrEmpty(row["action"].Value.ToString()) == false && (MigrationAction)row["action"].Value == MigrationAction.New)
                {
                    migrationAction = MigrationAction.New;
                }
                else
                {
                    migrationAction = migrationAction | actionPosition;
                }
                // When the old row is kept, its action columns also show the result, although its
                // Tag is now null.
                row["action"].Value = rowM["action"].Value = rowM.Tag = migrationAction;
                row["localizedAction"].Value = rowM["localizedAction"].Value = GetActionText(migrationAction);

                rowM["codeM"].Value = itemM.Code;
                rowM["nameM"].Value = itemM.Name;

                // The new row keeps the original item, so SaveMigrationFile can still write its
                // InitKey for the Move record.
                rowM["treeItem"].Value = itemO;
                rowM["treeItemM"].Value = itemM;

                rowM["codeM"].ForeColor = Color.Red;
                rowM["nameM"].ForeColor = Color.Red;

                rowM["action"].BackColor = Color.LightGray;
                rowM["localizedAction"].BackColor = Color.LightGray;

                this.Rows.InsertAt(idxO + 1, new TzRow[] { rowM });

                this.SelectedRow = rowM;

            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Rows flagged exactly New are removed from both the grid and coaM. Other rows stay,
        /// marked Delete with red originals and "-" migrated values; any earlier flags are replaced
        /// by Delete alone.
        /// </summary>
        private void DeleteItem(TzRow row)
        {
            BeginUpdate();
            try
            {
                COATreeView itemM = (COATreeView)row["treeItemM"].Value;

                int migrationAction = row.Tag == null ? 0 : (int)(MigrationAction)((row.Tag));

                if (migrationAction == (int)MigrationAction.New)
                {
                    this.Rows.Remove(row);
                    coaM.DeleteItem(itemM);
                }
                else
                {
                    row["code"].ForeColor = Color.Red;
                    row["name"].ForeColor = Color.Red;

                    row["codeM"].Value = "-";
                    row["nameM"].Value = "-";

                    row["action"].Value = row.Tag = MigrationAction.Delete;
                    row["localizedAction"].Value = GetActionText(MigrationAction.Delete);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, TzLocalization.CreateToolTipText(309111, "Exception: {0}", ex.Message), TzLocalization.CreateText(309111, "Delete Item"));
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Returns false when the group cannot be deleted yet; a new group is removed only if its
        /// migrated item has no child nodes. An existing group is marked Delete only when every
        /// later row whose item's GroupID equals its ID is either a subgroup this method deletes in
        /// turn or an account already flagged Delete. After a caught exception it still returns
        /// true.
        /// </summary>
        private bool DeleteGroup(TzRow row)
        {
            BeginUpdate();
            try
            {
                COATreeView itemM = (COATreeView)row["treeItemM"].Value;

                int migrationAction = row.Tag == null ? 0 : (int)(MigrationAction)((row.Tag));

                if (migrationAction == (int)MigrationAction.New)
                {
                    if (itemM.Nodes.Count > 0) return false;

                    this.Rows.Remove(row);
                    coaM.DeleteItem(itemM);
                }
                else
                {
                    // Scans all rows after the group, not only the rows right below it, and
                    // matches children by GroupID.
                    for (int t = this.Rows.IndexOf(row) + 1; t < this.Rows.Count; t++)
                    {
                        TzRow rowT = this.Rows[t];
                        COATreeView itemMT = (COATreeView)rowT["treeItemM"].Value;
                        if (itemMT.GroupID == itemM.ID)
                        {
                            if (itemMT.Type == COATreeView.TYPE_ACCOUNTGROUP)
                            {
                                if (DeleteGroup(rowT) == false)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Bit test: the account must carry the Delete flag, whatever else
                                // is set.
                                if (rowT.Tag == null || (((int)(MigrationAction)(rowT.Tag)) & (int)MigrationAction.Delete) == 0)
                                {
                                    return false;
                                }
                            }
                        }
                    }

                    row["code"].ForeColor = Color.Red;
                    row["name"].ForeColor = Color.Red;

                    row["codeM"].Value = "-";
                    row["nameM"].Value = "-";

                    row["action"].Value = row.Tag = MigrationAction.Delete;
                    row["localizedAction"].Value = GetActionText(MigrationAction.Delete);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, TzLocalization.CreateToolTipText(309112, "Exception: {0}", ex.Message), TzLocalization.CreateText(309112, "Delete Account"));
            }
            finally
            {
                EndUpdate();
            }

            return true;
        }

        /// <summary>
        /// Overload for values taken from a Tag or a cell.
        /// </summary>
        private string GetActionText(object action)
        {
            return GetActionText((MigrationAction)action);
        }

        /// <summary>
        /// Joins the localized names of every set flag with commas, in the order Enum.GetValues
        /// returns them. None is skipped, so an action of None gives an empty string.
        /// </summary>
        private string GetActionText(MigrationAction action)
        {
            string ret = string.Empty;
            foreach (MigrationAction ma in System.Enum.GetValues(typeof(MigrationAction)))
            {
                if (ma == MigrationAction.None)
                    continue;

                if ((ma & action) != MigrationAction.None)
                {
                    ret = ret + (string.IsNullOrEmpty(ret) ? "" : ",") + TzLocalization.GetEnumText(ma);
                }
            }
            return ret;
        }

        /// <summary>
        /// Routes edits of the two migrated columns to Change, with trimmed text.
        /// </summary>
        protected override void OnAfterRowEdited(TzRow row, string columnName)
        {
            base.OnAfterRowEdited(row, columnName);
            if (columnName == "codeM" || columnName == "nameM")
            {
                Change(row, row["codeM"].StringTrimValue, row["nameM"].StringTrimValue);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Disables row deletion and removes the CSV and Excel export menu entries after the base
        /// load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.AllowDelete = false;
            RemoveMenuItemCSVExport();
            RemoveMenuItemExcelExport();
        }

        /// <summary>
        /// Handles every migration menu entry. CheckItems runs first, so no action starts while
        /// keys repeat or a new item still has code "0"; New is the only action that works without
        /// a selected row.
        /// </summary>
        private void mi_Click(object sender, EventArgs e)
        {
            if (!CheckItems()) return;

            TzMenuItem menu = sender as TzMenuItem;
            MigrationAction action = (MigrationAction)menu.Tag;

            TzRow selectedRow = SelectedRow;
            if (selectedRow == null && action != MigrationAction.New) return;

            BeginUpdate();
            try
            {
                switch (action)
                {
                    case MigrationAction.New:
                        {
                            // Every new item starts with code "0", and CheckItems blocks further
                            // actions until it is changed.
                            string code = "0";
                            string name = TzLocalization.CreateText(309113, "New account");
                            COATreeViewType type = COATreeViewType.ACCOUNT;

                            if (menu == mi_NewAccount)
                            {
                                code = "0";
                                name = TzLocalization.CreateText(309113, "New account");
                                type = COATreeViewType.ACCOUNT;
                            }
                            else if (menu == mi_NewAccountGroup)
                            {
                                code = "0";
                                name = TzLocalization.CreateText(309114, "New account Group");
                                type = COATreeViewType.ACCOUNTGROUP;
                            }

                            // With a selection, the dialog receives the selected migrated item's
                            // ID; otherwise it receives -1.
                            COATreeView cloneM = null;
                            if (selectedRow != null)
                            {
                                cloneM = (COATreeView)selectedRow["treeItemM"].Value;
                            }

                            using (COAPositionDialog dialog = new COAPositionDialog())
                            {
                                dialog.NewItem(coaM, code, name, cloneM == null ? -1 : cloneM.ID);
                                // Returning inside try still runs the finally EndUpdate.
                                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                                this.NewItem(code, name, dialog.GroupInitKey, dialog.ParentInitKey, type);
                            }
                        }
                        break;
                    case MigrationAction.Delete:
                        {
                            // Rows created by NewItem have no original item, so the migrated item
                            // decides between group and account.
                            COATreeView itemO = (COATreeView)selectedRow["treeItem"].Value;
                            if (itemO == null) itemO = (COATreeView)selectedRow["treeItemM"].Value;

                            if (itemO.Type == COATreeView.TYPE_ACCOUNTGROUP)
                            {
                                // Unlike LoadMigrationFile, a group that passes DeleteGroup is not
                                // also passed to DeleteItem here.
                                if (DeleteGroup(selectedRow) == false)
                                {
                                    ShowNonDeletedGroupsMessage(new List<TzRow>() { selectedRow });
                                    return;
                                }
                            }
                            else
                            {
                                DeleteItem(selectedRow);
                            }

                        }
                        break;
                    case MigrationAction.Change:
                        // Only clears the action texts and opens the migrated code cell; the
                        // change itself is applied through OnAfterRowEdited once editing ends.
                        selectedRow["action"].Value = "";
                        selectedRow["localizedAction"].Value = "";
                        ActivateCell(selectedRow["codeM"], false);
                        break;
                    case MigrationAction.Move:
                        {
                            using (COAPositionDialog dialog = new COAPositionDialog())
                            {
                                COATreeView treeItem = (COATreeView)selectedRow["treeItemM"].Value;
                                // The dialog receives coaM and the migrated item's ID, and the
                                // group and parent InitKeys it returns go to MoveItem.
                                dialog.MoveItem(coaM, treeItem.ID);

                                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                                MoveItem(selectedRow, dialog.GroupInitKey, dialog.ParentInitKey);
                            }
                        }
                        break;
                    case MigrationAction.None:
                        break;
                }

            }
            finally
            {
                EndUpdate();
            }

        }
    }
}
