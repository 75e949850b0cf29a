using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontenplan und Kontenbereich speichern, wie 024 TzClientManager.SaveCOA (CMD_COA_SAVE, Tabelle COA) und
    /// SaveAccountArea (CMD_COA_ACCOUNTAREA_SAVE, Tabelle AccountArea; so schickt sie auch 015 TzAccAreaWizard) sie
    /// schicken: die Zeile geht wie in OnMDZipCode.bllSave über TzDataManager.ImportLocalRow (Tabellenmanager TzCOAManager,
    /// TzAccountAreaManager) in den aktuellen Mandanten und kommt mit ihrer ID zurück. Ein neuer Mandant
    /// (CMD_CLIENT_NEW) bekommt so seinen Hauptkontenplan und seine Kontenbereiche, bevor CMD_ACCOUNT_NEW Konten anlegt.
    /// (bllSaveCoa in TZ_SLIB_v1_oop_fl/pDataTableMethodsxCoa.cs ist gegen ein anderes Schema geschrieben und nicht im Build.)
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllSaveCOA()
        {
            TzCommandError err = SaveLocalRow(TzTable.COA, TzFilter.EmptyFilter | TzCOAFilter.name);
            if (err != TzCommandError.OK)
                return err;
            // mit den Ansichten des Kontenplans wie bllSaveCoa dort: 015 TzCOATree.NewCOA hängt sie unter den neuen Kontenplan
            // (ohne die Tabelle COAView endete es mit einer NullReferenceException)
            TzDBManager Manager = new TzDBManager(this) { Table = TzTable.COAView };
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.Equal, (int)ds_out.Tables["COA"].Rows[0]["coaID"]);
            System.Data.DataTable views;
            err = Manager.dbSelect(out views);
            if (err == TzCommandError.OK)
                AddOutTable(views, null, true);
            return err;
        }

        internal TzCommandError bllSaveAccountArea()
        {
            return SaveLocalRow(TzTable.AccountArea, TzFilter.EmptyFilter | TzAccountAreaFilter.name);
        }

        /// <summary>
        /// Speichert die eine Zeile der Tabelle aus der Anfrage (neu oder geändert, nach dem Recht dazu) und gibt sie zurück
        /// </summary>
        private TzCommandError SaveLocalRow(TzTable table, TzFilter required)
        {
            TzCommandError err = TzDataManager.CheckInputValues(this, table, 1, required);
            if (err != TzCommandError.OK)
                return err;

            TzDataRow row = new TzDataRow(GetDataTableIn(table).Rows[0]);
            if (!Access(row.IsNew ? TzAccessMethod.New : TzAccessMethod.Edit))
                return TzCommandError.NoRight;

            err = new TzDataManager(this, true).ImportLocalRow(row);
            if (err != TzCommandError.OK)
                return err;

            AddOutTable(row.ExportToDataTable(), null, true);
            return err;
        }
    }
}
