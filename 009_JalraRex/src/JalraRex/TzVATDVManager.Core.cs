using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Datenansicht der MWST-Codes, aus TzVATDVManager.cs hierher geteilt: Konstruktor, das Schema (Konten, mit
    /// OnAT.GetAccountTable aus JalraRex/OnAT.Accounts.cs) und die Übernahme des Datums beim Export. Dort bleibt die Prüfung beim
    /// Import in andere Mandanten (OnCheckImportedDS: gegen ein anderes Schema geschrieben, MWST-Sätze mit Korrektur- und
    /// Mischprozent).
    /// </summary>
    internal partial class TzVATDVManager : TzDBDataViewManager
    {
        internal TzVATDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.VAT; }
        }

        internal override TzCommandError FillSchema() {
            TzCommandError err = base.FillSchema();
            if (err != TzCommandError.Ok)
                return err;

            #region Get all Accounts
            DataTable dtAccount = null;
            err = OnAT.GetAccountTable(TZ_CI, ref dtAccount);
            if (err != TzCommandError.Ok)
                return err;
            TZ_CI.AddOutTable(dtAccount);
            #endregion

            return err;
        }

        protected override void OnPrepareExportedDS(TzNetClient TZ_CI, DataRow drImportSettings, DataSet ds, bool isForImport) {
            if (isForImport && drImportSettings.Table.Columns.Contains("dateFrom") &&
                !drImportSettings.IsNull("dateFrom") && drImportSettings.Table.Columns["dateFrom"].DataType == typeof(DateTime) &&
                ds.Tables.Contains("VATPeriod") && ds.Tables["vatPeriod"].Columns.Contains("dateFrom")) {
                ds.Tables["VATPeriod"].Rows[0]["dateFrom"] = drImportSettings["dateFrom"];
            }
            base.OnPrepareExportedDS(TZ_CI, drImportSettings, ds, isForImport);
        }
    }
}
