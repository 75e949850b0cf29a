using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Neuer Mandant (CMD_CLIENT_NEW), nach bllNewClient in TzNetClient.cs daneben: jene Fassung ist gegen das Schema
    /// eines anderen Produkts geschrieben (Tabellen Period, CurClass, Trans ..., Spalten F_AQuantity_Id ...) und nicht im
    /// Build. Hier der Weg ohne Vorlage: der Mandant aus der Anfrage (Tabelle Client, wie 024 TzClientManager.NewClient
    /// sie schickt) und, wenn vorhanden, seine Geschäftsjahre (Tabelle FiscalYear) gehen als neuer Mandant in den Import
    /// (TzDataManager); ohne Geschäftsjahr legt der Import eines für das laufende Jahr an, dazu die Vorgaben und die
    /// erste MWST-Periode.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllNewClient()
        {
            TzCommandError err = TzDataManager.CheckInputValues(this, TzTable.Client, 1,
                TzFilter.EmptyFilter | TzClientFilter.clientCode | TzClientFilter.clientName);
            if (err != TzCommandError.OK)
                return err;

            if (this.ClientGUID != Guid.Empty)
            {
                // Einstellungen des offenen Mandanten sichern und seine Datensicht-Tabelle löschen
                err = sqlHelper.InitSQL(autoDone: true);
                if (err != TzCommandError.OK)
                    return err;
                try
                {
                    err = SaveClientConfig();
                    if (err == TzCommandError.OK)
                        err = sqlHelper.DBM.dbCheckAndDeleteTable(TzDBDataViewManager.GetTempTableName(this));
                }
                finally
                {
                    err = sqlHelper.DoneSQL(err);
                }
                if (err != TzCommandError.OK)
                    return err;
            }

            using (DataSet newClientDataSet = TzTypesSettings.CreateDS(true))
            {
                // ohne Zeilen legt der Import die Vorgaben (IsDefault) und die erste MWST-Periode des neuen Mandanten an
                TzFilter tableFilter = TzFilter.EmptyFilter | TzTable.Client | TzTable.FiscalYear | TzTable.IsDefault | TzTable.VATPeriod;
                newClientDataSet.Tables.Add(ds_in.Tables[TzTableProvider.Instance.GetTableName(TzTable.Client)].Copy());
                string fyTableName = TzTableProvider.Instance.GetTableName(TzTable.FiscalYear);
                if (ds_in.Tables.Contains(fyTableName) && ds_in.Tables[fyTableName].Rows.Count > 0)
                    newClientDataSet.Tables.Add(ds_in.Tables[fyTableName].Copy());

                err = sqlHelper.InitSQL(autoDone: true);
                if (err != TzCommandError.OK)
                    return err;
                try
                {
                    var manager = new TzDataManager(this, false);
                    err = manager.Import(TzImportKind.TZ_IMPORT_NEW, tableFilter, newClientDataSet);
                }
                finally
                {
                    err = sqlHelper.DoneSQL(err);
                }
            }
            return err;
        }
    }
}
