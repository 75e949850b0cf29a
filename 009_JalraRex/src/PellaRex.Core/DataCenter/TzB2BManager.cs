using System;
using System.Data;
using System.Collections.Generic;
using BizBusMessagingAPI;
using IxtaVik;
namespace JalraRex
{
    #region class TzCreditorManager

    internal class TzCreditorManager:TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblCreditor;}}

        #endregion

        #region override implementation 

        internal override void Init()
        {
            withStatistics = true;
            base.Init();
            period = 5000;
            isRemoveDuplicatedRows = true;
        }
        private bool existPayTerms;
        internal override TzCommandError PreImport()
        {
            TzCommandError error = base.PreImport();
            if (error != TzCommandError.ecNoError)
                return error;

            existPayTerms = false;

            TzBaseManager manager = parent.GetManager(TzTable.tblPayTerm);
            if (manager!=null)
                ((TzPayTermManager)manager).ExistData(ref existPayTerms);

            return error;
        }
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            if (!existPayTerms)
                return TzCommandError.ecPayTermViewHaveNoValue;

            //Partner id
            int partnerID = row[TzCreditorFilter.TzPartnerID].IntValue;
            int res_partnerID = -1;
            if (parent.FindID(TzTable.tblParty, partnerID, ref res_partnerID))
                row[TzCreditorFilter.TzPartnerID].Value = res_partnerID;
            else
                return TzCommandError.ecCreditorViewHaveNoPartnerExisting;

            //Main creditor ID
            int mainCreditorID = row[TzCreditorFilter.TzMainCreditorID].IntValue;
            if (mainCreditorID != -1)
            {
                int res_mainCreditorID = -1;
                if (parent.FindID(TzTable.tblAccount, mainCreditorID, ref res_mainCreditorID))
                    row[TzCreditorFilter.TzMainCreditorID].Value = res_mainCreditorID;
                else
                    return TzCommandError.ecCreditorViewHaveNoMainCreditorExisting;
            }

            //PayTerm ID
            int payTermID = row[TzCreditorFilter.TzPayTermID].IntValue;
            if (payTermID != -1)
            {
                int res_PayTermID = -1;
                if (parent.FindID(TzTable.tblPayTerm, payTermID, ref res_PayTermID))
                    row[TzCreditorFilter.TzPayTermID].Value = res_PayTermID;
                else
                    return TzCommandError.ecCreditorViewHaveNoPayTermExisting;
            }
            else //Set default Payterm
            {
                row[TzCreditorFilter.TzPayTermID].Value = parent.defCreditorPaymentTermFID;
            }
            
            //Payment method id
            int paymethodID = row[TzCreditorFilter.TzPaymethodID].IntValue;
            int res_paymethodID = -1;
            TzDataTable dt = null;

            TzCriteria crit = new TzCriteria();
            crit.Add(TzPayMethodFilter.TzPayTermID, TzSQLOperator.TzEqualTo, res_partnerID);
            crit.Add(TzPayMethodFilter.TzPayMethodKind, TzSQLOperator.TzEqualTo, (int)TzPayMethodKind.TzCreditor);

            TzCommandError error = parent.FindData(ref dt, TzTable.tblPayMethodFrn, TzPayMethodFrnFilter.All, crit, null);
            if (error != TzCommandError.ecNoError)
                return error;
            if (paymethodID == -1)
            {
                if (dt.Rows.Count > 0)
                {
                    res_paymethodID = dt.Rows[0].ID;
                    row[TzCreditorFilter.TzPaymethodID].Value = res_paymethodID;
                }
                else
                    return TzCommandError.ecCreditorViewHaveNoPaymethodEligible;
            }
            else if(parent.FindID(TzTable.tblPayMethodFrn, paymethodID, ref res_paymethodID))
                row[TzCreditorFilter.TzPaymethodID].Value = res_paymethodID;
            else
                return TzCommandError.ecCreditorViewHaveNoPaymethodEligible;


            // Set Payment method as default
            foreach (TzDataRow drTemp in dt.Rows)
                drTemp[TzPayMethodFrnFilter.IsDefault].Value = drTemp.ID == row[TzCreditorFilter.TzPaymethodID].IntValue;


            int res_defPaymethodID;
            error = PartyHelper.CheckAndFixPaymethodDefaults(dbm, dt.Rows, out res_defPaymethodID);
            if (error != TzCommandError.ecNoError)
                return error;
            if (res_defPaymethodID != -1)
                row[TzCreditorFilter.TzPaymethodID].Value = res_defPaymethodID;

            return base.OnCheckRow(row);
        }

        internal override TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error)
        {
            TzDataTable dt_Party = null;
            dbm.Table = TzTable.tblParty;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.TzName1 | TzPartyFilter.TzName2 | TzPartyFilter.TzPhoneNr | TzPartyFilter.TzFaxNr;
            dbm.Criteria.Add(TzPartyFilter.TzPartyID, TzSQLOperator.TzEqualTo, row[TzCreditorFilter.TzPartnerID].IntValue);
            dbm.Criteria.Add(TzPartyFilter.TzClientID, TzSQLOperator.TzEqualTo, parent.clientID);

            if (dbm.dbSelect(out dt_Party) == TzCommandError.ecNoError)
            {
                if (dt_Party.Rows.Count==1)
                {
                    if (row[TzCreditorFrnFilter.TzPartnerCmn1].IsDefValue)
                        row[TzCreditorFrnFilter.TzPartnerCmn1].Value = dt_Party.Rows[0][TzPartyFilter.TzName1].Value;
                    if (row[TzCreditorFrnFilter.TzPartnerCmn3].IsDefValue)
                        row[TzCreditorFrnFilter.TzPartnerCmn3].Value = dt_Party.Rows[0][TzPartyFilter.TzName2].Value;
                }
            }
            return base.ErrorProcessing(row, error);
        }


        #endregion
    }
    #endregion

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
                        string isocode = DataRowHelper.GetSafeValue(dr, "isoCode", (string)null).ToUpper();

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
    #region class TzDebtorManager
    internal class TzDebtorManager:TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblDebtor;}}

        #endregion

        #region override implementation 

        internal override void Init()
        {
            withStatistics = true;
            base.Init();
            period = 5000;
            isRemoveDuplicatedRows = true;
        }

        private bool existPayTerms;
        internal override TzCommandError PreImport()
        {
            TzCommandError error = base.PreImport();
            if (error != TzCommandError.ecNoError)
                return error;

            existPayTerms = false;

            TzBaseManager manager = parent.GetManager(TzTable.tblPayTerm);
            if (manager!=null)
                ((TzPayTermManager)manager).ExistData(ref existPayTerms);

            return error;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            if (!existPayTerms)
                return TzCommandError.ecPayTermViewHaveNoValue;


            //Partner id
            int partnerID = row[TzDebtorFilter.TzPartnerID].IntValue;
            int res_partnerID = -1;
            if (parent.FindID(TzTable.tblParty, partnerID, ref res_partnerID))
                row[TzDebtorFilter.TzPartnerID].Value = res_partnerID;
            else
                return TzCommandError.ecDebtorViewHaveNoPartnerExisting;

            if (row[TzDebtorFilter.TzMainDeDebtorID].IntValue == 0)
                row[TzDebtorFilter.TzMainDeDebtorID].Value = -1;

            //main debtor id
            int mainDebtorID = row[TzDebtorFilter.TzMainDeDebtorID].IntValue;
            if (mainDebtorID != -1)
            {
                int res_mainDebtorID = -1;
                if (parent.FindID(TzTable.tblAccount, mainDebtorID, ref res_mainDebtorID))
                    row[TzDebtorFilter.TzMainDeDebtorID].Value = res_mainDebtorID;
                else
                    return TzCommandError.ecDebtorViewHaveNoMainDebtorExisting;
            }

            // Payment Term
            int payTermID = row[TzDebtorFilter.TzPayTermID].IntValue;
            if (payTermID != -1)
            {
                int res_PayTermID = -1;
                if (parent.FindID(TzTable.tblPayTerm, payTermID, ref res_PayTermID))
                    row[TzDebtorFilter.TzPayTermID].Value = res_PayTermID;
                else
                    return TzCommandError.ecDebtorViewHaveNoPayTermExisting;
            }
            else //Set default Payterm
            {
                row[TzDebtorFilter.TzPayTermID].Value = parent.defDebtorPaymentTermFID;
            }

            // Payment method
            int paymethodID = row[TzDebtorFilter.TzPaymethodID].IntValue;
            int res_paymethodID = -1;

            // Get Payment methods 
            TzCriteria crit = new TzCriteria();
            crit.Add(TzPayMethodFilter.TzPayTermID, TzSQLOperator.TzEqualTo, res_partnerID);
            crit.Add(TzPayMethodFilter.TzPayMethodKind, TzSQLOperator.TzEqualTo, (int)TzPayMethodKind.TzDebitor);

            TzDataTable dt = null;
            TzCommandError error = parent.FindData(ref dt, TzTable.tblPayMethodFrn, TzPayMethodFrnFilter.All, crit, null);
            if (error != TzCommandError.ecNoError)
                return error;
            if (paymethodID == -1)
            {
                if (dt.Rows.Count > 0)
                {
                    res_paymethodID = dt.Rows[0].ID;
                    row[TzDebtorFilter.TzPaymethodID].Value = res_paymethodID;
                }
                else
                    return TzCommandError.ecDebtorViewHaveNoPaymethodEligible;
            }
            else if(parent.FindID(TzTable.tblPayMethodFrn, paymethodID, ref res_paymethodID))
                row[TzDebtorFilter.TzPaymethodID].Value = res_paymethodID;
            else
                return TzCommandError.ecDebtorViewHaveNoPaymethodEligible;


            // Set Payment method as default
            foreach(TzDataRow drTemp in dt.Rows)
                drTemp[TzPayMethodFrnFilter.IsDefault].Value = drTemp.ID == row[TzDebtorFilter.TzPaymethodID].IntValue;

            int res_defPaymethodID;
            error = PartyHelper.CheckAndFixPaymethodDefaults(dbm, dt.Rows, out res_defPaymethodID);
            if (error != TzCommandError.ecNoError)
                return error;
            if (res_defPaymethodID != -1)
                row[TzDebtorFilter.TzPaymethodID].Value = res_defPaymethodID;

            return base.OnCheckRow(row);
        }

        internal override TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error)
        {
            TzDataTable dt_Party = null;
            dbm.Table = TzTable.tblParty;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.TzName1 | TzPartyFilter.TzName2 | TzPartyFilter.TzPhoneNr | TzPartyFilter.TzFaxNr;
            dbm.Criteria.Add(TzPartyFilter.TzPartyID, TzSQLOperator.TzEqualTo, row[TzDebtorFilter.TzPartnerID].IntValue);
            dbm.Criteria.Add(TzPartyFilter.TzClientID, TzSQLOperator.TzEqualTo, parent.clientID);

            if (dbm.dbSelect(out dt_Party) == TzCommandError.ecNoError)
            {
                if (dt_Party.Rows.Count==1)
                {
                    if (row[TzDebtorFrnFilter.TzPartnerCmn1].IsDefValue)
                        row[TzDebtorFrnFilter.TzPartnerCmn1].Value = dt_Party.Rows[0][TzPartyFilter.TzName1].Value;
                    if (row[TzDebtorFrnFilter.TzPartnerCmn3].IsDefValue)
                        row[TzDebtorFrnFilter.TzPartnerCmn3].Value = dt_Party.Rows[0][TzPartyFilter.TzName2].Value;
                }
            }
            return base.ErrorProcessing(row, error);
        }

        #endregion
    }
    #endregion

    #region class TzDefaultTextManager
    internal class TzDefaultTextManager: TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblDefaultText;}}

        #endregion

        #region override Implementation

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }
        #endregion
    }
    #endregion

    #region class TzDepreciationManager
    internal class TzDepreciationManager: TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblDepreciation;}}

        #endregion

        #region override implementation 

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }
        #endregion
    }
    #endregion

    #region class TzESRDetailManager
    internal class TzESRDetailManager: TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblESRDetail;}}

        #endregion

        #region override implementation

        internal override void Init()
        {
            base.Init();
            bulkInsert = true;
        }
        #endregion
    }
    #endregion
}
