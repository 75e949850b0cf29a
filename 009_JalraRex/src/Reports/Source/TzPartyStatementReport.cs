/*
 * Builds an account statement per business partner, either payers or suppliers depending on the
 * PersonRole a subclass supplies. CreateFilter adds the filter columns and their defaults to
 * m_reportFilter and publishes the matching parties as a filter table. GetDataMember reads those
 * columns, selects the parties into m_dataMember, and loads their carry-forward balances per
 * currency as of dateFrom plus their postings inside the date range. It then writes an output
 * table that holds, for each party and currency, one carry-forward row followed by that currency's
 * postings with debit/credit columns and a running balance. Finally it links the output table to
 * the party rows through a shared partyRel column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using IxtaVik;
using IxtaVik.Interfaces;
using JalraRex.SqlQueries;

namespace JalraRex
{
   /// <summary>
   /// Basisklasse für den Kontoauszug nach Kunden.
   /// </summary>
   internal abstract class TzPartyStatementReport : TzReportBase
   {
      /// <summary>
      /// Die Rolle des Businesspartners.
      /// </summary>
      protected abstract TzPersonRole PersonRole { get; }

      /// <summary>
      /// Liefert den Haupt-Datensatz.
      /// </summary>
      internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
      {
         // With the defaults of -1 for both bounds this passes. A set lower bound with an unset
         // upper bound fails here, though: from 5 and to -1 gives -1 < 5, so the method returns
         // InvalidFilterRange.
         if ((int)FilterRow["partyNumTo"] < (int)FilterRow["partyNumFrom"])
            return TzCommandError.InvalidFilterRange;

         TzCommandError RetVal = TzCommandError.OK;
         // The authorized-only criterion applies only when the subclass turns UseAuthorizedFilter
         // on and the user has cleared inclNotAuthorized. Since inclNotAuthorized defaults to
         // true, the criterion is off unless changed.
         var showAuthorized = UseAuthorizedFilter && !(bool)m_reportFilter.Rows[0]["inclNotAuthorized"];

         // dateFrom is both the cut-off date for the carry-forward balances and the inclusive
         // start of the posting range. It is also the date shown on every carry-forward row.
         var DateFrom = (DateTime)m_reportFilter.Rows[0]["dateFrom"];
         var DateUntil = (DateTime)m_reportFilter.Rows[0]["dateUntil"];
         var includeEmpty = (bool)m_reportFilter.Rows[0]["includeEmpty"];
         var includeInactive = (bool)m_reportFilter.Rows[0]["includeInactive"];

         // The same manager runs three selects in turn: parties, then postings, then the client
         // default. Between selects only its Table, SelFlt and FrnFlt are changed.
         TzDBManager DBM_Main = new TzDBManager((IDBInfo)TZ_CI, (Enum)TzTable.Party);
         // Restricts the party select to the current client.
         DBM_Main.Criteria.Add((Enum)TzPartyFilter.ClientFID, TzSQLOperator.Equal, (object)TZ_CI.ClientID, true);

         TzDBDataViewManager tdbdvm = null;
         // The default data view is tried first. The fallbacks below run only when that call
         // fails.
         RetVal = TzDBDataViewManager.GetInstance(TZ_CI, ref tdbdvm);
         if (RetVal != TzCommandError.OK)
         {
            // The fallback uses the client's current view if it is a party, debtor or creditor
            // view. Otherwise it uses the DataViewType of this report.
            if (TZ_CI.CurrentView != null &&
               (TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.Party ||
               TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.Debtor ||
               TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.Creditor))
            {
               // A failure of the fallback ends the report with that error.
               RetVal = TzDBDataViewManager.GetInstance(TZ_CI, TZ_CI.CurrentView.DataViewEnum, false, ref tdbdvm);
               if (RetVal != TzCommandError.OK)
                  return RetVal;
            }
            else
            {
               RetVal = TzDBDataViewManager.GetInstance(TZ_CI, this.DataViewType, ref tdbdvm);
               if (RetVal != TzCommandError.OK)
                  return RetVal;
            }
         }

         // The chosen view fills the manager before the role and range criteria are added below.
         tdbdvm.FillDBManager(DBM_Main, false);

         // This localized text labels every carry-forward row in the output.
         string carryForwardText = TZ_CI.LocalizeString(35068, null);

         // Payer selects payers. Every other role, Supplier included, selects suppliers. In both
         // branches inactive partners drop out unless includeInactive is set.
         switch (PersonRole)
         {
            case TzPersonRole.Payer:
               DBM_Main.Criteria.Add((Enum)TzPartyFrnFilter.IsPayer, TzSQLOperator.Equal, true, true);
               if (!includeInactive)
                  DBM_Main.Criteria.Add((Enum)TzPartyFrnFilter.isInactivDebtor, TzSQLOperator.Equal, false, true);
               break;

            default:
               DBM_Main.Criteria.Add((Enum)TzPartyFrnFilter.IsSupplier, TzSQLOperator.Equal, true, true);
               if (!includeInactive)
                  DBM_Main.Criteria.Add((Enum)TzPartyFrnFilter.isInactivCreditor, TzSQLOperator.Equal, false, true);
               break;
         }

         // When ReportSettings carries partyFID and isTyped, the report is limited to that single
         // party. The party number range from the filter is then ignored.
         if (SQLTransaction.CheckOnOptionalInputValues(TZ_CI.ds_in, "ReportSettings", 1,
               new object[] { "partyFID", "System.Int32", "isTyped", "System.Boolean" }) == TzCommandError.OK)
         {
            int partyFID = (int)TZ_CI.ds_in.Tables["ReportSettings"].Rows[0]["partyFID"];
            // IsTyped is set only on this path; on the number-range path it is left unchanged.
            IsTyped = (bool)TZ_CI.ds_in.Tables["ReportSettings"].Rows[0]["isTyped"];

            DBM_Main.Criteria.Add((Enum)TzPartyFilter.PartyID, TzSQLOperator.Equal, partyFID, true);
         }
         else
         {
            // A bound of zero or less, such as the default -1, leaves that side of the number
            // range open.
            if ((int)FilterRow["partyNumFrom"] > 0)
               DBM_Main.Criteria.Add((Enum)TzPartyFilter.PartyNum, TzSQLOperator.GtE, (int)FilterRow["partyNumFrom"], true);
            if ((int)FilterRow["partyNumTo"] > 0)
               DBM_Main.Criteria.Add((Enum)TzPartyFilter.PartyNum, TzSQLOperator.LtE, (int)FilterRow["partyNumTo"], true);
         }

         // die Namen der Partei in diesem Schema: Kurzname, Name, Namenszeilen, freie Nummer (Suchnamen, Abteilung und
         // Bankkonto der Partei eines anderen Schemas gibt es hier nicht)
         DBM_Main.SelFlt = DBM_Main.SelFlt.Empty
                                 | TzPartyFilter.PartyID
                                 | TzPartyFilter.PartyNum
                                 | TzPartyFilter.ShortName
                                 | TzPartyFilter.FreePartyNum
                                 | TzPartyFilter.FirstName
                                 | TzPartyFilter.Name3
                                 | TzPartyFilter.CompanyName;
         DBM_Main.FrnFlt = DBM_Main.FrnFlt.Empty;

         // m_dataMember becomes the parent party table. Rows with no output may later be removed
         // from it, and a currencyCode column is added.
         RetVal = DBM_Main.dbSelect(out m_dataMember);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         // The selected party IDs drive the criteria of both later queries, so the carry-forward
         // balances and the postings cover exactly these parties.
         List<int> idList = new List<int>();
         foreach (int id in SQLTransaction.TableColumnToArray(m_dataMember, "partyID"))
         {
            idList.Add(id);
         }
         // With no parties found, -1 is used as the only ID so that GetInteravls and the criteria
         // built from it still get a value.
         if (idList.Count == 0)
            idList.Add(-1);
         List<int[]> intervalls = GetInteravls(idList);

         System.Data.DataTable tbPartyCF = null;
         // tbPartyCF holds carry-forward rows keyed by party and currency. The loop below reads
         // partyFID, balanceCF, balanceCFFC, currencyFID and isoCode from them.
         RetVal = SqlQueries.Party.GetPartyCurrencyBalanceCF(TZ_CI, PersonRole, DateFrom, GetCriteria(TzAttributProvider.GetFullName(TzPartyFilter.PartyID), intervalls), ref tbPartyCF);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         // Buchungen holen die im gewählten Zeitraum liegen.
         DBM_Main.Table = TzTable.Posting;
         // die Zeilen der Rechnungen der Parteien in diesem Schema: aus dem Beleg der Rechnung ihre erste Zeile (die der Partei),
         // aus den übrigen Belegen (Zahlungen) die Zeilen mit der Rechnung; Datum, Nummer und Art des Belegs, Währung und
         // Zahlungskonto der Rechnung, Konto und Gegenkonto
         DBM_Main.SelFlt = DBM_Main.SelFlt.All;
         // Besides the full posting columns, these foreign fields supply the transaction,
         // currency, invoice and account data that the output and the split logic read.
         DBM_Main.FrnFlt = DBM_Main.FrnFlt.Empty
                                 // Validiere auf Transaktionsdatum!
                                 | TzPostingFrnFilter.TransactionDate
                                 | TzPostingFrnFilter.PartyFID
                                 | TzPostingFrnFilter.InvoiceCurrencyFID
                                 | TzPostingFrnFilter.contraAccount
                                 | TzPostingFrnFilter.TransactionModifyDate
                                 | TzPostingFrnFilter.InvoicePaymentAccountFID
                                 | TzPostingFrnFilter.TransactionTypeFID
                                 | TzPostingFrnFilter.TransactionNumber
                                 | TzPostingFrnFilter.InvoiceRate
                                 | TzPostingFrnFilter.InvoiceCurrencyUnit
                                 | TzPostingFrnFilter.AccountCode
                                 | TzPostingFrnFilter.costCenterCode
                                 | TzPostingFrnFilter.currencyFID
                                 | TzPostingFrnFilter.currencyCode
                                 | TzPostingFrnFilter.InvoiceCurrencyCode
                                 | TzPostingFrnFilter.IsKCAccount;
         // Postings are limited to the same parties, using the same intervals as the carry-forward
         // query.
         DBM_Main.Criteria.Add(new TzCriteriaItem(GetCriteria(TzAttributProvider.GetFullName(TzPostingFrnFilter.PartyFID), intervalls)));

         // Both ends of the date range are inclusive.
         DBM_Main.Criteria.Add(TzPostingFrnFilter.TransactionDate, TzSQLOperator.GtE, DateFrom, true);
         DBM_Main.Criteria.Add(TzPostingFrnFilter.TransactionDate, TzSQLOperator.LtE, DateUntil, true);
         // The person type is compared with the enum value of PersonRole, so payer and supplier
         // postings of the same party stay apart.
         DBM_Main.Criteria.Add(TzPostingFrnFilter.PersonTypeFID, TzSQLOperator.Equal, (int)PersonRole, true);
         // A row passes if it belongs to a document other than its invoice, or if it is the first
         // posting of the invoice document itself.
         DBM_Main.Criteria.Add(new TzCriteriaItem(" ( [Posting].transactionFID <> [Posting].invoiceFID OR [Posting].postingIndex = 1 ) "));

         // offene und ausgeglichene Posten unterscheidet dieses Schema an der Buchung nicht

         // Empfangsobjekte ausfiltern
         if (showAuthorized)
            DBM_Main.Criteria.Add(TzPostingFrnFilter.isAuthorized, TzSQLOperator.Equal, true, true);

         // Wichtig im output Items in Gruppen zusammen zu fassen!
         DBM_Main.Order.Add(TzPostingFrnFilter.TransactionDate);
         // This only orders the select; the Select call per party and currency below sorts again
         // by docDate, modifyDate, transactionFID and postingIndex.
         DBM_Main.Order.Add(TzPostingFilter.PostingIndex);

         // Buchungen holen.
         System.Data.DataTable tbPosting = null;
         RetVal = DBM_Main.dbSelect(out tbPosting);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         // The client's default currency is used only to set isKCAccount on carry-forward rows.
         TzDataTable tbIsDefault = null;
         DBM_Main.Table = TzTable.IsDefault;
         DBM_Main.SelFlt = DBM_Main.SelFlt.Empty
                           | TzIsDefaultFilter.DefaultCurrencyFID;
         DBM_Main.FrnFlt = DBM_Main.FrnFlt.Empty;
         DBM_Main.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
         RetVal = DBM_Main.dbSelect(out tbIsDefault);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         // This reads the first row without a count check, so at least one default row per client
         // is expected.
         int defaultCurrencyFID = tbIsDefault.Rows[0][TzIsDefaultFilter.DefaultCurrencyFID].IntValue;

         // Tabellenschema.
         tbPosting.Columns.Add("balance", typeof(decimal));
         // These columns start empty and are filled per posting in the loop. They are computed,
         // not selected.
         tbPosting.Columns.Add("debitAmount", typeof(decimal));
         tbPosting.Columns.Add("creditAmount", typeof(decimal));
         tbPosting.Columns.Add("balanceFC", typeof(decimal));
         tbPosting.Columns.Add("debitAmountFC", typeof(decimal));
         tbPosting.Columns.Add("creditAmountFC", typeof(decimal));
         tbPosting.Columns.Add("originalAmount", typeof(decimal));
         tbPosting.Columns.Add("originalAmountFC", typeof(decimal));
         // isCFPosting marks carry-forward rows (true) apart from posting rows (false).
         tbPosting.Columns.Add("isCFPosting", typeof(bool));

         // Clone copies only the schema, so outPutTable starts empty with the same columns as
         // tbPosting.
         System.Data.DataTable outPutTable = tbPosting.Clone();

         // After the loop this holds the isoCode of the party's last carry-forward currency.
         // Because foundCF is sorted by isoCode, the alphabetically last currency is the one kept.
         m_dataMember.Columns.Add("currencyCode", typeof(string));

         // The original amounts are needed only inside tbPosting. Removing these columns keeps
         // them out of the output rows.
         outPutTable.Columns.Remove("originalAmount");
         outPutTable.Columns.Remove("originalAmountFC");
         // Buchungen sortiert nach Firmen holen und in die Tabelle rein weben!
         for (int i = 0; i < m_dataMember.Rows.Count; i++)
         {
            // Parties may be removed from m_dataMember inside this loop, so i is adjusted there.
            DataRow row = m_dataMember.Rows[i];
            // A party without carry-forward rows gets no output at all, and stays in m_dataMember.
            // Postings are emitted only for currencies that have a carry-forward row.
            int partyFID = (int)row["partyID"];

            // Nach unterschiedlichen Währungen filtern!
            DataRow[] foundCF = tbPartyCF.Select("partyFID = " + partyFID.ToString(), "isoCode");


            // This records whether any currency of this party has already produced output. The
            // party row is removed only when none has.
            bool wasCarryForwardLineSetForParty = false;
            for (int j = 0; j < foundCF.Length; j++)
            {
               DataRow foundCarryForwardRow = foundCF[j];

               // The row is created detached and is added only in the else-if branch below.
               DataRow importRow = outPutTable.NewRow();
               importRow["partyFID"] = partyFID;
               decimal balancePrev = (decimal)foundCarryForwardRow["balanceCF"];
               decimal balanceFCPrev = (decimal)foundCarryForwardRow["balanceCFFC"];
               importRow["balance"] = balancePrev;
               importRow["balanceFC"] = balanceFCPrev;
               importRow["docDate"] = DateFrom;
               importRow["text"] = carryForwardText;
               importRow["currencyFID"] = foundCarryForwardRow["currencyFID"];
               importRow["currencyCode"] = foundCarryForwardRow["isoCode"];
               importRow["invoiceCurrencyCode"] = foundCarryForwardRow["isoCode"];

               // True when the carry-forward currency is the client's default currency.
               importRow["isKCAccount"] = (int)importRow["currencyFID"] == defaultCurrencyFID;
               importRow["isCFPosting"] = true;
               row["currencyCode"] = importRow["currencyCode"];

               // The rate is the ratio of local to foreign carry-forward balance. For example, 110
               // local against 100 foreign gives 1.1. A zero foreign balance or equal balances
               // give 1, which also avoids dividing by zero.
               if (balanceFCPrev == decimal.Zero || balancePrev == balanceFCPrev)
                  importRow["exchangeRate"] = (decimal)1;
               else
                  importRow["exchangeRate"] = balancePrev / balanceFCPrev;

               // Struktur bevor daten reingewoben werden erforderlich.
               DataRow[] found = tbPosting.Select("partyFID = " + partyFID.ToString()
                                                   + "AND invoiceCurrencyFID = " + ((int)importRow["currencyFID"]).ToString(), "docDate, modifyDate, transactionFID, postingIndex");

               // The party is removed only when every condition holds on its last currency: empty
               // parties are not requested, this currency has no postings, no earlier currency
               // wrote a row, and the carry-forward is zero. With two zero currencies and no
               // postings, the first currency matches neither branch and the second removes the
               // party.
               if (includeEmpty == false && found.Length == 0
                  && wasCarryForwardLineSetForParty == false
                  && balancePrev == decimal.Zero && j + 1 == foundCF.Length)
               {
                  // After removal the inner loop ends anyway, because this is the last currency.
                  // The i-- keeps the outer loop on the row that moved into index i.
                  m_dataMember.Rows.RemoveAt(i);
                  i--;
               }
               else if (includeEmpty == true || found.Length > 0 || balancePrev != decimal.Zero)
               {
                  // The carry-forward row is added before the postings, so it heads each currency
                  // block.
                  outPutTable.Rows.Add(importRow);
                  wasCarryForwardLineSetForParty = true;

                  // balancePrev and balanceFCPrev continue from the carry-forward values through
                  // these postings. So each currency's running balance starts from its own
                  // carry-forward.
                  for (int k = 0; k < found.Length; k++)
                  {
                     DataRow dataRow = found[k];
                     // The amounts are saved before the split below may rewrite amount and
                     // fcAmount.
                     dataRow["originalAmount"] = dataRow["amount"];
                     dataRow["originalAmountFC"] = dataRow["fcAmount"];
                     // ein Kassabuch (dessen Gegenbuchung hier herausgefiltert wurde) und Ausgleichsbuchungen (nicht im Saldo) hat
                     // dieses Schema nicht
                     {
                        {
                           //Aufteilung.
                           if ((TzTransactionType)dataRow["transactionTypeFID"] == TzTransactionType.CCashLend
                              && (TzPostingType)dataRow["postingTypeFID"] == TzPostingType.Cash)
                           {
                              // For a cash posting of a cash transaction, signed totals are built:
                              // debit counts positive, credit negative. The totals start with the
                              // row's own net and VAT.
                              decimal setNetto = (bool)dataRow["isDebit"] ? (decimal)dataRow["amount"] : -(decimal)dataRow["amount"];
                              decimal setNettoFC = (bool)dataRow["isDebit"] ? (decimal)dataRow["fcAmount"] : -(decimal)dataRow["fcAmount"];


                              decimal setVat = (bool)dataRow["isDebit"] ? (decimal)dataRow["vatAmount"] : -(decimal)dataRow["vatAmount"];
                              decimal setVatFC = (bool)dataRow["isDebit"] ? (decimal)dataRow["vatFcAmount"] : -(decimal)dataRow["vatFcAmount"];

                              decimal newAmntVtLCurr = decimal.Zero;
                              decimal newAmntVtInvCurr = decimal.Zero;


                              // The scan covers the following rows that belong to the same invoice
                              // and transaction. It stops at the first row outside that group or
                              // at an invoice posting.
                              for (int l = k + 1; l < found.Length; l++)
                              {
                                 DataRow correspondingRow = found[l];
                                 // Each of the three conditions ends the scan, so only a
                                 // contiguous run right after the cash row is folded in.
                                 if ((Guid)dataRow["invoiceFID"] != (Guid)correspondingRow["invoiceFID"]
                                    || (TzPostingType)correspondingRow["postingTypeFID"] == TzPostingType.Invoice
                                    || (Guid)correspondingRow["transactionFID"] != (Guid)dataRow["transactionFID"])
                                    break;

                                 // Falls es sich um eine Überweisung mit Devisen handelt und die Rechnung
                                 // In Fremwährung angezeigt wird, muss der Umrechnungskurs neu berechnet werden.
                                 // Da es sich um eine unwichtige Unschärfe handelt wird Runden nach der kaufjmännischen regel.
                                 if ((decimal)correspondingRow["exchangeRate"] == decimal.One
                                    && (decimal)correspondingRow["invoiceRate"] != decimal.One)
                                 {
                                    // A row with exchange rate 1 but a different invoice rate gets
                                    // its foreign amounts recomputed from the local amounts, the
                                    // invoice rate and the currency unit.
                                    correspondingRow["fcAmount"] = TzFormat.CalcFCAmount((decimal)correspondingRow["amount"],
                                       (decimal)correspondingRow["invoiceRate"], (decimal)correspondingRow["invoiceCurrencyUnit"]);
                                    correspondingRow["vatFcAmount"] = TzFormat.CalcFCAmount((decimal)correspondingRow["vatAmount"],
                                       (decimal)correspondingRow["invoiceRate"], (decimal)correspondingRow["invoiceCurrencyUnit"]);
                                 }


                                 // Exchange-rate and cash-discount rows are added into the cash
                                 // row's totals. Their debit flag is flipped, so their later
                                 // debit/credit and balance effect is reversed when the loop
                                 // reaches them as k.
                                 if ((TzPostingType)correspondingRow["postingTypeFID"] == TzPostingType.ExchangeRate
                                    || (TzPostingType)correspondingRow["postingTypeFID"] == TzPostingType.CashDiscount)
                                 {
                                    setNetto += (bool)correspondingRow["isDebit"] ? (decimal)correspondingRow["amount"] : -(decimal)correspondingRow["amount"];
                                    setNettoFC += (bool)correspondingRow["isDebit"] ? (decimal)correspondingRow["fcAmount"] : -(decimal)correspondingRow["fcAmount"];


                                    setVat += (bool)correspondingRow["isDebit"] ? (decimal)correspondingRow["vatAmount"] : -(decimal)correspondingRow["vatAmount"];
                                    setVatFC += (bool)correspondingRow["isDebit"] ? (decimal)correspondingRow["vatFcAmount"] : -(decimal)correspondingRow["vatFcAmount"];
                                    correspondingRow["isDebit"] = !(bool)correspondingRow["isDebit"];
                                 }

                                 //easy way, just swap account/contraAccount
                                 string strContraAccount = (string)correspondingRow["accountCode"];
                                 // The swap applies to every scanned row, not only to
                                 // exchange-rate and cash-discount rows.
                                 correspondingRow["accountCode"] = correspondingRow["contraAccount"];
                                 correspondingRow["contraAccount"] = strContraAccount;
                              }
                              // Example: a cash debit of 100 with no VAT, followed by a
                              // cash-discount credit of 2, gives 100 - 2 = 98. That is a debit of
                              // 98 on the cash row.
                              newAmntVtLCurr = setNetto + setVat;
                              newAmntVtInvCurr = setNettoFC + setVatFC;

                              // As in the scan, a cash row with exchange rate 1 and a different
                              // invoice rate gets its foreign total derived from the local total.
                              if ((decimal)dataRow["exchangeRate"] == decimal.One
                                 && (decimal)dataRow["invoiceRate"] != decimal.One)
                              {
                                 newAmntVtInvCurr = TzFormat.CalcFCAmount(newAmntVtLCurr,
                                    (decimal)dataRow["invoiceRate"], (decimal)dataRow["invoiceCurrencyUnit"]);
                              }
                              // The sign of the local total sets the direction. A total of exactly
                              // zero becomes a credit of zero.
                              dataRow["isDebit"] = (newAmntVtLCurr > decimal.Zero);
                              dataRow["amount"] = Math.Abs(newAmntVtLCurr);
                              dataRow["fcAmount"] = Math.Abs(newAmntVtInvCurr);
                              // VAT is already part of the new amounts, so it is zeroed here to
                              // keep it from being counted twice below.
                              dataRow["vatAmount"] = 0;
                              dataRow["vatFcAmount"] = 0;
                           }


                           // Eingänge.
                           if ((bool)dataRow["isDebit"])
                           {
                              // Debit and credit columns carry gross amounts (amount plus VAT),
                              // and the opposite side is set to zero.
                              dataRow["debitAmount"] = (decimal)dataRow["amount"] + (decimal)dataRow["vatAmount"];
                              dataRow["creditAmount"] = 0;
                              dataRow["debitAmountFC"] = (decimal)dataRow["fcAmount"] + (decimal)dataRow["vatFcAmount"];
                              dataRow["creditAmountFC"] = 0;
                           }
                           // Ausgänge.
                           else
                           {
                              dataRow["creditAmount"] = (decimal)dataRow["amount"] + (decimal)dataRow["vatAmount"];
                              dataRow["debitAmount"] = 0;
                              dataRow["creditAmountFC"] = (decimal)dataRow["fcAmount"] + (decimal)dataRow["vatFcAmount"];
                              dataRow["debitAmountFC"] = 0;
                           }
                           // Saldo für den Zeitraum.
                           if (((bool)dataRow["isDebit"] && PersonRole == TzPersonRole.Payer) ||
                              (!((bool)dataRow["isDebit"]) && PersonRole == TzPersonRole.Supplier))
                           {
                              balancePrev +=
                                 (decimal)dataRow["amount"] + (decimal)dataRow["vatAmount"];
                              balanceFCPrev +=
                                 (decimal)dataRow["fcAmount"] + (decimal)dataRow["vatFcAmount"];
                           }
                           else
                           {
                              balancePrev -=
                                 (decimal)dataRow["amount"] + (decimal)dataRow["vatAmount"];
                              balanceFCPrev -=
                                 (decimal)dataRow["fcAmount"] + (decimal)dataRow["vatFcAmount"];
                           }

                           // The row stores the running balance after its own amount.
                           dataRow["balance"] = balancePrev;
                           dataRow["balanceFC"] = balanceFCPrev;
                           dataRow["isCFPosting"] = false;

                           // ImportRow copies only the columns the output table has, so
                           // originalAmount and originalAmountFC stay behind in tbPosting.
                           outPutTable.ImportRow(dataRow);
                        }
                     }
                  }
               }
            }
         }

         // Both key columns get the same name so that AddRelation can link each party row to its
         // statement rows.
         m_dataMember.Columns["partyID"].ColumnName = "partyRel";
         outPutTable.Columns["partyFID"].ColumnName = "partyRel";
         AddRelation(m_dataMember.Columns["partyRel"], outPutTable.Columns["partyRel"]);

         // The statement rows are registered as the report's output table.
         TzReportBase.AddOutReportTable(TZ_CI, outPutTable);

         return TzCommandError.OK;
      }


      /// <summary>
      /// Erstellt das temporäre Filterdatentable.
      /// </summary>
      internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
      {
         // This method adds no filter row itself, so Rows[0], written further down, must already
         // exist after the base call.
         TzCommandError RetVal = base.CreateFilter(TZ_CI);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         // DateTime.Now serves only as an initial value; GetDates replaces both dates, and a
         // failure ends the method.
         DateTime firstDate = DateTime.Now;
         DateTime lastDate = DateTime.Now;
         RetVal = SQLTransaction.GetDates(TZ_CI, ref firstDate, ref lastDate);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         // Datenzeile aufnehmen
         m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
         // GetDataMember reads these columns by name, except newPagePerParty, which is only given
         // a default here.
         m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
         m_reportFilter.Columns.Add("newPagePerParty", typeof(bool));
         m_reportFilter.Columns.Add("includeInactive", typeof(bool));
         m_reportFilter.Columns.Add("includeEmpty", typeof(bool));
         m_reportFilter.Columns.Add("inclNotAuthorized", typeof(bool));
         m_reportFilter.Columns.Add("partyNumFrom", typeof(int));
         m_reportFilter.Columns.Add("partyNumTo", typeof(int));


         // A separate manager loads the party list that is offered in the filter.
         TzDBManager optionalInfoCI =
            new TzDBManager(TZ_CI, false, null);
         // die Vorgabe, die Rechenfelder der Kontoauszüge zu verbergen (nach Suchname ordnen), hat dieses Schema nicht
         bool hideClcFields = false;

         // Hole für den Report die optionale Info aus tblparty!
         optionalInfoCI.Table = TzTable.Party;
         optionalInfoCI.SelFlt = optionalInfoCI.SelFlt.Empty
                                 | TzPartyFilter.PartyID
                                 | TzPartyFilter.PartyNum
                                 | TzPartyFilter.FirstName
                                 | TzPartyFilter.CompanyName
                                 | TzPartyFilter.ShortName
                                 | TzPartyFilter.FreePartyNum;
         optionalInfoCI.FrnFlt = optionalInfoCI.FrnFlt.Empty;
         optionalInfoCI.Criteria.Add(TzPartyFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
         // Unlike GetDataMember, a role other than Payer or Supplier adds no role criterion here,
         // and inactive partners are not excluded.
         if (PersonRole == TzPersonRole.Payer)
            optionalInfoCI.Criteria.Add(TzPartyFrnFilter.IsPayer, TzSQLOperator.Equal, true, true);
         if (PersonRole == TzPersonRole.Supplier)
            optionalInfoCI.Criteria.Add(TzPartyFrnFilter.IsSupplier, TzSQLOperator.Equal, true, true);

         // hideClcFields is false here, so the list is ordered by party number.
         if (hideClcFields)
            optionalInfoCI.Order.Add(TzPartyFilter.ShortName);
         else
            optionalInfoCI.Order.Add(TzPartyFilter.PartyNum);

         System.Data.DataTable optionalInfoOrderItems = null;

         RetVal = optionalInfoCI.dbSelect(out optionalInfoOrderItems);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         // The party list is published as a filter table, next to m_reportFilter.
         TzReportBase.AddOutReportFilterTable(TZ_CI, optionalInfoOrderItems);

         // Standardwerte.
         DataRow row = m_reportFilter.Rows[0];
         // By default the dates come from GetDates and both party bounds are -1, which means an
         // open range. inclNotAuthorized is true, which keeps the authorized-only criterion off.
         row["dateFrom"] = firstDate;
         row["dateUntil"] = lastDate;
         row["newPagePerParty"] = true;
         row["includeEmpty"] = false;
         row["includeInactive"] = false;
         row["inclNotAuthorized"] = true;
         row["partyNumFrom"] = -1;
         row["partyNumTo"] = -1;

         return TzCommandError.OK;
      }


      /// <summary>
      /// Liest die temp. Filterwerte aus
      /// </summary>
      internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
      {
         // Only the base handling runs; this report adds no filter processing of its own.
         TzCommandError RetVal = base.GetFilter(TZ_CI, dtFilter);
         if (RetVal != TzCommandError.OK)
            return RetVal;

         return TzCommandError.OK;
      }
      /// <summary>
      /// Die Sicht auf welche die Tabellendaten gemappt werden.
      /// </summary>
      protected virtual TzDataViewEnum DataViewType { get { return TzDataViewEnum.Party; } }

      /// <summary>
      /// Aktiviert das Filtering auf berechtigte Posten.
      /// Nur für CI-Verkauf verwenden!
      /// </summary>
      protected virtual bool UseAuthorizedFilter { get { return false; } }
   }
}
