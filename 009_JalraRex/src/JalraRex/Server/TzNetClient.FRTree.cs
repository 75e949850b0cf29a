using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kennzahlen- und Geldflussbäume (MIS) der Formelseite von 015: die Bäume des Mandanten lesen, speichern, löschen
    /// (FRTree, TzMISNavPane), ein Baum mit seinen Einträgen als Datenansicht (FRTreeView, TzFinancialRatioDVManager und
    /// TzCashFlowDVManager) und seine Einträge speichern, lesen, löschen (FRTreeView mit FRFormulaItem bzw. FRGroupItem,
    /// TzFCRFormulasTree). Aus TZSLIB/TzNetClient.COA.cs (bllGetFRTrees, bllSaveFRTree, bllDeleteFRTree, bllGetFRTreeView,
    /// bllGetFRFormula) und slib/bll/netClient/TzNetClient.cs (bllSaveFRTreeViewItem, bllDeleteFRTreeViewItem, FixFRTree,
    /// FixFRTreeView); beide schreiben für eine andere Generation des Schemas (Code, IsGroup, PositiveType, IsHolding,
    /// Ansichten FRECA/FRECL), hier eingepasst in das ausgelieferte (FRTree.treeType, FRTreeView.frTreeFID/parentItemFID/
    /// itemOrder/itemType). Die Monatssalden (COATreeView, GetMonthlyAccountBalances) fehlen: ihr COAItemManager steht
    /// in keinem Teil; ohne sie bietet der Formel-Dialog keine Kontenmethoden an.
    /// </summary>
    public partial class TzNetClient
    {
        #region FR trees

        /// <summary>
        /// Die Bäume des Mandanten nach Position (FRTree) und ihre Einträge mit Formel (FRTreeView)
        /// </summary>
        internal TzCommandError bllGetFRTrees()
        {
            var dbm = new TzDBManager(this, TzTable.FRTree);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzFRTreeFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Order.Add(TzFRTreeFilter.treeOrder);
            DataTable trees;
            TzCommandError error = dbm.dbSelect(out trees);
            if (error != TzCommandError.OK) return error;

            dbm = new TzDBManager(this, TzTable.FRTreeView);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzFRTreeViewFrnFilter.formulaString;
            dbm.Criteria.Add(TzFRTreeViewFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            DataTable views;
            error = dbm.dbSelect(out views);
            if (error != TzCommandError.OK) return error;

            trees.TableName = "FRTree";
            views.TableName = "FRTreeView";
            AddOutTable(trees);
            AddOutTable(views);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Speichert einen Baum (neu mit frTreeID -1) an seiner Position unter den Bäumen seiner Art; Antwort: FRTree
        /// </summary>
        internal TzCommandError bllSaveFRTree()
        {
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTree, 1, TzFilter.EmptyFilter | TzFRTreeFilter.name | TzFRTreeFilter.treeType);
            if (error != TzCommandError.OK) return error;

            var row = new TzFRTreeDataRow();
            row.Import(GetDataTableIn(TzTable.FRTree).Rows[0], false);
            row[TzFRTreeFilter.clientFID].Value = ClientID;
            int treeID = row.ID;
            var dbm = new TzDBManager(this, row);
            dbm.SelFlt = dbm.SelFlt.Empty | TzFRTreeFilter.frTreeID;
            DataTable saved;
            if (treeID != -1)
            {
                dbm.UpdFlt = dbm.UpdFlt.All ^ TzFRTreeFilter.frTreeID;
                dbm.Criteria.Add(TzFRTreeFilter.frTreeID, TzSQLOperator.Equal, treeID);
                dbm.Criteria.Add(TzFRTreeFilter.clientFID, TzSQLOperator.Equal, ClientID);
                error = dbm.dbUpdate(out saved);
                if (error == TzCommandError.OK && saved.Rows.Count == 0) return TzCommandError.DataUnavailable;
            }
            else
            {
                error = dbm.dbInsert(out saved);
                if (error == TzCommandError.OK)
                    treeID = Convert.ToInt32(saved.Rows[0]["frTreeID"]);
            }
            if (error != TzCommandError.OK) return error;

            error = FixFRTree(row[TzFRTreeFilter.treeType].IntValue, treeID, row[TzFRTreeFilter.treeOrder].IntValue);
            if (error != TzCommandError.OK) return error;

            dbm = new TzDBManager(this, TzTable.FRTree);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzFRTreeFilter.frTreeID, TzSQLOperator.Equal, treeID);
            error = dbm.dbSelect(out saved);
            if (error != TzCommandError.OK) return error;
            saved.TableName = "FRTree";
            AddOutTable(saved);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Löscht Bäume (FRTree mit frTreeID) samt Einträgen über den TzRemover; die übrigen rücken nach
        /// </summary>
        internal TzCommandError bllDeleteFRTree()
        {
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTree, 1, TzFilter.EmptyFilter | TzFRTreeFilter.frTreeID);
            if (error != TzCommandError.OK) return error;

            error = new TzRemover(GetDataTableIn(TzTable.FRTree)).Remove(this, ds_out);
            if (error != TzCommandError.OK) return error;

            error = FixFRTree((int)TzFRTreeType.FinancialRatio, -1, 0);
            if (error != TzCommandError.OK) return error;
            return FixFRTree((int)TzFRTreeType.CashFlow, -1, 0);
        }

        /// <summary>
        /// Numeriert die Bäume einer Art neu (0, 1, ...); treeID (nicht -1) steht an der Stelle position
        /// </summary>
        TzCommandError FixFRTree(int treeType, int treeID, int position)
        {
            var dbm = new TzDBManager(this, TzTable.FRTree);
            dbm.SelFlt = dbm.SelFlt.Empty | TzFRTreeFilter.frTreeID | TzFRTreeFilter.treeOrder;
            dbm.Criteria.Add(TzFRTreeFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Criteria.Add(TzFRTreeFilter.treeType, TzSQLOperator.Equal, treeType);
            dbm.Criteria.Add(TzFRTreeFilter.frTreeID, TzSQLOperator.NotEqual, treeID);
            dbm.Order.Add(TzFRTreeFilter.treeOrder);
            DataTable dt;
            TzCommandError error = dbm.dbSelect(out dt);
            if (error != TzCommandError.OK) return error;

            var ids = new List<int>();
            foreach (DataRow r in dt.Rows)
                ids.Add(Convert.ToInt32(r["frTreeID"]));
            if (treeID != -1)
                ids.Insert(Math.Max(0, Math.Min(position, ids.Count)), treeID);
            for (int i = 0; i < ids.Count; i++)
            {
                dbm = new TzDBManager(this, TzTable.FRTree);
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzFRTreeFilter.treeOrder;
                dbm.DataRow[TzFRTreeFilter.treeOrder].Value = i;
                dbm.Criteria.Add(TzFRTreeFilter.frTreeID, TzSQLOperator.Equal, ids[i]);
                error = dbm.dbUpdate();
                if (error != TzCommandError.OK) return error;
            }
            return TzCommandError.OK;
        }

        #endregion

        #region FR tree items

        /// <summary>
        /// Der Baum einer Formelseite (FRTreeView mit frTreeFID) mit der Datenansicht seiner Art (Kennzahlen:
        /// FRTreeView, Geldfluss: CashFlow); Antwort: FRTreeView und die Tabellen der Datenansicht
        /// </summary>
        internal TzCommandError bllGetFRTreeView()
        {
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, TzFilter.EmptyFilter | TzFRTreeViewFilter.frTreeFID);
            if (error != TzCommandError.OK) return error;
            int treeFID = Convert.ToInt32(GetDataTableIn(TzTable.FRTreeView).Rows[0]["frTreeFID"]);

            var dbm = new TzDBManager(this, TzTable.FRTree);
            dbm.SelFlt = dbm.SelFlt.Empty | TzFRTreeFilter.treeType;
            dbm.Criteria.Add(TzFRTreeFilter.frTreeID, TzSQLOperator.Equal, treeFID);
            dbm.Criteria.Add(TzFRTreeFilter.clientFID, TzSQLOperator.Equal, ClientID);
            DataTable tree;
            error = dbm.dbSelect(out tree);
            if (error != TzCommandError.OK) return error;
            if (tree.Rows.Count == 0) return TzCommandError.DataUnavailable;

            TzDataViewEnum type = Convert.ToInt32(tree.Rows[0]["treeType"]) == (int)TzFRTreeType.CashFlow ? TzDataViewEnum.CashFlow : TzDataViewEnum.FRTreeView;
            TzDBDataViewManager dataViewMan = null;
            error = TzDBDataViewManager.GetInstance(this, type, ref dataViewMan);
            if (error != TzCommandError.OK) return error;

            return AddOutFRTreeView(treeFID);
        }

        /// <summary>
        /// Ein Eintrag (FRTreeView mit frTreeViewID) mit seiner Formel (FRFormulaItem) und seinen Gruppenangaben (FRGroupItem)
        /// </summary>
        internal TzCommandError bllGetFRFormula()
        {
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, TzFilter.EmptyFilter | TzFRTreeViewFilter.frTreeViewID);
            if (error != TzCommandError.OK) return error;
            int itemID = Convert.ToInt32(GetDataTableIn(TzTable.FRTreeView).Rows[0]["frTreeViewID"]);

            var dbm = new TzDBManager(this, TzTable.FRTreeView);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.Criteria.Add(TzFRTreeViewFilter.frTreeViewID, TzSQLOperator.Equal, itemID);
            dbm.Criteria.Add(TzFRTreeViewFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            DataTable view;
            error = dbm.dbSelect(out view);
            if (error != TzCommandError.OK) return error;
            if (view.Rows.Count == 0) return TzCommandError.DataUnavailable;

            dbm = new TzDBManager(this, TzTable.FRFormulaItem);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzFRFormulaItemFilter.frTreeViewFID, TzSQLOperator.Equal, itemID);
            DataTable formula;
            error = dbm.dbSelect(out formula);
            if (error != TzCommandError.OK) return error;

            dbm = new TzDBManager(this, TzTable.FRGroupItem);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzFRGroupItemFilter.frTreeViewFID, TzSQLOperator.Equal, itemID);
            DataTable group;
            error = dbm.dbSelect(out group);
            if (error != TzCommandError.OK) return error;

            view.TableName = "FRTreeView";
            formula.TableName = "FRFormulaItem";
            group.TableName = "FRGroupItem";
            AddOutTable(view);
            AddOutTable(formula);
            AddOutTable(group);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Speichert einen Eintrag (FRTreeView, neu mit frTreeViewID -1) an seiner Stelle im Baum (parentItemFID, itemOrder),
        /// dazu seine Formel (FRFormulaItem) bzw. Gruppenangaben (FRGroupItem), wenn sie mitkommen; Antwort: der Baum (FRTreeView)
        /// </summary>
        internal TzCommandError bllSaveFRTreeViewItem()
        {
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, TzFilter.EmptyFilter | TzFRTreeViewFilter.frTreeFID);
            if (error != TzCommandError.OK) return error;

            var dr = new TzFRTreeViewDataRow();
            dr.Import(GetDataTableIn(TzTable.FRTreeView).Rows[0], false);
            int treeFID = dr[TzFRTreeViewFilter.frTreeFID].IntValue;
            if (treeFID == -1)
                return TzCommandError.FRTreeViewItemUndefined;

            TzDataTable dtFrTreeView;
            error = SelectFRTreeView(treeFID, dr.ID, out dtFrTreeView);
            if (error != TzCommandError.OK) return error;
            // vorne: bei gleicher Stelle steht der gespeicherte Eintrag vor dem, der sie schon hat (Ziehen nach oben)
            dtFrTreeView.Rows.Insert(0, dr);
            dtFrTreeView = new TzDBTree(new TzFRTreeViewDataRow()).BuildFixed(dtFrTreeView);
            int itemID = dr.ID;
            error = FixFRTreeView(dtFrTreeView, treeFID, ref itemID);
            if (error != TzCommandError.OK) return error;

            DataTable input = GetDataTableIn(TzTable.FRFormulaItem);
            if (input != null && input.Rows.Count > 0)
            {
                error = SaveFRItem(new TzDataRow(TzTable.FRFormulaItem), input.Rows[0], TzFRFormulaItemFilter.frFormulaItemID, TzFRFormulaItemFilter.frTreeViewFID, itemID);
                if (error != TzCommandError.OK) return error;
            }
            input = GetDataTableIn(TzTable.FRGroupItem);
            if (input != null && input.Rows.Count > 0)
            {
                error = SaveFRItem(new TzDataRow(TzTable.FRGroupItem), input.Rows[0], TzFRGroupItemFilter.frGroupItemID, TzFRGroupItemFilter.frTreeViewFID, itemID);
                if (error != TzCommandError.OK) return error;
            }
            return AddOutFRTreeView(treeFID);
        }

        /// <summary>
        /// Löscht einen Eintrag (FRTreeView mit frTreeViewID und frTreeFID) samt seinen Untereinträgen; Antwort: der Baum
        /// </summary>
        internal TzCommandError bllDeleteFRTreeViewItem()
        {
            TzCommandError error = TzDataManager.CheckInputValues(this, TzTable.FRTreeView, 1, TzFilter.EmptyFilter | TzFRTreeViewFilter.frTreeViewID | TzFRTreeViewFilter.frTreeFID);
            if (error != TzCommandError.OK) return error;

            DataRow dr = GetDataTableIn(TzTable.FRTreeView).Rows[0];
            int treeFID = Convert.ToInt32(dr["frTreeFID"]);
            TzDataTable dtFrTreeView;
            error = SelectFRTreeView(treeFID, Convert.ToInt32(dr["frTreeViewID"]), out dtFrTreeView);
            if (error != TzCommandError.OK) return error;

            // ohne den Eintrag lädt der Baum auch seine Untereinträge nicht: FixFRTreeView löscht sie mit
            dtFrTreeView = new TzDBTree(new TzFRTreeViewDataRow()).BuildFixed(dtFrTreeView);
            int itemID = -1;
            error = FixFRTreeView(dtFrTreeView, treeFID, ref itemID);
            if (error != TzCommandError.OK) return error;
            return AddOutFRTreeView(treeFID);
        }

        /// <summary>
        /// Die Einträge eines Baums des Mandanten ausser exceptID
        /// </summary>
        TzCommandError SelectFRTreeView(int treeFID, int exceptID, out TzDataTable dt)
        {
            var dbm = new TzDBManager(this, TzTable.FRTreeView);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzFRTreeViewFilter.frTreeFID, TzSQLOperator.Equal, treeFID);
            dbm.Criteria.Add(TzFRTreeViewFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Criteria.Add(TzFRTreeViewFilter.frTreeViewID, TzSQLOperator.NotEqual, exceptID);
            return dbm.dbSelect(out dt);
        }

        /// <summary>
        /// Antwort: die Einträge des Baums mit Formel- und Gruppenangaben (FRTreeView)
        /// </summary>
        TzCommandError AddOutFRTreeView(int treeFID)
        {
            var dbm = new TzDBManager(this, TzTable.FRTreeView);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.Criteria.Add(TzFRTreeViewFilter.frTreeFID, TzSQLOperator.Equal, treeFID);
            dbm.Criteria.Add(TzFRTreeViewFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            DataTable dt;
            TzCommandError error = dbm.dbSelect(out dt);
            if (error != TzCommandError.OK) return error;
            dt.TableName = "FRTreeView";
            AddOutTable(dt);
            return TzCommandError.OK;
        }

        /// <summary>
        /// Schreibt die Einträge des Baums in der Reihenfolge von TzDBTree.BuildFixed (Eltern vor Kindern): neue werden
        /// angelegt (itemID: die ID des neuen), die übrigen geändert, Verweise auf Eltern auf deren neue IDs gesetzt; Einträge
        /// des Baums, die nicht mehr darin stehen, werden mit ihren Formeln und Gruppenangaben gelöscht
        /// </summary>
        TzCommandError FixFRTreeView(TzDataTable dtFRTreeView, int treeFID, ref int itemID)
        {
            TzCommandError error;
            var list = new List<int>();
            var newIDs = new Dictionary<int, int>();
            foreach (TzDataRow row in dtFRTreeView.Rows)
            {
                int parentID = row[TzFRTreeViewFilter.parentItemFID].IntValue;
                if (parentID != -1)
                    row[TzFRTreeViewFilter.parentItemFID].Value = newIDs[parentID];
                int oldID = row.ID;
                row[TzFRTreeViewFilter.frTreeFID].Value = treeFID;

                var dbm = new TzDBManager(this, row);
                dbm.SelFlt = dbm.SelFlt.Empty | TzFRTreeViewFilter.frTreeViewID;
                DataTable saved;
                if (oldID == -1)
                    error = dbm.dbInsert(out saved);
                else
                {
                    dbm.UpdFlt = dbm.UpdFlt.All ^ TzFRTreeViewFilter.frTreeFID ^ TzFRTreeViewFilter.frTreeViewID;
                    dbm.Criteria.Add(TzFRTreeViewFilter.frTreeViewID, TzSQLOperator.Equal, oldID);
                    error = dbm.dbUpdate(out saved);
                }
                if (error != TzCommandError.OK) return error;
                int newID = Convert.ToInt32(saved.Rows[0]["frTreeViewID"]);
                if (oldID == -1)
                    itemID = newID;
                newIDs[oldID] = newID;
                list.Add(newID);
            }

            var sel = new TzDBManager(this, TzTable.FRTreeView);
            sel.SelFlt = sel.SelFlt.Empty | TzFRTreeViewFilter.frTreeViewID;
            sel.Criteria.Add(TzFRTreeViewFilter.frTreeFID, TzSQLOperator.Equal, treeFID);
            sel.Criteria.Add(TzFRTreeViewFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            if (list.Count > 0)
                sel.Criteria.Add(TzFRTreeViewFilter.frTreeViewID, TzSQLOperator.NOT_IN, list);
            DataTable dt;
            error = sel.dbSelect(out dt);
            if (error != TzCommandError.OK || dt.Rows.Count == 0) return error;
            var removed = new List<int>();
            foreach (DataRow r in dt.Rows)
                removed.Add(Convert.ToInt32(r["frTreeViewID"]));

            var del = new TzDBManager(this, TzTable.FRFormulaItem);
            del.Criteria.Add(TzFRFormulaItemFilter.frTreeViewFID, TzSQLOperator.In, removed);
            if ((error = del.dbDelete()) != TzCommandError.OK) return error;
            del = new TzDBManager(this, TzTable.FRGroupItem);
            del.Criteria.Add(TzFRGroupItemFilter.frTreeViewFID, TzSQLOperator.In, removed);
            if ((error = del.dbDelete()) != TzCommandError.OK) return error;
            del = new TzDBManager(this, TzTable.FRTreeView);
            del.Criteria.Add(TzFRTreeViewFilter.frTreeViewID, TzSQLOperator.In, removed);
            return del.dbDelete();
        }

        /// <summary>
        /// Formel bzw. Gruppenangaben eines Eintrags anlegen oder ändern (eine Zeile je Eintrag)
        /// </summary>
        TzCommandError SaveFRItem(TzDataRow row, DataRow input, Enum idField, Enum itemField, int itemID)
        {
            var dbm = new TzDBManager(this, row.TableEnum);
            dbm.SelFlt = dbm.SelFlt.Empty | idField;
            dbm.Criteria.Add(itemField, TzSQLOperator.Equal, itemID);
            DataTable existing;
            TzCommandError error = dbm.dbSelect(out existing);
            if (error != TzCommandError.OK) return error;

            row.Import(input, false);
            row[itemField].Value = itemID;
            dbm = new TzDBManager(this, row);
            if (existing.Rows.Count == 0)
                return dbm.dbInsert();
            dbm.UpdFlt = dbm.UpdFlt.All ^ idField ^ itemField;
            dbm.Criteria.Add(itemField, TzSQLOperator.Equal, itemID);
            return dbm.dbUpdate();
        }

        #endregion
    }
}
