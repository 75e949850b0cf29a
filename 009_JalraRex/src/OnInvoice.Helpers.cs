/*
 * Matches, builds and names payment terms, attaches accounts to postings, looks up QR pay methods
 * for an IBAN, and deletes an invoice along with its dependent records. Every method is static and
 * works either on in-memory rows or through TzDBManager queries. GeneratePayterm builds a new term
 * from (days, percent) conditions, AreSamePaytermDetails checks conditions against a stored term,
 * and CheckPaytermCode makes a term's name unique among the client's terms. The database helpers
 * return a TzCommandError and stop at the first result that is not IsOk. DeleteInvoiceByID works
 * in a fixed order: the transaction, recurrence records, the linked document, the invoice row,
 * reminders and finally the default cycle counter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System;
using TelbeNix;
using ZenveRa;
using IxtaVik;
using System.Linq;
using DradeRia.Types;

namespace JalraRex
{
    internal partial class OnInvoice : SQLTransaction
    {
        /// <summary>
        /// Decides whether the requested (days, percent) conditions equal a stored payment term's
        /// detail rows together with the term's own net payment days. Returns false when no
        /// conditions are given.
        /// </summary>
        private static bool AreSamePaytermDetails((int days, decimal percent)[] conditions, TzDataRow[] paytermDetails, TzDataRow drPayterm)
        {
            if (conditions.Length == 0)
            {
                return false;
            }


            // Both sides are sorted by days so they can be compared pair by pair; detail rows with
            // zero or negative days are left out.
            var conditionsSorted = conditions.OrderBy(c => c.days).ToList();
            var paytermDetailsSorted = paytermDetails.Where(dr => dr[TzPayTermDetailFilter.NetPaymentDays].IntValue > 0).Select(dr => (days: dr[TzPayTermDetailFilter.NetPaymentDays].IntValue, percent: dr[TzPayTermDetailFilter.Percentage].DecimalValue)).OrderBy(c => c.days).ToList();

            if (conditionsSorted.Count != paytermDetailsSorted.Count)
            {
                // When counts differ, the conditions may end in a net condition (percent 0), which
                // a stored term keeps only in its NetPaymentDays field, because GeneratePayterm
                // adds no detail row for zero percent. Example: conditions (10, 2) and (30, 0),
                // one detail (10, 2), term net days 30: (30, 0) is appended and both lists then
                // match.
                var netCondition = conditionsSorted.Last();
                if(netCondition.percent == 0)
                {
                    if(paytermDetailsSorted.Count == 0 || paytermDetailsSorted.Last().percent != 0)
                    {
                        paytermDetailsSorted.Add((days: drPayterm[TzPayTermFilter.NetPaymentDays].IntValue, percent: 0));
                    }
                }

                // If the counts still differ, for example two discount conditions against one
                // stored detail, the terms are not the same.
                if (conditionsSorted.Count != paytermDetailsSorted.Count)
                {
                    return false;
                }
            }

            // Both lists now have the same length and order, so the day count and percent must be
            // equal at every position.
            for (int i = 0; i < conditionsSorted.Count; i++)
            {
                var condition = conditionsSorted[i];
                var paymentDetail = paytermDetailsSorted[i];
                if (condition.days != paymentDetail.days || condition.percent != paymentDetail.percent)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a new, unsaved payment term row and its detail table from the conditions. Only
        /// conditions with a non-zero percent become detail rows; a zero-percent condition appears
        /// only in the name, the description and the net payment days.
        /// </summary>
        private static void GeneratePayterm(IEnumerable<(int days, decimal percent)> conditions, out TzDataRow drPayterm, out TzDataTable dtPaytermDetails)
        {
            dtPaytermDetails = new TzDataTable(TzTable.PayTermDetail);
            drPayterm = new TzPayTermDataRow();
            int netPaymentDays = 0;
            string name = string.Empty;
            string description = string.Empty;
            // Sorting by days leaves netPaymentDays at the largest day count once the loop ends.
            var conditionsSorted = conditions.OrderBy(c => c.days).ToList();
            foreach (var payConditionItem in conditionsSorted)
            {
                var drPaytermDetail = dtPaytermDetails.NewRow();
                drPaytermDetail[TzPayTermDetailFilter.NetPaymentDays].Value = payConditionItem.days;
                drPaytermDetail[TzPayTermDetailFilter.Percentage].Value = payConditionItem.percent;
                netPaymentDays = payConditionItem.days;
                // The name collects only the day counts of net conditions, or the day count of the
                // single condition when there is just one.
                if (payConditionItem.percent == 0 || conditionsSorted.Count == 1)
                {
                    name += string.Format("{0}{1}", payConditionItem.days, TzLocalization.Localize("ID_PAYTERM_DAYS_ABBR"));
                }

                // The description lists every condition, comma separated; (10, 2) and (30, 0) give
                // "10 <days> 2%, 30 <days> <net>" using the localized texts.
                description += (description == string.Empty ? string.Empty : ", ") + string.Format("{0} {1} {2}", payConditionItem.days, TzLocalization.Localize("ID_PAYTERM_DAYS"), payConditionItem.percent != 0 ? (payConditionItem.percent + "%") : TzLocalization.Localize("ID_PAYTERM_NET"));

                // A row is created for each condition but is added to the table only when its
                // percent is not zero.
                if (payConditionItem.percent != 0)
                {
                    dtPaytermDetails.Rows.Add(drPaytermDetail);
                }
            }

            if (name.Length > 6)
            {
                name = name.Substring(6);
            }

            // With no conditions, net days stay 0 and the name and description stay empty.
            drPayterm[TzPayTermFilter.NetPaymentDays].Value = netPaymentDays;
            drPayterm[TzPayTermFilter.Name].Value = name;
            drPayterm[TzPayTermFilter.Description].Value = description;
        }

        /// <summary>
        /// Gives drPayterm a Name not yet used by the client's stored terms, changing the row in
        /// place. Returns the select error if loading the names fails.
        /// </summary>
        private static TzCommandError CheckPaytermCode(TzNetClient TZ_CI, TzDataRow drPayterm)
        {
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            dbManager.Table = TzTable.PayTerm;

            dbManager.SelFlt = dbManager.SelFlt.Empty | TzPayTermFilter.Name;
            dbManager.AddCriteria(TzPayTermFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

            TzCommandError error;
            TzDataTable dtPayterms;
            error = dbManager.dbSelect(out dtPayterms);
            if (error != IsOk)
            {
                return error;
            }

            string code = drPayterm[TzPayTermFilter.Name].StringValue;
            // The set ignores case, so "30T" and "30t" count as the same name.
            var HashedPaytermNames = new HashSet<string>(dtPayterms.Rows.Select(dr => dr[TzPayTermFilter.Name].StringValue), StringComparer.OrdinalIgnoreCase);
            if (!HashedPaytermNames.Contains(code))
            {
                return IsOk;
            }

            // Suffixes are tried from .1 upward on the original code until one is free; with "30T"
            // and "30T.1" taken, the name becomes "30T.2".
            string newCode = code + ".1";
            int index = 2;

            while (HashedPaytermNames.Contains(newCode))
            {
                newCode = code + "." + index;
                index++;
            }

            drPayterm[TzPayTermFilter.Name].Value = newCode;
            return IsOk;
        }

        /// <summary>
        /// Finds the row with accountId among accounts and hands its wrapper to posting.SetAccount,
        /// or null when no row matches; SetAccount is called in both cases. The return value tells
        /// the caller whether the account was found.
        /// </summary>
        private static bool FillAccount(TzPostingDataRow posting, TzDataTable accounts, int accountId, bool setVAT = false)
        {
            TzDataRow drAccount = accounts.Rows.FirstOrDefault(a => a.ID == accountId);
            TzAccountDataRow account = drAccount == null ? null : new TzAccountDataRow(drAccount);
            posting.SetAccount(account, setVAT);
            return account != null;
        }

        // GetInvoicePaymentPostings: in dieses Schema gebracht nach JalraRex/code/BLL/OnInvoice.cs verschoben (im Build)

        private static TzCommandError GetQrCodePaymethods(TzNetClient TZ_CI, string iban, string currencyCode, int partyNum, out DataTable dtPayMethod)
        {
            // Loads the client's QR pay methods with transport layer Other for the fiscal year,
            // filtered by party unless partyNum is -1 and by currency unless currencyCode is null
            // or empty, and returns in dtPayMethod only those whose account number matches iban.
            TzCommandError error = IsOk;

            TzDBManager m_db = new TzDBManager(TZ_CI);
            m_db.Table = TzTable.PayMethod;
            m_db.SelFlt = m_db.SelFlt.All;
            m_db.FrnFlt = TzFilter.EmptyFilter
                        | TzPayMethodFrnFilter.AccountName
                        | TzPayMethodFrnFilter.Bic
                        | TzPayMethodFrnFilter.Name
                        | TzPayMethodFrnFilter.CurrencyCode
                        | TzPayMethodFrnFilter.BankAddress
                        | TzPayMethodFrnFilter.Country
                        | TzPayMethodFrnFilter.CardOwner
                        | TzPayMethodFrnFilter.BankName
                        | TzPayMethodFrnFilter.SectionName
                        | TzPayMethodFrnFilter.SectionText;

            m_db.Criteria.Add(TzPayMethodFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            m_db.Criteria.Add(TzPayMethodFilter.AccountConnection, TzSQLOperator.Equal, (int)PayMethodAccountConnection.Qr);
            m_db.Criteria.Add(TzPayMethodFilter.TransportLayer, TzSQLOperator.Equal, (int)IBANTransportLayerTypes.Other);
            if (partyNum != -1)
            {
                m_db.Criteria.Add(TzPayMethodFrnFilter.PartyNum, TzSQLOperator.Equal, partyNum);
            }
            if (!String.IsNullOrEmpty(currencyCode))
            {
                m_db.Criteria.Add(TzPayMethodFrnFilter.CurrencyCode, TzSQLOperator.Equal, currencyCode);
            }
            m_db.Order.Add(TzPayMethodFilter.IsDefault);

            m_db.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

            error = m_db.dbSelect(out dtPayMethod);
            if (error != IsOk) return error;

            if (dtPayMethod.Rows.Count > 0)
            {
                // Enumerable sorting is stable, so the second sort makes isDefault descending the
                // main key and keeps partyFID ascending among rows with the same isDefault;
                // default methods come first. The IBAN is compared with EqualNoCase.
                var orderedRows = dtPayMethod.AsEnumerable()
                                    .Where(p => p["accountNum"].ToString().EqualNoCase(iban))
                                    .OrderBy(p => (int)(p["partyFID"]))
                                    .OrderByDescending(p => (int)(p["isDefault"]));

                // Clone copies the schema without rows, and the sorted matches are imported into
                // it, replacing the loaded table. If nothing matches, an empty table is returned;
                // if the query found no rows, the loaded table is returned as is.
                dtPayMethod = dtPayMethod.Clone();
                foreach (DataRow row in orderedRows.ToArray())
                {
                    dtPayMethod.ImportRow(row);
                }
            }

            return IsOk;
        }

        /// <summary>
        /// Deletes an invoice and cleans up what depends on it. With deletePhisically the invoice
        /// row is removed, otherwise it is flagged as deleted with user and time. Returns a code
        /// other than IsOk as soon as a step fails or the caller has to decide something.
        /// </summary>
        internal static TzCommandError DeleteInvoiceByID(TzNetClient TZ_CI, int clientID, Guid guidInvoiceID, bool deletePhisically = false, bool withWarning = false)
        {
            // The transaction is deleted through OnAT first; the invoice is looked up only after
            // that succeeds.
            TzCommandError error = OnAT.DeleteTransactionByID(TZ_CI, clientID, guidInvoiceID, deletePhisically);
            if (error != IsOk) { return error; }

            TzDBManager m_db = new TzDBManager(TZ_CI);
            TzDataTable dt_db = null;

            m_db.Table = TzTable.Invoice;
            m_db.SelFlt = m_db.SelFlt.All;
            m_db.FrnFlt = m_db.FrnFlt.Empty;
            m_db.Criteria.Add(TzInvoiceFilter.GID, TzSQLOperator.Equal, guidInvoiceID);
            m_db.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, clientID);
            error = m_db.dbSelect(out dt_db);
            // An invoice not found for this client ends the call with IsOk and no further steps.
            if (error != IsOk || dt_db.Rows.Count == 0) { return error; }

            DataTable dtSettings = TZ_CI.ds_in.Tables["Settings"];
            // delLinkedDoc comes from the request's Settings table and stays null when the table
            // has no rows, lacks the column, or holds no bool; null means the caller has not yet
            // said whether linked documents should be removed.
            bool? linkedDocumentDelete = (dtSettings != null && dtSettings.Rows.Count > 0 && dtSettings.Columns.Contains("delLinkedDoc")) ?
                dtSettings.Rows[0]["delLinkedDoc"] as bool? : null;

            TzDataRow drRow = dt_db.Rows[0];
            bool isDeleted = drRow[TzInvoiceFilter.Deleted].BooleanValue;
            bool attachment = drRow[TzInvoiceFilter.Attachment].BooleanValue;
            int cycleID = drRow[TzInvoiceFilter.CycleID].IntValue;
            // These values are read before the invoice is changed below; isDeleted shows whether
            // the invoice was already flagged, which skips the document and cycle steps.
            TzPersonRole type = (TzPersonRole)drRow[TzInvoiceFilter.Type].IntValue;

            m_db.Table = TzTable.RecurrentPosting;
            m_db.SelFlt = m_db.SelFlt.Empty | TzRecurrentPostingFilter.TransactionLinkFID;
            m_db.Criteria.Add(TzRecurrentPostingFilter.Transaction, TzSQLOperator.Equal, guidInvoiceID);

            DataTable dtRepetitivePostings;
            // Collects the distinct recurrence link IDs of postings that refer to this invoice.
            error = m_db.dbSelectDistinct(out dtRepetitivePostings);
            if (error != IsOk) { return error; }

            if (dtRepetitivePostings.Rows.Count > 0)
            {
                // With withWarning, returns TransactionOrderRepetitiveLink before any recurrence
                // record is removed, so the caller can confirm first.
                if (withWarning)
                {
                    return TransactionOrderRepetitiveLink;
                }

                m_db.Table = TzTable.RecurrentPosting;
                // The same ID list removes the recurrent postings, then recurrent transactions
                // with a matching GID, then links whose pattern is one of those IDs.
                m_db.Criteria.Add(TzRecurrentPostingFilter.TransactionLinkFID, TzSQLOperator.In, TableColumnToArray(dtRepetitivePostings, TzRecurrentPostingFilter.TransactionLinkFID));
                error = m_db.dbDelete();
                if (error != IsOk) { return error; }

                m_db.Table = TzTable.RecurrentTransaction;
                m_db.Criteria.Add(TzRecurrentTransactionFilter.GID, TzSQLOperator.In, TableColumnToArray(dtRepetitivePostings, TzRecurrentPostingFilter.TransactionLinkFID));
                error = m_db.dbDelete();
                if (error != IsOk) { return error; }

                m_db.Table = TzTable.RecurrentTransactionLink;
                m_db.Criteria.Add(TzRecurrentTransactionLinkFilter.TransactionPtrn, TzSQLOperator.In, TableColumnToArray(dtRepetitivePostings, TzRecurrentPostingFilter.TransactionLinkFID));
                error = m_db.dbDelete();
                if (error != IsOk) { return error; }
            }

            if (attachment && !isDeleted)
            {
                bool linkedDocumentExists;
                error = OnTransactionFileManager.IsLinkedDocumentExists(TZ_CI, guidInvoiceID, guidInvoiceID, out linkedDocumentExists);
                if (error != IsOk) return error;

                // With no answer in the settings and an existing document, MsgQuestionDelDocExists
                // is returned so the caller can ask. An answer of true deletes the document; false
                // calls LinkTransactionDocument instead.
                if (!linkedDocumentDelete.HasValue)
                {
                    if (linkedDocumentExists)
                    {
                        return MsgQuestionDelDocExists;
                    }
                }
                else if (linkedDocumentExists)
                {
                    if (linkedDocumentDelete.Value)
                    {
                        error = OnTransactionFileManager.DeleteLinkedDocument(TZ_CI, guidInvoiceID, guidInvoiceID);
                    }
                    else
                    {
                        error = OnTransactionFileManager.LinkTransactionDocument(TZ_CI, guidInvoiceID, guidInvoiceID, true, null, null, true);
                    }

                    if (error != IsOk) return error;
                }
            }

            if (deletePhisically)
            {
                m_db.Table = TzTable.Invoice;
                m_db.Criteria.Add(TzInvoiceFilter.GID, TzSQLOperator.Equal, guidInvoiceID);
                error = m_db.dbDelete();
                if (error != IsOk) { return error; }
            }
            else
            {
                m_db.Table = TzTable.Invoice;
                // The soft delete writes only the three columns named in UpdFlt.
                m_db.DataRow[TzInvoiceFilter.Deleted].Value = true;
                m_db.DataRow[TzInvoiceFilter.DeletedByUserFID].Value = TZ_CI.UserID;
                m_db.DataRow[TzInvoiceFilter.DeleteDate].Value = DateTime.Now;
                m_db.UpdFlt = m_db.UpdFlt.Empty | TzInvoiceFilter.Deleted | TzInvoiceFilter.DeletedByUserFID | TzInvoiceFilter.DeleteDate;
                m_db.Criteria.Add(TzInvoiceFilter.GID, TzSQLOperator.Equal, guidInvoiceID);
                error = m_db.dbUpdate();
                if (error != IsOk) { return error; }
            }

            //REMINDERS deletion logic
            DataTable dt_ReminderDetail = null;
            m_db.Table = TzTable.ReminderDetail;
            m_db.SelFlt = m_db.SelFlt.All;
            m_db.Criteria.Add(TzReminderDetailFilter.Transaction, TzSQLOperator.Equal, guidInvoiceID);
            error = m_db.dbSelect(out dt_ReminderDetail);
            if (error != IsOk) { return error; }

            // The hashtable keeps each reminderFID once, so a reminder with several detail rows
            // for this invoice is handled once.
            Hashtable ht_reminderFIDs = new Hashtable();
            foreach (DataRow drReminderDetail in dt_ReminderDetail.Rows)
            {
                if (!ht_reminderFIDs.ContainsKey((Guid)drReminderDetail["reminderFID"]))
                {
                    ht_reminderFIDs.Add((Guid)drReminderDetail["reminderFID"], drReminderDetail);

                    // The manager is reset before each statement inside this loop.
                    m_db.Reset();
                    m_db.Table = TzTable.ReminderDetail;
                    m_db.Criteria.Add(TzReminderDetailFilter.Transaction, TzSQLOperator.Equal, guidInvoiceID);
                    m_db.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, (Guid)drReminderDetail["reminderFID"]);
                    // This invoice's details are removed from the reminder, then its remaining
                    // details are counted; the reminder itself is deleted only when none remain,
                    // so reminders that also cover other invoices stay.
                    error = m_db.dbDelete();
                    if (error != IsOk) { return error; }

                    DataTable dt_AllreminderDetails = null;
                    m_db.Reset();
                    m_db.Table = TzTable.ReminderDetail;
                    m_db.SelFlt = m_db.SelFlt.All;
                    m_db.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, (Guid)drReminderDetail["reminderFID"]);
                    error = m_db.dbSelect(out dt_AllreminderDetails);
                    if (error != IsOk) { return error; }

                    if (dt_AllreminderDetails.Rows.Count == 0)
                    {
                        m_db.Reset();
                        m_db.Table = TzTable.Reminder;
                        m_db.Criteria.Add(TzReminderFilter.GID, TzSQLOperator.Equal, (Guid)drReminderDetail["reminderFID"]);
                        error = m_db.dbDelete();
                        if (error != IsOk) { return error; }
                    }
                }
            }

            //CYCLE deletion logic
            if (!isDeleted)
            {
                // Runs only when the invoice was not already flagged as deleted. If the client's
                // default cash cycle (for suppliers) or sale cycle (for other types) equals
                // cycleID + 1, it is set back to cycleID. Example: invoice cycle 41 with counter
                // 42 sets the counter to 41; a counter of 43 finds no row and stays unchanged.
                int newCycleID = cycleID + 1;

                m_db.Table = TzTable.Cycle;
                m_db.SelFlt = m_db.SelFlt.Empty | TzIsDefaultFilter.GID;
                m_db.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

                if (type == TzPersonRole.Supplier)
                {
                    m_db.SelFlt = m_db.SelFlt | TzIsDefaultFilter.DefaultCashCycle;
                    m_db.Criteria.Add(TzIsDefaultFilter.DefaultCashCycle, TzSQLOperator.Equal, newCycleID);
                }
                else
                {
                    m_db.SelFlt = m_db.SelFlt | TzIsDefaultFilter.DefaultSaleCycle;
                    m_db.Criteria.Add(TzIsDefaultFilter.DefaultSaleCycle, TzSQLOperator.Equal, newCycleID);
                }

                TzDataTable dt_cycle = null;
                
                error = m_db.dbSelect(out dt_cycle);
                if (error != IsOk) { return error; }
                if (dt_cycle.Rows.Count > 0)
                {
                    // The ID of the first matching cycle row serves as the GID criterion for the
                    // update below.
                    int cycleAutoID = dt_cycle.Rows[0].ID;

                    m_db.Table = TzTable.Cycle;
                    if (type == TzPersonRole.Supplier)
                    {
                        m_db.UpdFlt = m_db.UpdFlt.Empty | TzIsDefaultFilter.DefaultCashCycle;
                        m_db.DataRow[TzIsDefaultFilter.DefaultCashCycle].Value = cycleID;
                    }
                    else
                    {
                        m_db.UpdFlt = m_db.UpdFlt.Empty | TzIsDefaultFilter.DefaultSaleCycle;
                        m_db.DataRow[TzIsDefaultFilter.DefaultSaleCycle].Value = cycleID;
                    }
                    m_db.Criteria.Add(TzIsDefaultFilter.GID, TzSQLOperator.Equal, cycleAutoID);
                    error = m_db.dbUpdate();
                    if (error != IsOk) { return error; }
                }
            }
            return IsOk;
        }
    }
}
