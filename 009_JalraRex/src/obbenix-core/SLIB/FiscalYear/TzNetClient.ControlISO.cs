using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// ISO-Codes der Stammdaten prüfen ein/aus (015 Stammdaten, Seiten Land und Sprache: cmdControlISOCode);
    /// aus TzNetClient.FiscalYear.cs verschoben
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError SetControlISO()
        {

            TzCommandError returnValue = CheckOnInputValues(ds_in, "Client", 1, "controlMDISO", "System.Boolean");
            if (returnValue != TzCommandError.Success)
                return returnValue;

            bool controlMDISO = (bool)ds_in.Tables["Client"].Rows[0]["controlMDISO"];
          
            // die Spalte controlMDISO steht in diesem Schema in IsDefault (014 Obbenix.sql)
            TzDBManager dbManager = new TzDBManager(this, false) { Table = TzTable.IsDefault };

            dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzIsDefaultFilter.ControlMDISO;
            dbManager.DataRow[TzIsDefaultFilter.ControlMDISO].Value = controlMDISO;
            dbManager.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.IsEqual, this.ClientID);

            returnValue = dbManager.dbUpdate();
                if (returnValue != TzCommandError.Success) return returnValue;

            return TzCommandError.Success;
        }
    }
}
