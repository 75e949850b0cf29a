using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class TzUserClientManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.UserClient; }
        }

        internal override void Init()
        {
            base.Init();
            isSetUserFID = false;
        }

        TzDataTable refreshTable; // nur im aktuellen Client aktualisieren

        internal override TzCommandError Import()
        {
            TzCommandError Result = 0;

            if (dt != null)
                if (!parent.withUserData)  // wenn nicht mit dem User gesynct wird, dann den User auch nicht importieren
                    dt.Rows.Clear();

            // automatische Rechte hinzufügen bei AutoAssign Usern
            if (parent.IsNewClient)
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow drow in dt.Rows)
                    {
                        TzDataRow newRow = new TzDataRow(drow);
                        // ausser bei Migration/Wiederherstellung wurden hier die Zusatzmodule HasKeyReader, HasDataEntry
                        // und HasAccounting eines anderen Schemas abgeschaltet: diese Spalten hat UserClient hier nicht
                        Result = base.ImportRow(newRow, false);
                        if (Result != 0)
                            return Result;
                    }
                }
            }

            dbm.Table = TzTable.UserClient;
            dbm.AutoSetDBID = true;

            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.Criteria.Add(TzUserClientFrnFilter.RefImportClientGUID, TzSQLOperator.EqualTo, parent.clientGUID, true);

            Result = dbm.dbSelect(out refreshTable);
            if (Result != 0)
                return Result;

            foreach (var r in refreshTable.Rows)
            {
                if (r[TzUserClientFilter.UserFID].IntValue == parent.userID)
                {
                    // nur für den importierten User das Refresh ausführen, wird mithilfe der TimeCode Verifikation für alle anderen Nutzer-Session jetzt faktisch gemacht
                    r[TzUserClientFilter.RefreshTime].Value = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
                }
            }

            return Result;
        }
        internal override void EndImport()
        {
            base.EndImport();

            if (refreshTable != null) // nach allen Änderungen die Userrights updaten
                TZ_CI.sqlHelper.UserClientCache.Refresh(refreshTable);
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int userFID = row[TzUserClientFilter.UserFID].IntValue;

            TzDataRow userFIDrow = parent.FindRow(TzTable.UserAccount, userFID);
            if (userFIDrow == null)
                return AddError(new TzWarningItem(TzCommandError.UserClientWrongUserFID, row, null));

            row[TzUserClientFilter.UserFID].Value = userFIDrow.ID;
            row[TzUserClientFilter.ClientFID].Value = parent.clientID;
            row[TzUserClientFilter.FiscalYearFID].Value = parent.fiscalYearID;
            row[TzUserClientFilter.VatPeriodFID].Value = parent.vatPeriodID;

            int defReportLanguageFID = parent.defRepLanguageFID;
            if (defReportLanguageFID != -1)
            {
                int dbRepLanguageFID = -1;
                parent.FindID(TzTable.Language, defReportLanguageFID, ref dbRepLanguageFID);
                row[TzUserClientFilter.ReportLanguageFID].Value = dbRepLanguageFID;
            }

            return base.OnCheckRow(row);
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            if (!parent.withUserData) // Nur dann Exportieren, wenn der dazugehörige UserAccount auch exportiert wird
            {
                if (parent.userID != -1) // vermeidet Export aller Records von allen Benutzern
                    criteria.Add(TzUserClientFilter.UserFID, TzSQLOperator.EqualTo, parent.userID, true);
            }
            return base.PrepareExportCriteria(criteria);
        }

        internal override bool OnGetImportCheckLicense()
        {
            return parent.checkLicense;
        }

        internal override TzCommandError Export()
        {
            TzCommandError Result = 0;

            if (!parent.withUserData) // Nur dann Exportieren, wenn der dazugehörige UserAccount auch exportiert wird
                return Result;
            else
                return base.Export();
        }

        #endregion TzTableManager Members
    }
}
