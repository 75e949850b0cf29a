/*
 * Table managers that import creditor, debtor, default-text, depreciation and ESR-detail rows,
 * each by overriding hooks of TzTableManager. The creditor and debtor managers run the same
 * sequence. PreImport records whether any pay terms exist. OnCheckRow then maps each row's foreign
 * IDs (partner, main account, pay term, payment method) to target IDs through parent.FindID and
 * parent.FindData. It also rewrites the IsDefault flags of the partner's payment methods.
 * ErrorProcessing fills missing partner name columns from the party table before handing off to
 * the base class. The remaining three managers only switch on bulk insert.
 */
using System;
using System.Data;
using System.Collections.Generic;
using BizBusMessagingAPI;
using IxtaVik;
namespace JalraRex
{
    #region class TzCreditorManager

    /// <summary>
    /// Importer for tblCreditor rows. It relies on the shared parent for ID mapping and defaults
    /// and on dbm for direct selects.
    /// </summary>
    internal class TzCreditorManager:TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblCreditor;}}

        #endregion

        #region override implementation 

        /// <summary>
        /// withStatistics is set before base.Init so base.Init sees it. period and
        /// isRemoveDuplicatedRows are set after it, so they override anything base.Init assigns to
        /// them.
        /// </summary>
        internal override void Init()
        {
            withStatistics = true;
            base.Init();
            period = 5000;
            isRemoveDuplicatedRows = true;
        }
        /// <summary>
        /// Set once per import in PreImport and read for every row in OnCheckRow. It stays false
        /// when no pay term manager is registered.
        /// </summary>
        private bool existPayTerms;
        /// <summary>
        /// The flag is reset before the lookup, so a value from an earlier import never carries
        /// over. If the pay term manager is missing, the flag stays false and every row is
        /// rejected.
        /// </summary>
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
        /// <summary>
        /// Rejects the row on the first reference that cannot be mapped, and then the later fields
        /// are left unmapped. Payment-method handling needs res_partnerID, so the partner lookup
        /// must run first.
        /// </summary>
        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            if (!existPayTerms)
                return TzCommandError.ecPayTermViewHaveNoValue;

            //Partner id
            int partnerID = row[TzCreditorFilter.TzPartnerID].IntValue;
            int res_partnerID = -1;
            // The source partner ID is replaced by its mapped target ID. A missing partner rejects
            // the row.
            if (parent.FindID(TzTable.tblParty, partnerID, ref res_partnerID))
                row[TzCreditorFilter.TzPartnerID].Value = res_partnerID;
            else
                return TzCommandError.ecCreditorViewHaveNoPartnerExisting;

            //Main creditor ID
            int mainCreditorID = row[TzCreditorFilter.TzMainCreditorID].IntValue;
            // A value of -1 means no main creditor and skips the lookup. Any other value,
            // including 0, must exist in tblAccount.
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
                // A pay term of -1 is not an error. It takes the client-wide default creditor
                // payment term from parent.
                row[TzCreditorFilter.TzPayTermID].Value = parent.defCreditorPaymentTermFID;
            }
            
            //Payment method id
            int paymethodID = row[TzCreditorFilter.TzPaymethodID].IntValue;
            int res_paymethodID = -1;
            TzDataTable dt = null;

            // Selects the creditor-kind payment methods tied to the mapped partner ID. The result
            // table dt is used both to choose a method and to rewrite the default flags.
            TzCriteria crit = new TzCriteria();
            crit.Add(TzPayMethodFilter.TzPayTermID, TzSQLOperator.TzEqualTo, res_partnerID);
            crit.Add(TzPayMethodFilter.TzPayMethodKind, TzSQLOperator.TzEqualTo, (int)TzPayMethodKind.TzCreditor);

            TzCommandError error = parent.FindData(ref dt, TzTable.tblPayMethodFrn, TzPayMethodFrnFilter.All, crit, null);
            if (error != TzCommandError.ecNoError)
                return error;
            // With no method given, the first row of dt is chosen. For example, if dt holds IDs 7
            // and 9, the row gets 7. An empty dt rejects the row. A given ID must map through
            // tblPayMethodFrn.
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
            // The loop above marks exactly the chosen method as default; with rows 7 and 9 and
            // choice 7, only 7 is true. This helper then checks those flags through dbm and may
            // report a different default ID.
            error = PartyHelper.CheckAndFixPaymethodDefaults(dbm, dt.Rows, out res_defPaymethodID);
            if (error != TzCommandError.ecNoError)
                return error;
            // Any ID other than -1 returned by the helper replaces the method chosen above, so the
            // row stays consistent with the stored defaults.
            if (res_defPaymethodID != -1)
                row[TzCreditorFilter.TzPaymethodID].Value = res_defPaymethodID;

            // The base check runs only after every reference has been mapped and the defaults have
            // been fixed.
            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Enriches a failed row before base error handling. It selects the party by the row's
        /// partner ID and parent.clientID, using the shared dbm.
        /// </summary>
        internal override TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error)
        {
            TzDataTable dt_Party = null;
            dbm.Table = TzTable.tblParty;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.TzName1 | TzPartyFilter.TzName2 | TzPartyFilter.TzPhoneNr | TzPartyFilter.TzFaxNr;
            dbm.Criteria.Add(TzPartyFilter.TzPartyID, TzSQLOperator.TzEqualTo, row[TzCreditorFilter.TzPartnerID].IntValue);
            dbm.Criteria.Add(TzPartyFilter.TzClientID, TzSQLOperator.TzEqualTo, parent.clientID);

            if (dbm.dbSelect(out dt_Party) == TzCommandError.ecNoError)
            {
                // Copies only on an exact single match. Only name columns still at their default
                // value are filled, so values supplied in the import row are kept. The select
                // error is ignored, and base.ErrorProcessing still runs.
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

    #region class TzDebtorManager
    /// <summary>
    /// Importer for tblDebtor rows. It follows the same steps as the creditor manager, but with
    /// debtor filters, debtor errors and the debtor payment-method kind.
    /// </summary>
    internal class TzDebtorManager:TzTableManager
    {
        #region override properties

        internal override TzTable TableEnum 
        { get { return TzTable.tblDebtor;}}

        #endregion

        #region override implementation 

        /// <summary>
        /// Same ordering as the creditor Init: withStatistics before base.Init, period and
        /// duplicate removal after it.
        /// </summary>
        internal override void Init()
        {
            withStatistics = true;
            base.Init();
            period = 5000;
            isRemoveDuplicatedRows = true;
        }

        /// <summary>
        /// Per-import flag for whether pay terms exist. It is reset in PreImport and checked first
        /// for every row.
        /// </summary>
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

        /// <summary>
        /// Rejects the row on the first unmappable reference. The partner must be mapped first
        /// because the payment-method query uses res_partnerID.
        /// </summary>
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

            // A main debtor ID of 0 is turned into -1, so both 0 and -1 mean no main debtor and
            // skip the tblAccount lookup below.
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
                // A pay term of -1 takes the client-wide default debtor payment term from parent.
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
            // Loads the debtor-kind payment methods for the mapped partner. For -1, the first one
            // is chosen; otherwise the given ID is mapped. The IsDefault flags are then set to
            // match the chosen method.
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
            // A non-(-1) result from the defaults check replaces the chosen payment method on the
            // row.
            error = PartyHelper.CheckAndFixPaymethodDefaults(dbm, dt.Rows, out res_defPaymethodID);
            if (error != TzCommandError.ecNoError)
                return error;
            if (res_defPaymethodID != -1)
                row[TzDebtorFilter.TzPaymethodID].Value = res_defPaymethodID;

            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Same enrichment as for creditors. When exactly one party matches, name columns left at
        /// their default value are filled from Name1 and Name2 before base error handling.
        /// </summary>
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

        /// <summary>
        /// Turns on bulk insert after base.Init, so that value takes effect. No row checks are
        /// overridden.
        /// </summary>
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
            // Bulk insert is set after base.Init, so it is not replaced by anything the base
            // assigns.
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
            // Same pattern as the other bulk managers: base.Init first, then bulkInsert enabled.
            bulkInsert = true;
        }
        #endregion
    }
    #endregion
}
