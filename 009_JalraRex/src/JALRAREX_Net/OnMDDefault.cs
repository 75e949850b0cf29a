using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// "Als Standard setzen" (CMD_MD_DEFAULT_SAVE), aus den Aufrufen geschrieben: 015 CountryType, TzBankAccountDVManager,
    /// TzGridPayMethod, TzCountryDVManager, TzBudgetNavPane schicken die Tabelle IsDefault mit defEnum (Spalte von
    /// TzIsDefaultFilter), defTable (47 = IsDefault) und defValue; gesetzt wird diese Spalte der IsDefault-Zeile des
    /// Mandanten. Das alte bllSetDefault (Services/sqlhelper/client/TzNetClient.cs) gilt einem anderen Schema.
    /// </summary>
    class OnMDDefault : JalraRex.SQLTransaction
    {
        static internal TzCommandError bllSave(TzNetClient TZ_CI)
        {
            DataTable dtIn = TZ_CI.GetDataTableIn("IsDefault");
            if (dtIn == null || dtIn.Rows.Count != 1)
                return TzCommandError.INVALID_INPUT_TABLENAME;
            foreach (string name in new[] { "defEnum", "defTable", "defValue" })
                if (!dtIn.Columns.Contains(name) || dtIn.Rows[0].IsNull(name))
                    return TzCommandError.INVALID_INPUT_FIELDNAME;
            TzIsDefaultFilter column = (TzIsDefaultFilter)Convert.ToInt32(dtIn.Rows[0]["defEnum"]);
            if (Convert.ToInt32(dtIn.Rows[0]["defTable"]) != (int)TzTable.IsDefault || !Enum.IsDefined(typeof(TzIsDefaultFilter), column))
                return TzCommandError.INVALID_INPUT_FIELDNAME;

            TzDataRow dr = new TzDataRow(TzTable.IsDefault);
            dr[column].Value = dtIn.Rows[0]["defValue"];
            TzDBManager dbm = new TzDBManager(TZ_CI, dr);
            dbm.UpdFlt = dbm.UpdFlt.Empty | column;
            dbm.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            return dbm.dbUpdate();
        }
    }
}
