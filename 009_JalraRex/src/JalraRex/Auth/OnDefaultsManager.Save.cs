using IxtaVik;
using JalraRex.Utils;
using System;
using System.Data;

namespace JalraRex
{
    public static partial class OnDefaultsManager
    {
        /// <summary>
        /// Speichert die Vorgaben des Mandanten (IsDefault) und die mitgeschickte Mandantenkonfiguration mit den ESR-Einstellungen
        /// (ClientConfig), wie 015 TzFormDefaults sie mit SaveESRSettings schickt
        /// (aus OnDefaultsManager.cs; an dieses Schema angepasst: Tabelle IsDefault, Prüfung der Eingabe über CheckOnInputValues,
        /// die Konfiguration in IsDefault.defaultValue schreibt nur SaveClientConfig)
        /// </summary>
        internal static TzCommandError SaveDefaults(TzNetClient TZ_CI)
        {
            
            // check for mandatory fields
            TzCommandError err = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "IsDefault", 1, new object[] { "defaultID", "System.Int32" });
            if (err != TzCommandError.OK)
            {
                return err;
            }

            // and update
            DataTable dataTable = TZ_CI.GetDataTableIn(TzTable.IsDefault);

            TzDBManager dbmDef = new TzDBManager(TZ_CI) {Table = TzTable.IsDefault};
            dbmDef.UpdFlt = dbmDef.UpdFlt.All ^ TzIsDefaultFilter.DefaultsClientID ^ TzIsDefaultFilter.defaultID
                ^ TzIsDefaultFilter.defaultValue; // die Konfiguration (defaultValue) speichert SaveClientConfig mit Versionsprüfung
            dbmDef.DataRow.Import(dataTable.Rows[0],false);
            dbmDef.Criteria.Add(TzIsDefaultFilter.DefaultsClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            err = dbmDef.dbUpdate();
            if (err != TzCommandError.OK)
            {
                return err;
            }

            // Save Configuration String
            err = TZ_CI.SaveClientConfig();
            if (err != TzCommandError.OK)
            {
                return err;
            }

            return TzCommandError.OK;
        }
    }
}
