using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Speichern einer Kontenplan-Ansicht (CMD_COA_VIEW_SAVE): 015 TzFormCOAViewWizard legt eine neue Ansicht an
    /// (coaViewID -1), TzCOATree benennt eine bestehende um. Eingabe und Antwort: eine Zeile COAView (coaViewID,
    /// coaFID, name); der Kontenplan muss dem geöffneten Mandanten gehören.
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager SaveCOAView
        /// </summary>
        internal TzCommandError bllSaveCOAView()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COAView", 1, "coaViewID", "System.Int32", "coaFID", "System.Int32", "name", "System.String", 64);
            if (err != TzCommandError.NoError) return err;

            DataRow input = ds_in.Tables["COAView"].Rows[0];
            int coaViewID = input["coaViewID"] == DBNull.Value ? -1 : (int)input["coaViewID"];
            int coaFID = input["coaFID"] == DBNull.Value ? -1 : (int)input["coaFID"];
            string name = input["name"] == DBNull.Value ? string.Empty : ((string)input["name"]).Trim();

            // ohne Namen keine Ansicht (der Dialog gibt OK erst mit einem Namen frei)
            if (name.Length == 0) return TzCommandError.COA_TitleNameNotSet;

            // der Kontenplan gehört dem geöffneten Mandanten
            TzDBManager dbMan = new TzDBManager(this) { Table = TzTable.COA };
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzCOAFilter.coaID;
            dbMan.Criteria.Add(TzCOAFilter.coaID, TzSQLOperator.Equal, coaFID);
            dbMan.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            DataTable coa = null;
            err = dbMan.dbSelect(out coa);
            if (err != TzCommandError.NoError) return err;
            if (coa.Rows.Count == 0) return TzCommandError.ACCOUNT_COA_NOT_EXIST;

            TzDataRow row = new TzDataRow(TzTable.COAView);
            row[TzCOAViewFilter.coaFID].Value = coaFID;
            row[TzCOAViewFilter.name].Value = name;

            dbMan = new TzDBManager(this) { Table = TzTable.COAView };
            DataTable saved = null;
            if (coaViewID <= 0)
            {
                // neue Ansicht
                dbMan.DataRow = row;
                dbMan.SelFlt = dbMan.SelFlt.All;
                err = dbMan.dbInsert(out saved);
            }
            else
            {
                // Umbenennen: nur eine Ansicht dieses Kontenplans
                row[TzCOAViewFilter.coaViewID].Value = coaViewID;
                dbMan.DataRow = row;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.UpdFlt = dbMan.UpdFlt.Empty | TzCOAViewFilter.name;
                dbMan.Criteria.Add(TzCOAViewFilter.coaViewID, TzSQLOperator.Equal, coaViewID);
                dbMan.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.Equal, coaFID);
                err = dbMan.dbUpdate(out saved);
            }
            if (err != TzCommandError.NoError) return err;
            if (saved == null || saved.Rows.Count == 0) return TzCommandError.COAVIEW_NOT_EXIST;

            saved.TableName = "COAView";
            AddOutTable(saved, null, true);
            return err;
        }
    }
}
