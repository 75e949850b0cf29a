using System;
using System.Data;
using System.Collections.Generic;
using IxtaVik;
namespace JalraRex
{
    // Währungen und ihre Kurse (aus TzB2BManager.cs hierher verschoben: die übrigen Manager dort sind noch nicht im Build)

    #region class TzCurrencyManager
    internal class TzCurrencyManager: TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblCurrency;}}

        public TzDataRow DefaultRow
        {
            get
            {
                TzDataRow row = new TzDataRow(TableEnum);
                row[TzCurrencyFilter.TzIsoCode].Value = 1;
                row[TzCurrencyFilter.TzCurr_ExchAbbrev].Value = "CHF";
                row[TzCurrencyFilter.TzCurr_ExchName].Value = "Suisse Francs";
                row[TzCurrencyFilter.TzCurr_Abbrev].Value = "SFr.";
                row[TzCurrencyFilter.TzFixRate].Value = 1;
                row[TzCurrencyFilter.TzMultiAmt].Value = 1;

                return row;
            }
        }

        #endregion

        #region Implementation Area

        private Lazy<TzISOFileConverter> converter = new Lazy<TzISOFileConverter>(() => new TzCurrencyFileConverter());

        private TzImportHashtable hash_ProfitAccount;
        private TzImportHashtable hash_LossAccount;
        internal TzImportHashtable ProfitAccounts
        {
            get { return hash_ProfitAccount; }
        }
        internal TzImportHashtable LossAccounts
        {
            get { return hash_LossAccount; }
        }

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
            isRemoveDuplicatedRows = true;
            hash_ProfitAccount = new TzImportHashtable();
            hash_LossAccount = new TzImportHashtable();
        }

        List<int> convertedIDs = new List<int>();
        internal override TzCommandError Import()
        {
            if (parent.IsNewClient || parent.isClientVerify)
                if ((dt == null) || (dt.Rows.Count == 0))
                    return ImportRow(DefaultRow, false);

            if (parent.controlMDISO)
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string isocode = (DataRowHelper.GetSafeValue(dr, "isoCode", (string)null) ?? string.Empty).ToUpper();

                        dr["isoCode"] = isocode;

                        // Try to find MDI ISO code by Abbrevation
                        string iso = converter.Value.GetISOValue(isocode);

                        if (iso == null)
                        {
                            TzCommandError error_001 = AddError(new TzWarningItem(TzCommandError.ecCurrencyCouldNotConvertIsoCode, new TzDataRow(dr)));
                            if (error_001 == TzCommandError.ecNoError)
                                continue;
                            return error_001;
                        }

                        if (iso != isocode)
                        {
                            dr["isoCode"] = iso;

                            TzDataRow accessRow_002 = new TzDataRow(dr);
                            accessRow_002[TzCurrencyFrnFilter.TzCurr_Abbrev].Value = isocode;
                            TzCommandError error_002 = AddError(new TzWarningItem(TzCommandError.ecCurrencyIsoCodeConversionSucceeded, accessRow_002));
                            if (error_002 != TzCommandError.ecNoError)
                                return error_002;

                            if (parent.isClientVerify)
                                convertedIDs.Add(accessRow_002.ID);
                        }
                    }
                }
            }

            return base.Import();
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            if (row[TzCurrencyFilter.TzMultiAmt].DecimalValue == 0)
                row[TzCurrencyFilter.TzMultiAmt].Value = 1;

            if (row[TzCurrencyFilter.TzFixRate].DecimalValue == 0)
                row[TzCurrencyFilter.TzFixRate].Value = 1;

            if (parent.IsLocal)
            {
                int resid;
                int fid = row[TzCurrencyFilter.TzProfitAccID].IntValue;
                if (fid != -1)
                {
                    resid = -1;
                    if (parent.FindID(TzTable.tblAccount, fid, ref resid))
                        row[TzCurrencyFilter.TzProfitAccID].Value = resid;
                    else
                        return TzCommandError.ecCurrencyCouldNotFindReferencedProfitAccountFID;
                }

                int hid = row[TzCurrencyFilter.TzLossAccID].IntValue;
                if (hid != -1)
                {
                    resid = -1;
                    if (parent.FindID(TzTable.tblAccount, hid, ref resid))
                        row[TzCurrencyFilter.TzLossAccID].Value = resid;
                    else
                        return TzCommandError.ecCurrencyCouldNotFindReferencedProfitAccountFID;
                }
            }
            else
            {
                if (row[TzCurrencyFrnFilter.TzIsDefaultFrnProfit].IntValue != -1)
                {
                    if ((row[TzCurrencyFilter.TzProfitAccID].IntValue == -1) && (row[TzCurrencyFilter.TzLossAccID].IntValue == -1))
                    {
                        row[TzCurrencyFilter.TzProfitAccID].Value = row[TzCurrencyFrnFilter.TzIsDefaultFrnProfit].IntValue;
                        row[TzCurrencyFilter.TzLossAccID].Value = row[TzCurrencyFrnFilter.TzIsDefaultFrnProfit].IntValue;
                    }
                }

                int profitID = row[TzCurrencyFilter.TzProfitAccID].IntValue;
                int lossID = row[TzCurrencyFilter.TzLossAccID].IntValue;

                if (profitID > 0 || lossID > 0)
                {    
                    AddFixTag(row, new FixTag { intData1 = profitID, intData2 = lossID });
                }

                row[TzCurrencyFilter.TzProfitAccID].Value = -1;
                row[TzCurrencyFilter.TzLossAccID].Value = -1;
            }

            return base.OnCheckRow(row);
        }

        internal override void OnFixRow(FixTag tag)
        {
            if (tag.intData1 > 0)
                this.hash_ProfitAccount.Add(tag.intData1, tag.dbID);
            if (tag.intData2 > 0)
                this.hash_LossAccount.Add(tag.intData2, tag.dbID);
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError error = TzCommandError.ecNoError;

            if (parent.isUpdateDefaults || parent.IsNewClient)
            {
                if (parent.defCurrencyFID == -1)
                {
                    if (!(parent.IsNewClient))
                    {
                        error = TzNetClient.CheckCanChangeCurrency(dbm, parent.clientID);
                        if (error != TzCommandError.ecNoError)
                            return error;
                    }
                    foreach (int i_ID in hashIDs.Values)
                    {
                        parent.defCurrencyFID = i_ID;
                        break;
                    }
                }
                else
                {
                    int i_resID = -1;
                    parent.FindID(TzTable.tblCurrency, parent.defCurrencyFID, ref i_resID, true);
                    parent.defCurrencyFID = i_resID;
                }
                dbm.Table = TzTable.tblDefault;
                dbm.DataRow[TzIsDefaultFilter.TzCurrencyID].Value = parent.defCurrencyFID;
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzIsDefaultFilter.TzCurrencyID;
                dbm.Criteria.Add(TzIsDefaultFilter.TzClientID, TzSQLOperator.TzEqualTo, parent.clientID);
                error = dbm.dbUpdate();
                if (error != TzCommandError.ecNoError)
                    return error;
            }

            if(convertedIDs.Count > 0 && parent.isClientVerify)
            {
                dbm.Table = TzTable.tblCurrency;
                dbm.Criteria.Add(TzCurrencyFilter.TzCurrencyID, TzSQLOperator.TzInList, convertedIDs);
                error = dbm.dbDelete();
                return error;
            }

            return error;
        }
        internal override TzCommandError Export()
        {
            if (parent.clientID == -1)
            {
                DS_OUT.Tables.Add(DefaultRow.ExportPrimaryToDataTable());
                return TzCommandError.ecNoError;
            }
            return base.Export();
        }
        #endregion
    }
    #endregion

    #region class TzCurrencyRateManager
    internal class TzCurrencyRateManager: TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblCurrencyRate;}}

        #endregion
        #region override implementation

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            var exportKind = parent.ExportKind;
            return base.PrepareExportCriteria(criteria);
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            row[TzCurrencyRateFilter.TzDateOfRate].Value = row[TzCurrencyRateFilter.TzDateOfRate].DateValue;

            int cfid = row[TzCurrencyRateFilter.TzCurrencyFID].IntValue;
            int resid = -1;
            if (parent.FindID(TzTable.tblCurrency, cfid, ref resid))
                row[TzCurrencyRateFilter.TzCurrencyFID].Value = resid;
            else
                return TzCommandError.ecCurrencyRateCouldNotFindReferencedCurrencyFID;

            return base.OnCheckRow(row);
        }
        #endregion
    }
    #endregion
}
