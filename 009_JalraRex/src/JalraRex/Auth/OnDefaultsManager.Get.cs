using IxtaVik;
using JalraRex.Utils;
using System;
using System.Data;

namespace JalraRex
{
    public static partial class OnDefaultsManager
    {
        /// <summary>
        /// Get all Defaults
        /// (aus OnDefaultsManager.cs; an dieses Schema angepasst: Tabelle IsDefault, ihre Konten-Vorgaben, PayType ohne Systemkennzeichen)
        /// </summary>
        /// <param name="TZ_CI"></param>
        /// <returns></returns>
        internal static TzCommandError GetDefaults(TzNetClient TZ_CI)
        {
        

            TzDBManager dbm;

            dbm = new TzDBManager(TZ_CI);

            dbm.Table = TzTable.IsDefault;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzIsDefaultFilter.DefaultsClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

            TzCommandError err = dbm.dbSelect(out TzDataTable dtDefaults);
            if (err != TzCommandError.OK)
            {
                return err;
            }

            TzDataRow dr = dtDefaults.Rows.Count > 0 ? dtDefaults.Rows[0] : null;

            // Konten mit gesetzten defaults laden, um die Anzeige in den Formularen zu befüllen und durchsuchbar zu machen
            DataTable accountFids = new DataTable();
            accountFids.Columns.Add("accountFID", typeof(int));
            foreach (TzIsDefaultFilter flt in new[] {
                TzIsDefaultFilter.defDebtorDiscountAccountFID, TzIsDefaultFilter.defCreditorDiscountAccountFID,
                TzIsDefaultFilter.defDebtorWriteOffAccountFID, TzIsDefaultFilter.defCreditorWriteOffAccountFID,
                TzIsDefaultFilter.defFeeAccountFID, TzIsDefaultFilter.defDebtorAccountFID, TzIsDefaultFilter.defCreditorAccountFID,
                TzIsDefaultFilter.defAccrualAccountFID, TzIsDefaultFilter.defDeferralAccountFID,
                TzIsDefaultFilter.defRoundDifferenceAccountFID, TzIsDefaultFilter.defShippingAccountFID,
                TzIsDefaultFilter.defChargeAccountFID, TzIsDefaultFilter.defDiscountAccountFID,
                TzIsDefaultFilter.defCashAccountFID, TzIsDefaultFilter.defCostAccountFID, TzIsDefaultFilter.defRevenueAccountFID })
            {
                if (dr == null)
                    break;
                DataRow newRowAccFid = accountFids.NewRow();
                newRowAccFid["accountFID"] = dr[flt].IntValue;
                accountFids.Rows.Add(newRowAccFid);
            }

            DataTable tbl = null;
            err = OnAT.GetAccountTable(TZ_CI, accountFids, false, ref tbl);
            if (err != TzCommandError.OK)
            {
                return err;
            }

            dbm.Table = TzTable.PayType;
            dbm.SelFlt = dbm.SelFlt.All;
            err = dbm.dbSelect(out DataTable dtPayTypes);
            if (err != TzCommandError.OK)
            {
                return err;
            }

            DataTable dtAll = dtDefaults.Export();
            if (dtDefaults.Rows.Count > 0)
            {
                var extString = ConfigHelper.ExtractConfigString(dtDefaults, string.Empty);


                dtAll.Columns.Add("clientConfigString", typeof(string));
                dtAll.Rows[0]["clientConfigString"] = extString;
            }
             
            TZ_CI.AddOutTable(dtPayTypes, null, true);
            TZ_CI.AddOutTable(dtAll, null, true);
            TZ_CI.AddOutTable(tbl); 

            err = OnDefaultText.bllGet(TZ_CI);
            if (err != TzCommandError.OK)
                return err;

            // AT-3454: Add auto text
            err = OnAutoText.GetList(TZ_CI);
            return err;
        }
    }
}
