/*
 * Builds the client's ESR settings and turns cashbook postings into one creditor or debtor posting
 * per payment group. PreparePostings runs the steps in order: it nets discounts and write-offs
 * into settle payments, splits the rows by party with DividePerParty, offsets credit notes in
 * ApplyCreditNotes, and for creditors merges payments in CombinePayments. All of these share
 * htInvoiceGroup, which maps each invoiceFID to a group Guid; ChangeGroupID merges two groups by
 * moving every invoice of one group into the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using IxtaVik;
using ESR = IxtaVik.ESR;


	
namespace JalraRex
//-------------
{
		internal partial class OnPayment : SQLTransaction
//---------------
		{
            /// <summary>
            /// Returns the client's ESR detail rows. If none exist, it returns one row filled with
            /// the ESRRecord defaults and zero tolerance amounts.
            /// </summary>
            internal static TzCommandError GetESRDetail(TzNetClient TZ_CI)
            //------------------------------------------------------------------
            {
                TzDBManager DB = new TzDBManager(TZ_CI)
                {
                    Table = TzTable.ESRDetail
                };
                DB.SelFlt = DB.SelFlt.All;
                DB.Criteria.Add(TzESRDetailFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
                TzCommandError cErr = DB.dbSelect(out DataTable dtEsrDet);
                if (cErr != TzCommandError.OK) { return cErr; }

                if (dtEsrDet == null || dtEsrDet.Rows.Count == 0)
                {
                    dtEsrDet = new TzDataTable(TzTable.ESRDetail).Export();
                    dtEsrDet.Rows.Add(dtEsrDet.NewRow());
                    dtEsrDet.Rows[0]["partyNumIndex"] = ESR.ESRRecord.DefPartyNumIndex;
                    dtEsrDet.Rows[0]["partyNumLength"] = ESR.ESRRecord.DefPartyNumLength;
                    dtEsrDet.Rows[0]["invoiceNumIndex"] = ESR.ESRRecord.DefInvoiceNumIndex;
                    dtEsrDet.Rows[0]["invoiceNumLength"] = ESR.ESRRecord.DefInvoiceNumLength;
                    dtEsrDet.Rows[0]["useReferenceNumber"] = ESR.ESRRecord.DefUseReferenceNum;
                    dtEsrDet.Rows[0]["useInvoiceFreeNumber"] = ESR.ESRRecord.DefUseInvoiceFreeNum;
                    dtEsrDet.Rows[0]["usePartyFreeNumber"] = ESR.ESRRecord.DefUsePartyFreeNum;
                    dtEsrDet.Rows[0]["trimPartyFreeNumber"] = ESR.ESRRecord.DefTrimPartyFreeNum;
                    dtEsrDet.Rows[0]["trimInvoiceFreeNumber"] = ESR.ESRRecord.DefTrimInvoiceFreeNum;
                    dtEsrDet.Rows[0]["discountToleranceAmount"] = 0;
                    dtEsrDet.Rows[0]["writeOffToleranceAmount"] = 0;
                }

                // Only row 0 is shifted. Its stored invoice and party number indexes are reduced
                // by NumberIndexShift, and this applies to the default row as well.
                dtEsrDet.Rows[0]["invoiceNumIndex"] = (int)dtEsrDet.Rows[0]["invoiceNumIndex"] - ESR.ESRRecord.NumberIndexShift;
                dtEsrDet.Rows[0]["partyNumIndex"] = (int)dtEsrDet.Rows[0]["partyNumIndex"] - ESR.ESRRecord.NumberIndexShift;

                TZ_CI.ds_out.Tables.Add(dtEsrDet);

                return TzCommandError.OK;
            }



            /// <summary>
            /// Pads an account number with symbol up to lenght characters. With a hyphen, the
            /// hyphen is removed and padding goes where it stood: "01-234", 9, "0" gives
            /// "010000234". Without one, padding goes in front: "123", 5, "0" gives "00123". Longer
            /// input is not shortened.
            /// </summary>
            private static string PrepareAccountNum(string inputNum, int lenght, string symbol)
            {
                // The hyphen position is taken before the string is trimmed.
                int index = inputNum.IndexOf("-");
                if (index != -1)
                {
                    inputNum = inputNum.Trim().Replace("-", String.Empty);
                    while (inputNum.Length < lenght)
                    {
                        inputNum = inputNum.Insert(index, symbol);
                    }
                }
                else
                {
                    while (inputNum.Length < lenght)
                    {
                        inputNum = inputNum.Insert(0, symbol);
                    }
                }
                return inputNum;
            }

			/// <summary>
			/// Generates for cashbook entries the corresponding creditor/debtor postings (opos).
			/// </summary>
			internal static TzCommandError PreparePostings(TzNetClient TZ_CI, DataTable dtPosting, TzPersonRole personRole, bool boolCombineFremwhrung, bool boolCombineIBAN, ref Dictionary<Guid, Guid> htInvoiceGroup)
            //-----------------------------------------------------
            {
                // After the call, dtPosting holds only the rebuilt settle-payment rows. Every
                // other row is dropped by the Clear below.
                TzCommandError cErr = TzCommandError.ERROR;

                ArrayList alPostingTables = new ArrayList();
                // Clone copies the schema only, so this table starts empty.
                DataTable dtKTOTransfers = dtPosting.Clone();
                System.Guid currentTransactionFID = System.Guid.Empty;
                //alle ktotransfers rausfiltern und in dtKTOTransfers einfügen...
                foreach (DataRow r in dtPosting.Rows)
                {
                    if (currentTransactionFID == System.Guid.Empty)
                    {
                        currentTransactionFID = (System.Guid)r["transactionFID"];
                    }

                    // regular payment
                    System.Guid invoiceFID = (System.Guid)r["invoiceFID"];
                    // Only settle payments that have an invoice are kept; each is reduced by the
                    // discount and write-off rows of the same invoice.
                    if (invoiceFID != System.Guid.Empty && (int)r["postingTypeFID"] == (int)TzPostingType.SettlePayment)
                    {
                        //search for corresponding korrektionsbuchung
                        foreach (DataRow debitRow in dtPosting.Rows)
                        {
                            if ((System.Guid)debitRow["invoiceFID"] == invoiceFID &&
                                // Korrekturbuchungen dieses Schemas zur Rechnung: Skonto und Abschreibung mindern den Betrag der Zahlung
                                ((int)debitRow["postingTypeFID"] == (int)TzPostingType.Discount ||
                                (int)debitRow["postingTypeFID"] == (int)TzPostingType.WriteOff
                                ))
                            {
                                // Example: a payment of 100 with a discount of 2 and VAT of 0.15
                                // becomes 97.85. The foreign-currency amount drops by 2.15
                                // converted with the payment's own exchange rate and currency
                                // unit.
                                r["amount"] = (decimal)r["amount"] - (decimal)debitRow["amount"] - (decimal)debitRow["vatAmount"];
                                r["fcAmount"] = (decimal)r["fcAmount"] - TzFormat.CalcFCAmount((decimal)debitRow["amount"] + (decimal)debitRow["vatAmount"], (decimal)r["exchangeRate"], (decimal)r["currencyUnit"]);
                            }
                        }
                        // ok, now i changed the amount to account for the ktotransfer
                        dtKTOTransfers.ImportRow(r);
                    }
                }
                // DividePerParty empties dtKTOTransfers while filling alPostingTables.
                DividePerParty(dtKTOTransfers, ref alPostingTables);

                dtPosting.Rows.Clear();
                TzDBManager db = new TzDBManager(TZ_CI);
                
                // The map is replaced, so the caller's earlier content is lost. Dictionary.Add in
                // ApplyCreditNotes throws if an invoiceFID appears twice across all parties.
                htInvoiceGroup = new Dictionary<Guid, Guid>();
                foreach (DataTable dt in alPostingTables)
                {
                    cErr = ApplyCreditNotes(personRole, dt, ref htInvoiceGroup);
                    if (cErr != TzCommandError.OK) { return cErr; }
                    // The copy is what gets merged and imported back, so CombinePayments does not
                    // change the party table in alPostingTables.
                    DataTable dtToMerge = dt.Copy();
                    // Payments are merged only for creditors; debtor postings keep one row per
                    // invoice.
                    if (personRole == TzPersonRole.Creditor)
                    {
                        CombinePayments(ref dtToMerge, boolCombineFremwhrung, boolCombineIBAN, ref htInvoiceGroup);
                    }
                    foreach (DataRow r in dtToMerge.Rows)
                    {
                        dtPosting.ImportRow(r);
                    }
                }
                return TzCommandError.OK;
            }

			/// <summary>
			/// Divides data from cashbook by party fid since no different parties are allowed in invoicing.
			/// </summary>
			internal static void DividePerParty(DataTable dtPostings, ref ArrayList alPostinsTables)
            //-------------------------------
            {
                // termination of recursion
                if (dtPostings.Rows.Count == 0) { return; }

                // Each pass takes the party of the first row, moves all rows of that party into a
                // new table, and then recurses on the rest until the table is empty.
                int partyFID = (int)dtPostings.Rows[0]["partyFID"];
                DataTable dtList = dtPostings.Clone();
                for (int i = 0; i < dtPostings.Rows.Count; i++)
                {
                    if ((int)dtPostings.Rows[i]["partyFID"] == partyFID)
                    {
                        DataRow r = dtPostings.Rows[i];
                        // Rows with party -1 are removed but never stored, so they leave the
                        // result.
                        if (partyFID != -1) // Ignore Id of general booking!
                        {
                            dtList.ImportRow(r);
                        }
                        dtPostings.Rows.Remove(r);
                        i--;
                    }
                }

                if (partyFID != -1)
                {
                    alPostinsTables.Add(dtList);
                }

                DividePerParty(dtPostings, ref alPostinsTables);
            }

			/// <summary>
			/// Applies credit notes of payment.
			/// </summary>
			internal static TzCommandError ApplyCreditNotes(TzPersonRole personRole, DataTable dtPostingIn, ref Dictionary<Guid, Guid> htInvoiceGroup)
            //--------------------------------------------------------
            {
                // Splits the rows into credit rows (debit for debtors, credit for creditors) and
                // payments, then offsets each credit against the payments of the same payType.
                DataTable dtPostingCredit = dtPostingIn.Clone();

                for (int i = 0; i < dtPostingIn.Rows.Count; i++)
                {
                    // Every invoice starts in a group of its own; later merges change the group
                    // values only.
                    htInvoiceGroup.Add((System.Guid)dtPostingIn.Rows[i]["invoiceFID"], System.Guid.NewGuid());
                    if (((bool)dtPostingIn.Rows[i]["isDebit"] && personRole == TzPersonRole.Debtor) ||
                       (!(bool)dtPostingIn.Rows[i]["isDebit"] && personRole == TzPersonRole.Creditor))
                    {
                        DataRow r = dtPostingIn.Rows[i];
                        dtPostingCredit.ImportRow(r);
                        dtPostingIn.Rows.Remove(r);
                        i--;
                    }
                }

                // Credits are handled from the smallest amount up; ToTable returns a new sorted
                // table.
                dtPostingCredit.DefaultView.Sort = "amount";
                dtPostingCredit = dtPostingCredit.DefaultView.ToTable();

                for (int i = 0; i < dtPostingCredit.Rows.Count; i++)
                {
                        DataRow equalAmountPosting = null;
                        foreach (DataRow repayPosting in dtPostingIn.Rows)
                        {
                            // A payment with exactly the same amount and payType cancels the
                            // credit: both rows go and their groups merge.
                            if ((decimal)repayPosting["amount"] == (decimal)dtPostingCredit.Rows[i]["amount"] &&
                                (int)repayPosting["payTypeFID"] == (int)dtPostingCredit.Rows[i]["payTypeFID"])
                            {
                                ChangeGroupID(htInvoiceGroup, htInvoiceGroup[(Guid)dtPostingCredit.Rows[i]["invoiceFID"]], htInvoiceGroup[(Guid)repayPosting["invoiceFID"]]);
                                equalAmountPosting = repayPosting;
                                break;
                            }
                        }
                    if (equalAmountPosting != null)
                    {
                        dtPostingIn.Rows.Remove(equalAmountPosting);
                        dtPostingCredit.Rows.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // substract remaining credit / amount of credit note from other payments.
                    while (dtPostingIn.Rows.Count > 0)
                    {
                        DataRow groupWithBiggestPosting = null;
                        // Otherwise the credit is taken from the largest payment of the same
                        // payType. Example: a credit of 30 against payments of 100 and 50 leaves
                        // 70 and 50.
                        foreach (DataRow repayPosting in dtPostingIn.Select("", "amount DESC"))
                        {
                            if ((int)repayPosting["payTypeFID"] == (int)dtPostingCredit.Rows[i]["payTypeFID"])
                            {
                                groupWithBiggestPosting = repayPosting;
                                break;
                            }
                        }
                        if (groupWithBiggestPosting == null)
                        {
                            // With no payment of that payType left, the credit cannot be covered.
                            return TzCommandError.CreditAmountTooBig;
                        }

                        groupWithBiggestPosting["amount"] = (decimal)groupWithBiggestPosting["amount"] - (decimal)dtPostingCredit.Rows[i]["amount"];
                        groupWithBiggestPosting["fcAmount"] = (decimal)groupWithBiggestPosting["fcAmount"] - (decimal)dtPostingCredit.Rows[i]["fcAmount"];
                        ChangeGroupID(htInvoiceGroup, htInvoiceGroup[(System.Guid)dtPostingCredit.Rows[i]["invoiceFID"]], htInvoiceGroup[(System.Guid)groupWithBiggestPosting["invoiceFID"]]);

                        // When the payment goes negative, its remainder is written back as credit
                        // amount and the payment is removed, so the loop takes the next largest
                        // one.
                        if ((decimal)groupWithBiggestPosting["amount"] < 0)
                        {
                            // set remaining amount of debit or credit at first position of debit / credit list 
                            dtPostingCredit.Rows[0]["amount"] = -(decimal)groupWithBiggestPosting["amount"];
                            dtPostingCredit.Rows[0]["fcAmount"] = -(decimal)groupWithBiggestPosting["fcAmount"];
                            dtPostingIn.Rows.Remove(groupWithBiggestPosting);
                        }
                        else
                        {
                            dtPostingCredit.Rows.RemoveAt(i);
                            i--;
                            break;
                        }
                    }
                }

                // Any credit still left means the payments ran out first, for example a credit of
                // 120 against one payment of 100.
                if (dtPostingCredit.Rows.Count > 0)
                {
                    return TzCommandError.CreditAmountTooBig;
                }

                return TzCommandError.OK;
            }

            /// <summary>
            /// Combines payments of same payType (and payMethod, IBAN, IBAN could be turned off via Party.boolCombinePaymentsAsPerIBAN). Sets groupID of payments.
            /// </summary>
            internal static void CombinePayments(ref DataTable dtPostings, bool boolCombineFremwhrung, bool boolCombineIBAN, ref Dictionary<Guid, Guid> htInvoiceGroup)
            //-------------------------
            {
                // Merges each later row into row i, summing amount and fcAmount and joining their
                // groups. Example: two rows with payMethod 5 and amounts 10 and 15 become one row
                // of 25.
                for (int i = 0; i < dtPostings.Rows.Count; i++)
                {
                    TzPaymentType refPayType = (TzPaymentType)dtPostings.Rows[i]["payTypeFID"];
                    // Only TellerIndiviual rows (with boolCombineFremwhrung) or Giro rows (with
                    // boolCombineIBAN) start a merge.
                    if ((boolCombineFremwhrung && refPayType == TzPaymentType.TellerIndiviual) ||
                        (boolCombineIBAN && refPayType == TzPaymentType.Giro))
                    {
                        for (int k = i + 1; k < dtPostings.Rows.Count; k++)
                        {
                            // A later row matches on the same payType when row i is
                            // TellerIndiviual, or on the same payMethodFID whatever its payType.
                            if ((refPayType == TzPaymentType.TellerIndiviual && (int)dtPostings.Rows[k]["payTypeFID"] == (int)dtPostings.Rows[i]["payTypeFID"]) ||
                                (int)dtPostings.Rows[k]["payMethodFID"] == (int)dtPostings.Rows[i]["payMethodFID"])
                            {
                                dtPostings.Rows[i]["amount"] = (decimal)dtPostings.Rows[i]["amount"] + (decimal)dtPostings.Rows[k]["amount"];
                                dtPostings.Rows[i]["fcAmount"] = (decimal)dtPostings.Rows[i]["fcAmount"] + (decimal)dtPostings.Rows[k]["fcAmount"];

                                ChangeGroupID(htInvoiceGroup, htInvoiceGroup[(System.Guid)dtPostings.Rows[k]["invoiceFID"]], htInvoiceGroup[(System.Guid)dtPostings.Rows[i]["invoiceFID"]]);
                                // Removing row k shifts the rows after it, so k is stepped back to
                                // test the row that moved into its place.
                                dtPostings.Rows.RemoveAt(k);
                                k--;
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Moves every invoice of group oldID into newID. Example: {A→g1, B→g1, C→g2} with
            /// g1→g2 ends with all three in g2.
            /// </summary>
            private static void ChangeGroupID(Dictionary<Guid, Guid> htInvoiceGroup, Guid oldID, Guid newID)
            //------------------------
            {


                // Keys are gathered first, so the dictionary is not changed while its key
                // collection is being enumerated.
                List<Guid> foundKeys = new List<Guid>();
                foreach (Guid howdy in htInvoiceGroup.Keys)
                {
                    if (htInvoiceGroup[howdy] == oldID)
                    {
                        foundKeys.Add(howdy);
                    }
                }

                foreach (Guid key in foundKeys)
                {
                    htInvoiceGroup[key] = newID;
                }


            }



            /// <summary>
            /// Holds four lines of text, set once in the constructor and read-only afterwards.
            /// </summary>
            private class MessageLine
            //---------------------------
            {
                public MessageLine(string line1, string line2, string line3, string line4)
                //---------------------
                {
                    this.Line1 = line1;
                    this.Line2 = line2;
                    this.Line3 = line3;
                    this.Line4 = line4;
                }

                public string Line1
                //----------------
                {
                    get;
                }

                public string Line2
                //----------------
                {
                    get;
                }

                public string Line3
                //----------------
                {
                    get;
                }

                public string Line4
                //----------------
                {
                    get;
                }
            }





		}
	//---------------
}
