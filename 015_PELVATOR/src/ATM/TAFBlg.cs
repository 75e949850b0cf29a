/*
 * Finishes a document record after its booking records exist. Init reorders the bookings so that
 * linked lines follow each other, numbers the valid ones, and fills in missing accounts. It also
 * passes tax accounts on to the preceding VAT line and updates the referenced debtor or creditor
 * open item. It then sets the transaction type from the open-item GUIDs that TAFBkObject.Init
 * wrote. PreProcessing runs over all document records: it replaces negative or missing document
 * numbers through Parser.NumArray and derives the single fiscal year's name and date range from
 * the valid document dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxtaVik;

namespace ATM
{
    public class TAFBlgObject : TAFObject
    {
        public TAFBlgObject(TAFTableInfo tafTableInfo) : base(tafTableInfo)
        {
        }

        public override void Init()
        {
            base.Init();
            // Positive numbers are registered in NumArray. PreProcessing later asks NumArray for
            // replacement numbers for negative ones.
            int BelegNr = row[TzTransactionFilter.BelegNr].IntValue;
            if (BelegNr > 0)
            {
                Parser.NumArray.Add(BelegNr);
            }

            // Reports whether any open-item posting carries flag 1; this selects the PL_Div
            // handling below.
            Boolean hasFA = false;
            // Holds the open-item GUID and number of the last valid posting that has one, so later
            // open-item postings override earlier ones.
            Guid guid = Guid.Empty;
            string invoiceNumber = null;
            int Pos = 0;
            // iLastIndBk is the index of the latest valid posting, and iLastTxBk is that of the
            // latest handled tax line. Together they bound the backward search for the VAT line
            // that a tax line belongs to.
            int iLastIndBk = 0;
            int iLastTxBk = -1;

            int iChildObjectCount = childObjects.Count;
            int indBkObject = 0;
            List<TAFObject> _childObjects = new List<TAFObject>();
            // Each booking is placed in its original order, and its 1-based TIdx and CIdx targets
            // are pulled in right after it when they lie further ahead. Example: at index 0 the
            // counter is already 1, so TIdx 4 (index 3) gives the order 0, 3, 1, 2, while TIdx 2
            // (index 1) is skipped because it follows anyway. A value of 0 gives -1 and moves
            // nothing. The Contains checks keep each booking in the list once, so the count is
            // unchanged.
            while (indBkObject < iChildObjectCount)
            {
                var bk = (TAFBkObject)childObjects[indBkObject++];
                if (!_childObjects.Contains(bk))
                {
                    _childObjects.Add(bk);
                    int destinationArrayIndex = bk[TAFBkEnum.TIdx].IntValue - 1;
                    int counterArrayIndex = bk[TAFBkEnum.CIdx].IntValue - 1;
                    if (destinationArrayIndex > indBkObject)
                    {
                        bk = (TAFBkObject)childObjects[destinationArrayIndex];
                        if (!_childObjects.Contains(bk))
                        {
                            _childObjects.Add(bk);
                        }
                    }
                    destinationArrayIndex = counterArrayIndex;
                    if (destinationArrayIndex > indBkObject)
                    {
                        bk = (TAFBkObject)childObjects[destinationArrayIndex];
                        if (!_childObjects.Contains(bk))
                        {
                            _childObjects.Add(bk);
                        }
                    }
                }
            }
            childObjects.Clear();
            childObjects.AddRange(_childObjects);

            List<TAFBkObject> validPostings = new List<TAFBkObject>();
            // Uses the original count, which equals the rebuilt list's length.
            for (int indBk = 0; indBk < iChildObjectCount; indBk++)
            {
                var bk = (TAFBkObject)childObjects[indBk];
                if (bk.IsValid)
                {
                    validPostings.Add(bk);
                    iLastIndBk = indBk;
                    // Only valid postings get consecutive line numbers, so skipped tax lines leave
                    // no gaps.
                    bk.row[TzPostingFilter.Zeile].Value = ++Pos;
                    bk.row[TzPostingFilter.BlgGUID].Value = GUID;
                    bk.row[TzPostingFrnFilter.BlgNr].Value = BelegNr;
                    int bookingType = bk[TAFBkEnum.BType].IntValue;
                    string accNoION = bk[TAFBkEnum.AccId].StrValue;
                    if (bookingType == 1) // Valuta
                    {
                        string CAcc = bk[TAFBkEnum.CAcc].StrValue;
                        // A Valuta line with the counter account "Div" takes its account from the
                        // nearest earlier ordinary (type 0) line.
                        if (StringComparer.OrdinalIgnoreCase.Compare(CAcc, "Div") == 0)
                        {
                            for (int i = indBk - 1; i >= 0; i--)
                            {
                                var bkPosting = (TAFBkObject)childObjects[i];
                                if (bkPosting[TAFBkEnum.BType].IntValue == 0)
                                {
                                    accNoION = bkPosting[TAFBkEnum.AccId].StrValue;
                                    bk.row[TzPostingFrnFilter.DebitAccNoION].Value = bk[TAFBkEnum.AccId].Value = accNoION;
                                    break;
                                }
                            }
                        }
                    }
                    else if (string.IsNullOrEmpty(accNoION)) // Eigenes Posting: das zum Posting gehörende Sachkonto in CAcc suchen
                    {
                        // A posting without an account borrows the counter account of the next
                        // booking that has one. If none is found, it is imported as it is and an
                        // error is logged.
                        for (int i = indBk + 1; i < childObjects.Count; i++)
                        {
                            var next = (TAFBkObject)childObjects[i];
                            if (!string.IsNullOrEmpty(next[TAFBkEnum.CAcc].StrValue))
                            {
                                accNoION = next[TAFBkEnum.CAcc].StrValue;
                                bk.row[TzPostingFrnFilter.DebitAccNoION].Value = bk[TAFBkEnum.AccId].Value = accNoION;
                                break;
                            }
                        }
                        // Wenn nicht gefunden, wird trotzdem als gewöhnliches Posting importiert und Fehlermeldung ausgegeben
                        if (string.IsNullOrEmpty(accNoION))
                        {
                            TableParseInfo tableParseInfo = (TableParseInfo)Parser.Data[TzTable.ORIGINT_Buchungssatz];
                            string ErrWrongData = TzLocalization.CreateText(156506, "Transaction [buchung.BelegNr = '{0}']: can't recognize account for posting", BelegNr);
                            tableParseInfo.AddError(ErrWrongData);
                        }
                    }

                    Guid opGUID = bk.row[TzPostingFilter.InvoiceGUID].GuidValue;
                    // A non-empty InvoiceGUID marks an open-item posting, because TAFBkObject.Init
                    // creates one whenever an item number is present.
                    if (opGUID != Guid.Empty)
                    {
                        guid = opGUID;
                        invoiceNumber = bk[TAFBkEnum.OpId].StrValue;
                        if (bk[TAFBkEnum.Flags].IntValue == 1)
                        {
                            hasFA = true;
                        }

                        TAFAccObject acc = Parser.FindAcc(accNoION);
                        // Cost centres and invalid accounts give -1, so the payment method only
                        // receives the ID of a real account.
                        int accId = acc != null && acc.IsValid && acc.IsAccount ? acc.ID : -1;

                        // The debtor item is tried first and the creditor item second. The
                        // posting's account becomes the item's account, it fills the payment
                        // method's account only when that is still empty, and it may stamp the
                        // document date as DdDatum.
                        TAFOPdObject opdObject = Parser.FindOPd(invoiceNumber);
                        if (opdObject != null && opdObject.IsValid)
                        {
                            opdObject.row[TzInvoiceFrnFilter.AccountIdION].Value = accNoION;
                            if (opdObject.dr_PayMethod != null && string.IsNullOrEmpty(opdObject.dr_PayMethod[TzPayMethodFrnFilter.CPerIdION].StringValue))
                            {
                                opdObject.dr_PayMethod[TzPayMethodFrnFilter.CPerIdION].Value = accNoION;
                                opdObject.dr_PayMethod[TzPayMethodFilter.CPerId].Value = accId;
                            }
                            if (opdObject.setFibuDatum == true)
                            {
                                DateTime BkDate = this.row[TzTransactionFilter.BelegDatum].DateValue;
                                opdObject.row[TzInvoiceFilter.DdDatum].Value = BkDate;
                            }
                        }
                        else
                        {
                            TAFOPkObject opkObject = Parser.FindOPk(invoiceNumber);
                            if (opkObject != null && opkObject.IsValid)
                            {
                                opkObject.row[TzInvoiceFrnFilter.AccountIdION].Value = accNoION;
                                if (opkObject.dr_PayMethod != null && string.IsNullOrEmpty(opkObject.dr_PayMethod[TzPayMethodFrnFilter.CPerIdION].StringValue))
                                {
                                    opkObject.dr_PayMethod[TzPayMethodFrnFilter.CPerIdION].Value = accNoION;
                                    opkObject.dr_PayMethod[TzPayMethodFilter.CPerId].Value = accId;
                                }
                                if (opkObject.setFibuDatum == true)
                                {
                                    DateTime BkDate = this.row[TzTransactionFilter.BelegDatum].DateValue;
                                    opkObject.row[TzInvoiceFilter.DdDatum].Value = BkDate;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Invalid type 2 lines are tax lines; their account is handed to a VAT line
                    // that precedes them.
                    if (bk[TAFBkEnum.BType].IntValue == 2)
                    {
                        string TaxAcc = bk[TAFBkEnum.AccId].StrValue;
                        if (! string.IsNullOrEmpty(TaxAcc))
                        {
                            int iTaxAcc = -1;
                            TAFAccObject taxAccObj = Parser.FindAcc(TaxAcc);
                            if (taxAccObj != null && taxAccObj.IsValid)
                            { 
                                iTaxAcc = taxAccObj.ID;
                            }
                            // Searches backwards from the last valid posting, but not past the
                            // previous tax line, for the nearest valid posting with a VAT code.
                            // Example: bookings 0 (VAT), 1 (tax), 2 (VAT), 3 (tax) link 1 to 0 and
                            // then 3 to 2, because iLastTxBk stops the second search at index 2.
                            for (int i = iLastIndBk; i>iLastTxBk; i--)
                            {
                                var lastValid = (TAFBkObject)childObjects[i];
                                if (! string.IsNullOrEmpty(lastValid[TAFBkEnum.TaxId].StrValue))
                                {
                                    if (lastValid.IsValid)
                                    {
                                        lastValid.row[TzPostingFilter.VATIFAcctID].Value = iTaxAcc;
                                        lastValid.row[TzPostingFrnFilter.VATIFAcctIDION].Value = TaxAcc;
                                        break;
                                    }
                                }
                            }
                            iLastTxBk = indBk;
                        }
                    }
                }
            }

            var comparer = new TAFBkObjectComparer();
            var TaxBk = validPostings;
            // Without any open-item posting this is a simple booking. Exactly two valid postings
            // whose trimmed debit and credit numbers cross each other make it a corrective
            // open-item transaction instead.
            if (guid == Guid.Empty)
            {
                TzTransactionType TType = TzTransactionType.einfache_Buchung;
                if (TaxBk.Count == 2)
                {
                    TAFBkObject pos1 = TaxBk[0];
                    TAFBkObject pos2 = TaxBk[1];
                    if (pos1.row[TzPostingFrnFilter.DebitAccNoION].StringTrimValue == pos2.row[TzPostingFrnFilter.CreditAccNoION].StringTrimValue &&
                        pos2.row[TzPostingFrnFilter.DebitAccNoION].StringTrimValue == pos1.row[TzPostingFrnFilter.CreditAccNoION].StringTrimValue)
                    {
                       TType = TzTransactionType.Korrekturposition_OP;
                    }
                }
                row[TzTransactionFilter.BelegTyp].Value = (int)TType;
                return;
            }

            if (hasFA)
            {
                // The sort runs only when the first valid posting is not the flagged one.
                if (TaxBk[0][TAFBkEnum.Flags].IntValue != 1)
                {
                    TaxBk.Sort(comparer);
                }

                // The first posting after sorting supplies the item's amount columns, for the
                // debtor item first and otherwise the creditor item. This happens only when the
                // item's MVal field is empty, so a given value is never overwritten. invoiceNumber
                // is the one of the last open-item posting seen.
                TAFOPdObject opdObject = Parser.FindOPd(invoiceNumber);
                if (opdObject != null && opdObject.IsValid && opdObject[TAFOPdEnum.MVal].Value == null)
                {
                    opdObject.row[TzInvoiceFilter.DdBetrag].Value = TaxBk[0].row[TzPostingFrnFilter.Debit].DecimalValue;
                    opdObject.row[TzInvoiceFilter.DdMwStBetrag].Value = TaxBk[0].row[TzPostingFrnFilter.DebitFC].DecimalValue;
                    opdObject.row[TzInvoiceFilter.DdSystemBetrag].Value = TaxBk[0].row[TzPostingFilter.CurrRate].DecimalValue;
                }
                else
                {
                    TAFOPkObject opkObject = Parser.FindOPk(invoiceNumber);
                    if (opkObject != null && opkObject.IsValid && opkObject[TAFOPkEnum.MVal].Value == null)
                    {
                        opkObject.row[TzInvoiceFilter.DdBetrag].Value = TaxBk[0].row[TzPostingFrnFilter.Debit].DecimalValue;
                        opkObject.row[TzInvoiceFilter.DdMwStBetrag].Value = TaxBk[0].row[TzPostingFrnFilter.DebitFC].DecimalValue;
                        opkObject.row[TzInvoiceFilter.DdSystemBetrag].Value = TaxBk[0].row[TzPostingFilter.CurrRate].DecimalValue;
                    }
                }
                // The transaction takes over the open-item GUID, and every posting is relinked to
                // it and renumbered in sorted order. Valuta lines keep their type and all others
                // become SB_Eigene.
                GUID = guid;
                row[TzTransactionFilter.GUID].Value = GUID;
                row[TzTransactionFilter.BelegTyp].Value = (int)TzTransactionType.PL_Div;
                Pos = 0;
                foreach (var bk in TaxBk)
                {
                    bk.row[TzPostingFilter.Zeile].Value = ++Pos;
                    if (bk.row[TzPostingFilter.BookingType].IntValue != (int)TzBookingType.Valuta)
                    {
                        bk.row[TzPostingFilter.BookingType].Value = (int)TzBookingType.SB_Eigene;
                    }
                    bk.row[TzPostingFilter.InvoiceGUID].Value = guid;
                    bk.row[TzPostingFilter.BlgGUID].Value = guid;
                }
            }
            else
            {
                // Otherwise the transaction is Multi, and only the first posting that carries the
                // remembered GUID becomes the placeholder.
                row[TzTransactionFilter.BelegTyp].Value = (int)TzTransactionType.Multi;
                foreach (var bk in TaxBk)
                {
                    if (bk.row[TzPostingFilter.InvoiceGUID].GuidValue == guid)
                    {
                        bk.row[TzPostingFilter.BookingType].Value = (int)TzBookingType.PlaceHolder;
                        return;
                    }
                }
            }
        }

       /// <summary>
       /// Works on the whole table and only when the fiscal-year table holds exactly one row.
       /// Invalid documents are neither renumbered nor counted for the date range.
       /// </summary>
       public override void PreProcessing()
        {
            base.PreProcessing();
            TzDataTable YearInfoTable = Parser.AddonTable(TzTable.ORIGINT_Geschaeftsjahr);
            if (YearInfoTable.Rows.Count == 1)
            {
                var YearInfoRow = YearInfoTable.Rows[0];

                DateTime DateMin = DateTime.MaxValue, DateMax = DateTime.MinValue;
                foreach (TAFObject xbl in tafTableInfo.Objects)
                {
                    if (xbl is TAFBlgObject)
                    {
                        TAFBlgObject blg = xbl as TAFBlgObject;
                        if (blg.IsValid)
                        {
                            // An empty number field becomes 0. That 0 then becomes -1 below, while
                            // negative numbers get a fresh number from NumArray.Add based on their
                            // absolute value and a conversion notice is logged.
                            if (string.IsNullOrEmpty(blg[TAFBlgEnum.BlgNr].StrValue))
                            {
                                blg.row[TzTransactionFilter.BelegNr].Value = 0;
                            }
                            int BelegNr = blg.row[TzTransactionFilter.BelegNr].IntValue;
                            int newBelegNr = BelegNr;
                            if (BelegNr < 0)
                            {
                                newBelegNr = Parser.NumArray.Add(Math.Abs(BelegNr));
                                string ErrWrongData = TzLocalization.CreateText(155536, "Transaction [buchung.BelegNr = '{0}'] has been converted to '{1}'", BelegNr, newBelegNr);
                                TableParseInfo tableParseInfo = (TableParseInfo)Parser.Data[TzTable.ORIGINT_Buchungssatz];
                                tableParseInfo.AddError(ErrWrongData);
                            }
                            else if (BelegNr == 0)
                            {
                                newBelegNr = -1;
                            }
                            blg.row[TzTransactionFilter.BelegNr].Value = newBelegNr;

                            var BlgDate = blg.row[TzTransactionFilter.BelegDatum].DateValue;
                            // The extreme DateTime values count as no date and are ignored. If no
                            // date remains, the current date is used for both ends.
                            if (BlgDate > DateTime.MinValue && BlgDate < DateMin)
                            {
                                DateMin = BlgDate;
                            }
                            if (BlgDate < DateTime.MaxValue && BlgDate > DateMax)
                            {
                                DateMax = BlgDate;
                            }
                        }
                    }
                }

                if (DateMin == DateTime.MaxValue)
                {
                    DateMin = DateTime.Now;
                }
                if (DateMax == DateTime.MinValue)
                {
                    DateMax = DateTime.Now;
                }
                string FYearName = string.Empty;
                // The name is one year, or "first/last" year when the documents span several
                // years.
                if (DateMax.Year != DateMin.Year)
                {
                    FYearName = DateMin.Year.ToString() + "/" +DateMax.Year.ToString();
                }
                else
                {
                    FYearName = DateMin.Year.ToString();
                }
                // The range is widened to whole calendar years, from January 1 of the first year
                // to December 31 of the last.
                DateMin = new DateTime(DateMin.Year, 1, 1);
                DateMax = new DateTime(DateMax.Year, 12, 31);
                // When closings are imported, the fiscal year's name and dates are left unchanged,
                // while the VAT period start below is set in either case.
                if (Parser.Settings.ImportKind != TzImportKind.ImportiereAbschluesse)
                {
                    YearInfoRow[TzFiscalYearFilter.Bezeichnung].Value = FYearName;
                    YearInfoRow[TzFiscalYearFilter.VonDatum].Value = YearInfoRow[TzFiscalYearFilter.Verein_Von].Value = DateMin.Date;
                    YearInfoRow[TzFiscalYearFilter.BisDatum].Value = YearInfoRow[TzFiscalYearFilter.Verein_Bis].Value = DateMax.Date;
                }

                var mwStIF = Parser.AddonTable(TzTable.Globus_MwStIFPeriode);
                if (mwStIF.Rows.Count == 1)
                {
                    mwStIF.Rows[0][TzVATPeriodFilter.BeginnDatum].Value = DateMin;
                }
            }
        }
   }
}
