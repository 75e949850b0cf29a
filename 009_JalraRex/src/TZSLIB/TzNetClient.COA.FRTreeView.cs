using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Die Einträge aller Kennzahlenbäume eines Mandanten mit ihren Formeln, ohne Beträge (CMD_FR_TREE_GET, 024
    /// TzClientManager.LoadFrTree für GetFrValueByNameDatesAndClient), aus TzNetClient.COA.cs hierher verschoben.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetFRTreeViewNodata()
        {
            #region ' Check InputValues '
            TzCommandError error = CheckOnInputValues(ds_in, "FRTreeView", 1, "clientGUID", typeof(Guid));
            if (error != 0) return error;
            Guid clientGUID = (Guid)ds_in.Tables["FRTreeView"].Rows[0]["clientGUID"];
            #endregion

            #region ' Connect Requested database or Close Temporary Connection and re-open requested database '
            DradeRen db = sqlHelper.FindDB(clientGUID, out int clientFID);
            error = sqlHelper.InitSQL(db, null, true, null, new bool?(false), false, true, null, true, false, null, false, null, true);
            if (error != 0) return error;
            #endregion

            // 1) GET ALL FRTREES WITH CONFIG
            // der Name des Baums statt seiner Konfiguration (Config, Spalte eines anderen Schemas): 024 sucht die Formel nach Baum und Name (FRFilter)
            TzDBManager dataMan = new TzDBManager(this) { Table = TzTable.FRTreeView };
            dataMan.SelFlt = dataMan.SelFlt.All;
            dataMan.FrnFlt = dataMan.FrnFlt.Empty | TzFRTreeViewFrnFilter.Expression2 | TzFRTreeViewFrnFilter.treeName;
            dataMan.Criteria.Add(TzFRTreeViewFrnFilter.ClientFID, TzSQLOperator.Is, clientFID);
            DataTable dt3 = null;
            error = dataMan.dbSelect(out dt3);
            if (error != 0) return error;

            AddOutTable(dt3);

            // TzCommandError.All ist in dieser Aufzählung ein Fehler (7587), kein Erfolg wie OK (so auch TzNetClient.FRTree.cs)
            return TzCommandError.OK;
        }
    }
}
