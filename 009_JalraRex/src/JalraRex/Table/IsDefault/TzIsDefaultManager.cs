/*
 * Keeps one IsDefault row per client and copies its default ids and document counters to and from
 * fields on `parent`. `Import` takes a source table with exactly one row and inserts it for a new
 * client or updates the stored row for an existing one. It then copies values into `parent`
 * through `GetValues`, while `SetValues` does the reverse when a row has to be built from
 * `parent`. `OnCheckRow` fills unset fields before the base checks, `PostImport` creates the row
 * if the client still has none, and `Export` emits a preset row when there is no client.
 */
using System;
using IxtaVik;
using IxtaVik.Shared.Helpers;

namespace JalraRex
{
    internal class TzIsDefaultManager : TzTableManager
    {
        internal override TzTable TableEnum => TzTable.IsDefault;

        internal override void Init()
        {
            base.Init();
            // XOR toggles each listed flag in the filter that `base.Init` left behind, so a set
            // flag is cleared and a clear one becomes set. The outcome therefore depends on
            // `base.Init`, and running this line twice restores the original filter.
            updFilter ^= TzFilter.EmptyFilter
                | TzIsDefaultFilter.LastPartyNum
                | TzIsDefaultFilter.LastPurchaseInvoiceNum
                | TzIsDefaultFilter.LastSalesInvoiceNum
                | TzIsDefaultFilter.LastReminderNum
                | TzIsDefaultFilter.BankAccountFID
                | TzIsDefaultFilter.CountryFID
                | TzIsDefaultFilter.CurrencyFID
                | TzIsDefaultFilter.LanguageFID
                | TzIsDefaultFilter.DebtorPaymentTerm
                | TzIsDefaultFilter.CreditorPaymentTerm
                | TzIsDefaultFilter.FeeAccountFID
                | TzIsDefaultFilter.DebtorAccountFID
                | TzIsDefaultFilter.CreditorAccountFID
                | TzIsDefaultFilter.DebtorDiscountAccountFID
                | TzIsDefaultFilter.CreditorDiscountAccountFID
                | TzIsDefaultFilter.DebtorWriteOffAccountFID
                | TzIsDefaultFilter.CreditorWriteOffAccountFID
                | TzIsDefaultFilter.RoundDifferenceAccountFID
                | TzIsDefaultFilter.ShippingAccountFID
                | TzIsDefaultFilter.ChargeAccountFID
                | TzIsDefaultFilter.DiscountAccountFID
                | TzIsDefaultFilter.AccrualAccountFID
                | TzIsDefaultFilter.DeferralAccountFID
                | TzIsDefaultFilter.CashAccountFID
                | TzIsDefaultFilter.CostAccountFID
                | TzIsDefaultFilter.RevenueAccountFID
                | TzIsDefaultFilter.RepLanguageFID
                | TzIsDefaultFilter.FreeSalesInvoiceNum
                | TzIsDefaultFilter.FreePurchaseInvoiceNum;
        }

        internal override TzCommandError Import()
        {
            TzCommandError error;
            TzDataTable dtResult = null;

            // Only a source table with exactly one row is imported. Zero or several rows fall
            // through to the new-client branch, or straight to reading the stored row back.
            if ((dt != null) && (dt.Rows.Count == 1))
            {
                // `TzLanguageManager.PostImport` reads this flag to decide whether to rewrite the
                // language defaults in IsDefault.
                parent.isUpdateDefaults = true;

                // A new client has no stored row yet, so its row is inserted; an existing client's
                // stored row is updated.
                TzCoincidenceAction fileEnum = parent.IsNewClient ? TzCoincidenceAction.Insert : TzCoincidenceAction.Update;

                TzDataRow row = new TzDataRow(dt.Rows[0]);
                // The check runs before both paths, so values it fills in are the ones that get
                // stored.
                if ((error = OnCheckRow(row)) != TzCommandError.NoError) return error;

                switch (fileEnum)
                {
                    case TzCoincidenceAction.Insert:
                        if ((error = OnImportRow(row)) != TzCommandError.NoError) return error;
                        break;

                    case TzCoincidenceAction.Update:
                        dtResult = null;
                        // Looks up the row already stored for this client, to use for the merge
                        // and the update below.
                        if ((error = parent.FindData(ref dtResult, TzTable.IsDefault, enumClientFID, null, null)) != TzCommandError.NoError)
                            return error;
                        // If the client does not have exactly one stored row, nothing is updated,
                        // but `GetValues` below still copies the incoming row into `parent`.
                        if (dtResult.Rows.Count == 1)
                        {
                            TzDataRow localRow = new TzDataRow(dtResult.Rows[0], false);
                            // For these counter fields, an incoming value left at its default is
                            // replaced by the stored value, so an import cannot reset numbering.
                            // For example, if `LastPartyNum` arrives at its default and the stored
                            // row holds 120, the row is written with 120.
                            foreach (Enum field in new Enum[] { TzIsDefaultFilter.LastPartyNum, TzIsDefaultFilter.FreeSalesInvoiceNum, TzIsDefaultFilter.LastPurchaseInvoiceNum, TzIsDefaultFilter.LastSalesInvoiceNum, TzIsDefaultFilter.FreePurchaseInvoiceNum, TzIsDefaultFilter.LastReminderNum })
                            {
                                if (row[field].IsDefValue)
                                    row[field].Value = localRow[field].Value;
                            }

                            // Updates the stored row by its ID with the merged incoming row.
                            if ((error = OnUpdateRow(dtResult.Rows[0].ID, row)) != TzCommandError.NoError) return error;
                        }

                        // In the update path, `parent` is filled from the merged incoming row, and
                        // the method returns here without the read-back at the end.
                        GetValues(row);
                        return error;
                }
            }
            else if (parent.IsNewClient)
            {
                // There is no single source row, but a new client still needs an IsDefault row, so
                // one is built from the current `parent` values.
                parent.isUpdateDefaults = true;
                TzDataRow row = new TzDataRow(TzTable.IsDefault);

                // For a new client, `SetValues` leaves the payment types and budget period unset
                // (-1), so `OnCheckRow` then fills them from `parent`'s defaults.
                SetValues(row);

                if ((error = OnCheckRow(row)) != TzCommandError.NoError) return error;
                if ((error = OnImportRow(row)) != TzCommandError.NoError) return error;
            }

            // Reached after an insert, or when nothing was imported. It reads the stored row back
            // so `parent` reflects what the database holds.
            dtResult = null;
            if ((error = parent.FindData(ref dtResult, TzTable.IsDefault, enumClientFID, null, null)) != TzCommandError.NoError)
                return error;

            // With no stored row, `parent` keeps its current values.
            if (dtResult.Rows.Count > 0)
                GetValues(dtResult.Rows[0]);
            return error;
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError postResult = TzCommandError.NoError;
            dbm.Table = TableEnum;
            // Only the primary key is selected, because the query just needs a row count for this
            // client.
            dbm.SelFlt = dbm.SelFlt.Empty | pKeyEnum;
            dbm.Criteria.Add(enumClientFID, TzSQLOperator.Equal, parent.clientID);
            int countResult;
            if ((postResult = dbm.dbCount(out countResult)) != TzCommandError.NoError)
                return postResult;

            // No row exists for the client, so one is built from `parent` with the client id set,
            // and imported before the base post-import runs.
            if (countResult == 0)
            {
                TzDataRow row = new TzDataRow(TableEnum);
                row[enumClientFID].Value = parent.clientID;
                SetValues(row);
                if ((postResult = ImportRow(row, false)) != TzCommandError.NoError)
                    return postResult;

            }
            return base.PostImport();

        }

        internal override TzCommandError Export()
        {
            // A client id of -1 means there is no client to read. A row with preset ids and all
            // counters at 1 is written to the output instead of the table contents.
            if (parent.clientID == -1)
            {
                TzDataRow row = new TzDataRow(TableEnum);

                row[TzIsDefaultFilter.CountryFID].Value = 1;
                row[TzIsDefaultFilter.CurrencyFID].Value = 1;
                row[TzIsDefaultFilter.LanguageFID].Value = 1;
                row[TzIsDefaultFilter.CreditPaymentTypeFID].Value = 1;
                row[TzIsDefaultFilter.DebitPaymentTypeFID].Value = 5;
                row[TzIsDefaultFilter.BudgetPeriodFID].Value = 2;
                row[TzIsDefaultFilter.LastPartyNum].Value = 1;
                row[TzIsDefaultFilter.LastPurchaseInvoiceNum].Value = 1;
                row[TzIsDefaultFilter.LastSalesInvoiceNum].Value = 1;
                row[TzIsDefaultFilter.LastReminderNum].Value = 1;

                // Only the primary part of the row is exported, as a new table in `DS_OUT`.
                DS_OUT.Tables.Add(row.ExportPrimaryToDataTable());

                return TzCommandError.NoError;
            }

            return base.Export();
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            // Applies only when not local, and only when both payment terms are unset (-1) while
            // the field read through `TzIsDefaultFrnFilter.DebtorWriteOffAccountFID` is set. In
            // that case both terms take that field's value.
            if (!parent.IsLocal)
                if (row[TzIsDefaultFrnFilter.DebtorWriteOffAccountFID].IntValue != -1 &&
                    row[TzIsDefaultFilter.DebtorPaymentTerm].IntValue == -1 &&
                    row[TzIsDefaultFilter.CreditorPaymentTerm].IntValue == -1)
                {
                    row[TzIsDefaultFilter.DebtorPaymentTerm].Value =
                        row[TzIsDefaultFrnFilter.DebtorWriteOffAccountFID].IntValue;
                    row[TzIsDefaultFilter.CreditorPaymentTerm].Value =
                        row[TzIsDefaultFrnFilter.DebtorWriteOffAccountFID].IntValue;
                }

            // Here -1 means unset. The debit type, credit type and budget period then take the
            // defaults held on `parent`.
            if (row[TzIsDefaultFilter.DebitPaymentTypeFID].IntValue == -1)
                row[TzIsDefaultFilter.DebitPaymentTypeFID].Value = parent.defDebitPaymentTypeFID;

            if (row[TzIsDefaultFilter.CreditPaymentTypeFID].IntValue == -1)
                row[TzIsDefaultFilter.CreditPaymentTypeFID].Value = parent.defCreditPaymentTypeFID;

            if (row[TzIsDefaultFilter.BudgetPeriodFID].IntValue == -1)
                row[TzIsDefaultFilter.BudgetPeriodFID].Value = parent.defBudgetPeriodFID;

            // When there is no party country default in IsDefault table, we put the company country here.
            if (row[TzIsDefaultFilter.PartyCountryFID].IntValue == -1)
                row[TzIsDefaultFilter.PartyCountryFID].Value = row[TzIsDefaultFilter.CountryFID].Value;

            // When there is no party language default in IsDefault table, we put the company language here.
            if (row[TzIsDefaultFilter.PartyLanguageFID].IntValue == -1)
                row[TzIsDefaultFilter.PartyLanguageFID].Value = row[TzIsDefaultFilter.LanguageFID].Value;

            // Saves the debtor party id on this manager, then sets the row's field to -1 so the
            // value is not stored with the row.
            DefDebtorPartyFID = row[TzIsDefaultFilter.DebtorAccountPartyFID].IntValue;
            row[TzIsDefaultFilter.DebtorAccountPartyFID].Value = -1;

            // Runs after the -1 fill above, so even a default taken from `parent` is replaced by
            // the `PartyHelper` default if the payment method is not supported.
            if (!PaymentTypeHelper.IsPaymethodSupported((TzPaymentType)row[TzIsDefaultFilter.DebitPaymentTypeFID].IntValue))
            {
                row[TzIsDefaultFilter.DebitPaymentTypeFID].Value = PartyHelper.DefDebitPaytype;
            }

            if (!PaymentTypeHelper.IsPaymethodSupported((TzPaymentType)row[TzIsDefaultFilter.CreditPaymentTypeFID].IntValue))
            {
                row[TzIsDefaultFilter.CreditPaymentTypeFID].Value = PartyHelper.DefCreditPaytype;
            }

            // The base check still runs on the row after all these changes and decides the
            // returned error.
            return base.OnCheckRow(row);
        }

        /// <summary>
        /// Copies the row into `parent`. The payment types and budget period are copied only for
        /// existing clients, and the id defaults only when the row has them assigned, so a missing
        /// field leaves `parent`'s value as it was.
        /// </summary>
        private void GetValues(TzDataRow row)
        {
            if (!parent.IsNewClient)
            {
                parent.defDebitPaymentTypeFID = row[TzIsDefaultFilter.DebitPaymentTypeFID].IntValue;
                parent.defCreditPaymentTypeFID = row[TzIsDefaultFilter.CreditPaymentTypeFID].IntValue;
                parent.defBudgetPeriodFID = row[TzIsDefaultFilter.BudgetPeriodFID].IntValue;
            }

            if (row[TzIsDefaultFilter.BankAccountFID].Assigned)
                parent.defBankAccountFID = row[TzIsDefaultFilter.BankAccountFID].IntValue;

            if (row[TzIsDefaultFilter.CountryFID].Assigned)
                parent.defCountryFID = row[TzIsDefaultFilter.CountryFID].IntValue;

            if (row[TzIsDefaultFilter.CurrencyFID].Assigned)
                parent.defCurrencyFID = row[TzIsDefaultFilter.CurrencyFID].IntValue;

            if (row[TzIsDefaultFilter.LanguageFID].Assigned)
                parent.defLanguageFID = row[TzIsDefaultFilter.LanguageFID].IntValue;

            if (row[TzIsDefaultFilter.DebtorPaymentTerm].Assigned)
                parent.defDebtorPaymentTermFID = row[TzIsDefaultFilter.DebtorPaymentTerm].IntValue;

            if (row[TzIsDefaultFilter.CreditorPaymentTerm].Assigned)
                parent.defCreditorPaymentTermFID = row[TzIsDefaultFilter.CreditorPaymentTerm].IntValue;

            if (row[TzIsDefaultFilter.PartyCountryFID].Assigned)
                parent.defPartyCountryFID = row[TzIsDefaultFilter.PartyCountryFID].IntValue;

            if (row[TzIsDefaultFilter.PartyLanguageFID].Assigned)
                parent.defPartyLanguageFID = row[TzIsDefaultFilter.PartyLanguageFID].IntValue;

            if (row[TzIsDefaultFilter.FeeAccountFID].Assigned)
                parent.defFeeAccountFID = row[TzIsDefaultFilter.FeeAccountFID].IntValue;

            if (row[TzIsDefaultFilter.DebtorAccountFID].Assigned)
                parent.defDebtorAccountFID = row[TzIsDefaultFilter.DebtorAccountFID].IntValue;

            if (row[TzIsDefaultFilter.CreditorAccountFID].Assigned)
                parent.defCreditorAccountFID = row[TzIsDefaultFilter.CreditorAccountFID].IntValue;

            if (row[TzIsDefaultFilter.DebtorDiscountAccountFID].Assigned)
                parent.defDebtorDiscountAccountFID = row[TzIsDefaultFilter.DebtorDiscountAccountFID].IntValue;

            if (row[TzIsDefaultFilter.CreditorDiscountAccountFID].Assigned)
                parent.defCreditorDiscountAccountFID = row[TzIsDefaultFilter.CreditorDiscountAccountFID].IntValue;

            if (row[TzIsDefaultFilter.DebtorWriteOffAccountFID].Assigned)
                parent.defDebtorWriteOffAccountFID = row[TzIsDefaultFilter.DebtorWriteOffAccountFID].IntValue;

            if (row[TzIsDefaultFilter.CreditorWriteOffAccountFID].Assigned)
                parent.defCreditorWriteOffAccountFID = row[TzIsDefaultFilter.CreditorWriteOffAccountFID].IntValue;

            if (row[TzIsDefaultFilter.RoundDifferenceAccountFID].Assigned)
                parent.defRoundDifferenceAccountFID = row[TzIsDefaultFilter.RoundDifferenceAccountFID].IntValue;

            if (row[TzIsDefaultFilter.ShippingAccountFID].Assigned)
                parent.defShippingAccountFID = row[TzIsDefaultFilter.ShippingAccountFID].IntValue;

            if (row[TzIsDefaultFilter.ChargeAccountFID].Assigned)
                parent.defChargeAccountFID = row[TzIsDefaultFilter.ChargeAccountFID].IntValue;

            if (row[TzIsDefaultFilter.DiscountAccountFID].Assigned)
                parent.defDiscountAccountFID = row[TzIsDefaultFilter.DiscountAccountFID].IntValue;

            if (row[TzIsDefaultFilter.AccrualAccountFID].Assigned)
                parent.defAccrualAccountFID = row[TzIsDefaultFilter.AccrualAccountFID].IntValue;

            if (row[TzIsDefaultFilter.DeferralAccountFID].Assigned)
                parent.defDeferralAccountFID = row[TzIsDefaultFilter.DeferralAccountFID].IntValue;

            if (row[TzIsDefaultFilter.CashAccountFID].Assigned)
                parent.defCashAccountFID = row[TzIsDefaultFilter.CashAccountFID].IntValue;

            if (row[TzIsDefaultFilter.CostAccountFID].Assigned)
                parent.defCostAccountFID = row[TzIsDefaultFilter.CostAccountFID].IntValue;

            if (row[TzIsDefaultFilter.RevenueAccountFID].Assigned)
                parent.defRevenueAccountFID = row[TzIsDefaultFilter.RevenueAccountFID].IntValue;

            if (row[TzIsDefaultFilter.RepLanguageFID].Assigned)
                parent.defRepLanguageFID = row[TzIsDefaultFilter.RepLanguageFID].IntValue;

            // The flags and counters have no assigned check and are always overwritten, so an
            // empty field still replaces `parent`'s value with whatever the row holds.
            parent.updateDailyRate = row[TzIsDefaultFilter.UpdateRates].BooleanValue;
            parent.controlMDISO = row[TzIsDefaultFilter.ControlMDISO].BooleanValue;

            parent.currPartyNum = row[TzIsDefaultFilter.LastPartyNum].IntValue;
            parent.currPurchaseInvoiceNum = row[TzIsDefaultFilter.LastPurchaseInvoiceNum].IntValue;
            parent.currSalesInvoiceNum = row[TzIsDefaultFilter.LastSalesInvoiceNum].IntValue;
            // The free-form invoice numbers are strings, trimmed as they are read, unlike the
            // integer counters around them.
            parent.currPurchaseInvoiceFreeNum = row[TzIsDefaultFilter.FreePurchaseInvoiceNum].StringTrimValue;
            parent.currSalesInvoiceFreeNum = row[TzIsDefaultFilter.FreeSalesInvoiceNum].StringTrimValue;
            parent.currReminderNum = row[TzIsDefaultFilter.LastReminderNum].IntValue;
        }

        /// <summary>
        /// The mirror of `GetValues`, building a row from `parent`. Except for the three fields
        /// skipped for new clients, every value is written, including any that are still -1.
        /// </summary>
        private void SetValues(TzDataRow row)
        {
            if (!parent.IsNewClient)
            {
                row[TzIsDefaultFilter.DebitPaymentTypeFID].Value = parent.defDebitPaymentTypeFID;
                row[TzIsDefaultFilter.CreditPaymentTypeFID].Value = parent.defCreditPaymentTypeFID;
                row[TzIsDefaultFilter.BudgetPeriodFID].Value = parent.defBudgetPeriodFID;
            }

            row[TzIsDefaultFilter.BankAccountFID].Value = parent.defBankAccountFID;
            row[TzIsDefaultFilter.CountryFID].Value = parent.defCountryFID;
            row[TzIsDefaultFilter.CurrencyFID].Value = parent.defCurrencyFID;
            row[TzIsDefaultFilter.LanguageFID].Value = parent.defLanguageFID;
            row[TzIsDefaultFilter.DebtorPaymentTerm].Value = parent.defDebtorPaymentTermFID;
            row[TzIsDefaultFilter.CreditorPaymentTerm].Value = parent.defCreditorPaymentTermFID;
            row[TzIsDefaultFilter.PartyCountryFID].Value = parent.defPartyCountryFID;
            row[TzIsDefaultFilter.PartyLanguageFID].Value = parent.defPartyLanguageFID;
            row[TzIsDefaultFilter.FeeAccountFID].Value = parent.defFeeAccountFID;
            row[TzIsDefaultFilter.DebtorAccountFID].Value = parent.defDebtorAccountFID;
            row[TzIsDefaultFilter.CreditorAccountFID].Value = parent.defCreditorAccountFID;
            row[TzIsDefaultFilter.DebtorDiscountAccountFID].Value = parent.defDebtorDiscountAccountFID;
            row[TzIsDefaultFilter.CreditorDiscountAccountFID].Value = parent.defCreditorDiscountAccountFID;
            row[TzIsDefaultFilter.DebtorWriteOffAccountFID].Value = parent.defDebtorWriteOffAccountFID;
            row[TzIsDefaultFilter.CreditorWriteOffAccountFID].Value = parent.defCreditorWriteOffAccountFID;
            row[TzIsDefaultFilter.RoundDifferenceAccountFID].Value = parent.defRoundDifferenceAccountFID;
            row[TzIsDefaultFilter.ShippingAccountFID].Value = parent.defShippingAccountFID;
            row[TzIsDefaultFilter.ChargeAccountFID].Value = parent.defChargeAccountFID;
            row[TzIsDefaultFilter.DiscountAccountFID].Value = parent.defDiscountAccountFID;

            row[TzIsDefaultFilter.AccrualAccountFID].Value = parent.defAccrualAccountFID;
            row[TzIsDefaultFilter.DeferralAccountFID].Value = parent.defDeferralAccountFID;

            row[TzIsDefaultFilter.CashAccountFID].Value = parent.defCashAccountFID;
            row[TzIsDefaultFilter.CostAccountFID].Value = parent.defCostAccountFID;
            row[TzIsDefaultFilter.RevenueAccountFID].Value = parent.defRevenueAccountFID;
            row[TzIsDefaultFilter.RepLanguageFID].Value = parent.defRepLanguageFID;
            row[TzIsDefaultFilter.LastPartyNum].Value = parent.currPartyNum;
            row[TzIsDefaultFilter.LastPurchaseInvoiceNum].Value = parent.currPurchaseInvoiceNum;
            row[TzIsDefaultFilter.LastSalesInvoiceNum].Value = parent.currSalesInvoiceNum;
            row[TzIsDefaultFilter.FreePurchaseInvoiceNum].Value = parent.currPurchaseInvoiceFreeNum;
            row[TzIsDefaultFilter.FreeSalesInvoiceNum].Value = parent.currSalesInvoiceFreeNum;
            row[TzIsDefaultFilter.LastReminderNum].Value = parent.currReminderNum;
        }

        /// <summary>
        /// Loads the stored defaults into `parent` for the current client. With client id -1 it
        /// does nothing and returns `NoError`.
        /// </summary>
        internal TzCommandError GetDefaults()
        {
            TzCommandError result = TzCommandError.NoError;

            if (parent.clientID != -1)
            {
                dbm.Table = TableEnum;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(enumClientFID, TzSQLOperator.Equal, parent.clientID, true);

                TzDataTable tbl = null;

                if ((result = dbm.dbSelect(out tbl)) != TzCommandError.NoError) return result;

                // Anything other than exactly one stored row is treated as an error, and `parent`
                // is left unchanged.
                if (tbl.Rows.Count != 1) return TzCommandError.ProgramError;

                GetValues(tbl.Rows[0]);
            }

            return result;
        }

        /// <summary>
        /// Stays -1 until `OnCheckRow` stores the debtor party id it removes from the row.
        /// </summary>
        internal int DefDebtorPartyFID = -1;
    }
}
