using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Datenansicht der wiederkehrenden Buchungen, aus TzRecurrentPostingDVManager.cs hierher geteilt: Einstellungen der
    /// Ausführung, Konstruktor und Export. Schema (FillSchema: Tabelle Teams, TzUserAccountFilter.Team) und Filter
    /// (FillDBManager: Quelle und Erstellungsdatum der wiederkehrenden Buchung, TzRecurrenPostingSourceFilter) bleiben dort:
    /// sie sind gegen ein anderes Schema geschrieben.
    /// </summary>
    internal partial class TzRecurrentPostingDVManager : TzDBDataViewManager
    {
        public DateTime ExecutionDate { get; private set; }
        public bool DailyRounding { get; private set; }
        public TzPersonRoleFilterEnum SourceFilter { get; private set; }

        internal TzRecurrentPostingDVManager(TzNetClient TZ_CI) : base(TZ_CI) {
            ExecutionDate = DateTime.Today;
            DailyRounding = true;
            SourceFilter = TzPersonRoleFilterEnum.Debit | TzPersonRoleFilterEnum.Receivable | TzPersonRoleFilterEnum.General;
            if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "RecurrentSettings", 1, "executionDate", typeof(DateTime), "dailyRounding", typeof(bool), "sourceFilter", typeof(int)) == TzCommandError.SUCCEEDED) {
                ExecutionDate = (DateTime)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["executionDate"];
                DailyRounding = (bool)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["dailyRounding"];
                SourceFilter = (TzPersonRoleFilterEnum)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["sourceFilter"];
            }
        }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.Recurrent; }
        }

        protected override bool UseFiscalYearFilerOnExport
        {
            get { return false; }
        }

        protected override TzFilter GetExportFilter() {
            return base.GetExportFilter() | TzTable.RecurrentPosting;
        }
    }
}
