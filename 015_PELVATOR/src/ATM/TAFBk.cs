/*
 * Turns one parsed booking record into a posting row by resolving its accounts, VAT code, currency
 * amounts, open item and person reference through the Parser lookups. Init is the only method and
 * writes every result into row, partly rewriting this record's own fields too. The enclosing
 * record must be a TAFBlgObject, because its document date is read for the VAT code conversion.
 * TAFBlgObject.Init later relies on what is written here, above all the InvoiceGUID, which is
 * non-empty exactly when the record carries an open-item number.
 */
using System;
using IxtaVik;

namespace ATM
{
    public class TAFBkObject : TAFObject
    {
        public TAFBkObject(TAFTableInfo tafTableInfo) : base(tafTableInfo)
        {
        }

        public override void Init()
        {
            base.Init();
            Boolean vatSwissRounded = false;
            // BookingType drives the branches below: 1 swaps the account roles and marks the row
            // as Valuta, 2 discards the row entirely, and 3 copies the net amounts into the VAT
            // amount columns.
            int BookingType = this[TAFBkEnum.BType].IntValue;
            // Stays null unless the debit account resolves to a real account, so cost centres and
            // unknown accounts take the foreign-currency path further down.
            bool? IsCurFC = null;
            // Starts at 1 and is replaced only by the account currency's rate, or by a rate
            // derived from the amounts themselves.
            decimal CurAcountRate = 1M;
            string accNoION = this[TAFBkEnum.AccId].StrValue;
            string CAcc = this[TAFBkEnum.CAcc].StrValue;
            // For type 1 the counter account becomes the debit account, and the original account
            // is kept as the unknown reference, with its ID when the lookup finds it.
            if (BookingType == 1) // Valuta, Sachkonto oder Kostenstelle und CAcc gewechelt
            {
                string TAcc = accNoION;
                accNoION = CAcc;
                TAFAccObject objTAcc = Parser.FindAcc(TAcc);
                if (objTAcc != null) // Unter TAcc wurde in der Buchhaltung ein Sachkonto oder Kostenstelle gefunden
                {
                    row[TzPostingFrnFilter.UnknownIION].Value = TAcc;
                    row[TzPostingFilter.UnknownID].Value = objTAcc.ID;
                }
                else                // Unter TAcc wurde in der Buchhaltung nichts gefunden
                {
                    row[TzPostingFrnFilter.UnknownIION].Value = TAcc;
                }
            }
            // A cost centre is never kept as the debit account: it is cleared, DebitAccID becomes
            // -1 and it moves to the unknown columns. For type 1 this overwrites the unknown
            // values set just above.
            if (! string.IsNullOrEmpty(accNoION))
            {
                TAFAccObject debitAcc = Parser.FindAcc(accNoION);
                if (debitAcc != null) // Unter accNoION wurde in der Buchhaltung ein Sachkonto oder Kostenstelle gefunden
                {
                    if (debitAcc.IsCostCenter == true)
                    {
                        this[TAFBkEnum.AccId].Value = null;
                        row[TzPostingFilter.DebitAccID].Value = -1;
                        row[TzPostingFrnFilter.DebitAccNoION].Value = null;
                        row[TzPostingFrnFilter.UnknownIION].Value  = accNoION;
                        row[TzPostingFilter.UnknownID].Value = debitAcc.ID;
                    }
                    else if (debitAcc.IsAccount == true)
                    {
                        row[TzPostingFilter.DebitAccID].Value = debitAcc.ID;
                        IsCurFC = debitAcc[TAFAccEnum.CurId].Value == null;
                        string curIoN = debitAcc[TAFAccEnum.CurId].StrValue;
                        // The earlier assignment from the null check is always overridden here. An
                        // account without a currency code is treated as booked in the own
                        // currency, while one with a code uses that currency's rate when the
                        // currency is found.
                        if (string.IsNullOrEmpty(curIoN))
                        {
                            IsCurFC = true;
                        }
                        else
                        {
                            IsCurFC = false;
                            TAFFCurObject curObject = Parser.FindFCur(curIoN);
                            if (curObject != null)
                            {
                                CurAcountRate = curObject[TAFFCurEnum.Rate].DecValue;
                            }
                        }
                    }
                }
                else // Unter accNoION wurde in der Buchhaltung nichts gefunden
                {
                    // Unresolved account numbers are kept as text, so the target can still show
                    // them.
                    row[TzPostingFrnFilter.DebitAccNoION].Value = accNoION;
                }
            }
            if (! string.IsNullOrEmpty(CAcc))
            {
                // The literal "Div" in any letter case stands for no single counter account, so
                // the credit number falls back to the column default.
                if (StringComparer.OrdinalIgnoreCase.Compare(CAcc, "Div") == 0)
                {
                    row[TzPostingFrnFilter.CreditAccNoION].Value = row[TzPostingFrnFilter.CreditAccNoION].DefValue;
                }
                else
                {
                    TAFAccObject CreditAcc = Parser.FindAcc(CAcc);
                    if (CreditAcc != null && CreditAcc.IsAccount == true)
                    {
                        // For type 1 a real counter account is moved onto the debit side and the
                        // credit side is emptied (CreditAccID -1), which repeats the swap at the
                        // top on this record's own fields.
                        if (BookingType == 1)
                        {
                            this[TAFBkEnum.CAcc].Value = null;
                            this[TAFBkEnum.AccId].Value = CAcc;
                            row[TzPostingFrnFilter.DebitAccNoION].Value = CAcc;
                            row[TzPostingFilter.CreditAccID].Value = -1;
                            row[TzPostingFrnFilter.CreditAccNoION].Value = null;
                        }
                        else
                        {
                            row[TzPostingFilter.CreditAccID].Value = CreditAcc.ID;
                        }
                    }
                }
            }

            decimal VATRate = 0M;
            decimal VATQuote = 100M;
            string taxAccId = this[TAFBkEnum.TaxId].StrValue;
            if (! string.IsNullOrEmpty(taxAccId))
            {
                TAFBlgObject objBlg = (TAFBlgObject)parentObject;
                // The lookup below uses the unconverted code, and only the fallback and the stored
                // VATIdION use the date-converted one.
                string taxAccIdConverted = Parser.GetVATConverted(taxAccId, objBlg.row[TzTransactionFilter.BelegDatum].DateValue);
                TAFTaxObject taxObj = Parser.FindTax(taxAccId);
                if (taxObj != null && taxObj.IsValid)
                {
                    row[TzPostingFilter.VATID].Value = taxObj.ID;

                    // A rate or quote given on the booking wins over the VAT code's default, and
                    // the quote stays 100 when no VAT code applies.
                    if (this[TAFBkEnum.Rate].Value == null)
                        VATRate = taxObj.row[TzVATFrnFilter.SatzProzent].DecimalValue;
                    else
                        VATRate = this[TAFBkEnum.Rate].DecValue;
                    row[TzPostingFilter.VATRate].Value = VATRate;

                    if (this[TAFBkEnum.Quote].Value == null)
                        VATQuote = taxObj.row[TzVATFrnFilter.QuoteProzent].DecimalValue;
                    else
                        VATQuote = this[TAFBkEnum.Quote].DecValue;
                    row[TzPostingFilter.VATQuote].Value = VATQuote;

                    // Schweizer Rundung der MWST (Obbenix hat dafür keine Spalte beim MWST-Code: sie gilt für den ganzen Mandanten)
                    vatSwissRounded = Parser.isVATSwissRounded;
                }
                else
                {
                    // The fallback reads VAT data straight from the target only when no tax
                    // records were parsed at all and the client already exists. Otherwise rate and
                    // quote stay 0 and 100.
                    if (Parser.GetTableInfo(TAFTable.Tax).Objects.Count == 0 && !Parser.Settings.IsNewClient)
                    {
                        TzDataRow taxRow = Parser.GetNeededVAT(taxAccIdConverted, objBlg.row[TzTransactionFilter.BelegDatum].DateValue);
                        if (taxRow != null)
                        {
                            VATRate = taxRow[TzVATFrnFilter.SatzProzent].DecimalValue;
                            VATQuote = taxRow[TzVATFrnFilter.QuoteProzent].DecimalValue;
                            // Schweizer Rundung der MWST (Obbenix hat dafür keine Spalte beim MWST-Code: sie gilt für den ganzen Mandanten)
                            vatSwissRounded = Parser.isVATSwissRounded;

                            row[TzPostingFilter.VATID].Value = taxRow.ID;
                            row[TzPostingFilter.VATRate].Value = VATRate;
                            row[TzPostingFilter.VATQuote].Value = VATQuote;
                        }
                    }
                }
                row[TzPostingFrnFilter.VATIdION].Value = taxAccIdConverted;
            }
            // Gross amounts are split into net and VAT parts, which CalcVATAmount returns through
            // its ref arguments, once for the own currency and once for the foreign currency. The
            // split uses the parser-wide rounding setting rather than the local flag.
            if (this[TAFBkEnum.MkTxB].IntValue == 1) // Bruttobetrag
            {
                decimal dMY = row[TzPostingFrnFilter.Debit].DecimalValue;
                decimal dMN = 0M;
                decimal dMB = 0M;
                TzFormat.CalcVATAmount(dMY, VATRate, VATQuote, true, Parser.isVATSwissRounded, ref dMN, ref dMB);
                row[TzPostingFilter.DebitMY].Value = dMN;
                row[TzPostingFilter.DebitVATAmountMY].Value = dMB;
                decimal dFC = row[TzPostingFrnFilter.DebitFC].DecimalValue;
                decimal dFCN = 0M;
                decimal dFCB = 0M;
                TzFormat.CalcVATAmount(dFC, VATRate, VATQuote, true, Parser.isVATSwissRounded, ref dFCN, ref dFCB);
                row[TzPostingFilter.DebitFC].Value = dFCN;
                row[TzPostingFilter.DebitVATAmountFC].Value = dFCB;
            }

            switch (BookingType)
            {
                case 1: // Valuta
                    row[TzPostingFilter.BookingType].Value = (int)TzBookingType.Valuta;
                    break;
                case 2: // Steuer
                    // Tax lines become no posting at all. TAFBlgObject instead attaches their
                    // account to the preceding posting that has a VAT code.
                    row = null;
                    return;
                case 3: // Korrekturposition im OP
                    // For corrective open-item lines the net amount is copied as the VAT amount.
                    // With the sum at the end, Debit therefore becomes twice DebitMY.
                    row[TzPostingFilter.DebitVATAmountMY].Value = row[TzPostingFilter.DebitMY].DecimalValue;
                    row[TzPostingFilter.DebitVATAmountFC].Value = row[TzPostingFilter.DebitFC].DecimalValue;
                    break;
                case 0:
                    break;
                default:
                    break;
            }
            // Own-currency accounts mirror the own-currency amounts into the foreign columns with
            // rate 1.
            if (IsCurFC == true)
            {
                row[TzPostingFilter.DebitFC].Value = row[TzPostingFilter.DebitMY].Value;
                row[TzPostingFilter.DebitVATAmountFC].Value = row[TzPostingFilter.DebitVATAmountMY].Value;
                row[TzPostingFilter.CurrRate].Value = 1;
            }
            else
            {
                // When a foreign value is present, the rate is derived from net own and foreign
                // amounts, or from the gross ones in the ValBtFW branch. A zero own amount skips
                // the derivation and keeps CurAcountRate.
                if (this[TAFBkEnum.ValFW].Value != null)
                {
                    decimal bSB = 1M;
                    decimal kR = row[TzPostingFilter.DebitMY].DecimalValue;
                    decimal kF = row[TzPostingFilter.DebitFC].DecimalValue;
                    decimal mR = row[TzPostingFilter.DebitVATAmountMY].DecimalValue;
                    if (kR != 0M)
                    {
                        TzFormat.CalcRate(kR, kF, bSB, ref CurAcountRate);
                    }
                    row[TzPostingFilter.CurrRate].Value = CurAcountRate;
                    if (this[TAFBkEnum.MkTxB].IntValue != 1) // Nicht Bruttobetrag
                    {
                        // For net input the foreign VAT amount comes from the own-currency VAT
                        // amount at the rate just set. For gross input the split above already
                        // produced it.
                        row[TzPostingFilter.DebitVATAmountFC].Value = TzFormat.CalcFCAmount(mR, CurAcountRate, bSB);
                    }
                }
                else if (this[TAFBkEnum.ValBtFW].Value != null)
                {
                    decimal bSB = 1M;
                    decimal kR = row[TzPostingFrnFilter.Debit].DecimalValue;
                    decimal kF = row[TzPostingFrnFilter.DebitFC].DecimalValue;
                    decimal mR = row[TzPostingFilter.DebitVATAmountMY].DecimalValue;
                    if (kR != 0M)
                    {
                        TzFormat.CalcRate(kR, kF, bSB, ref CurAcountRate);
                    }
                    row[TzPostingFilter.CurrRate].Value = CurAcountRate;
                    if (this[TAFBkEnum.MkTxB].IntValue != 1) // Nicht Bruttobetrag
                    {
                        row[TzPostingFilter.DebitVATAmountFC].Value = TzFormat.CalcFCAmount(mR, CurAcountRate, bSB);
                    }
                }
                else // kein Valuta
                {
                    // Without any foreign value the foreign columns are zeroed, yet the account
                    // rate is still stored.
                    row[TzPostingFilter.DebitFC].Value = 0;
                    row[TzPostingFilter.DebitVATAmountFC].Value = 0;
                    row[TzPostingFilter.CurrRate].Value = CurAcountRate;
                }
            }
            // The gross totals are always rebuilt from net plus VAT, so any Debit value read above
            // is replaced here.
            row[TzPostingFrnFilter.Debit].Value = row[TzPostingFilter.DebitMY].DecimalValue + row[TzPostingFilter.DebitVATAmountMY].DecimalValue;
            row[TzPostingFrnFilter.DebitFC].Value = row[TzPostingFilter.DebitFC].DecimalValue + row[TzPostingFilter.DebitVATAmountFC].DecimalValue;
            row[TzPostingFilter.IsDebit].Value = !this[TAFBkEnum.Type].BoolValue;
            // Rundung der Buchung: Obbenix hat dafür keine Spalte, die Buchung rechnet mit der Rundung des Mandanten
            string invoiceNumber = this[TAFBkEnum.OpId].StrValue;
            if (!string.IsNullOrEmpty(invoiceNumber))
            {
                // A fresh GUID guarantees a non-empty InvoiceGUID whenever an open-item number
                // exists, even if no debtor or creditor item matches. TAFBlgObject uses that to
                // detect open-item postings.
                row[TzPostingFilter.InvoiceGUID].Value = Guid.NewGuid(); // Guid des offenen Postens (Rechnungsnummer)
                row[TzPostingFrnFilter.InvoiceNoION].Value = invoiceNumber;
                // Debtor items are searched before creditor items, and the first valid match
                // supplies the GUID.
                TAFOPdObject opdObject = Parser.FindOPd(invoiceNumber);
                if (opdObject != null && opdObject.IsValid)
                {
                    row[TzPostingFilter.InvoiceGUID].Value = opdObject.GUID;
                }
                else
                {
                    TAFOPkObject opkObject = Parser.FindOPk(invoiceNumber);
                    if (opkObject != null && opkObject.IsValid)
                    {
                        row[TzPostingFilter.InvoiceGUID].Value = opkObject.GUID;
                    }
                }
            }
            string personId = this[TAFBkEnum.PkKey].StrValue;
            if (! string.IsNullOrEmpty(personId))
            {
                // The person key is resolved the same way, debtor first and creditor second,
                // taking the address ID and the matching account number column.
                TAFPKdObject pkdObject = Parser.FindPKd(personId);
                if (pkdObject != null && pkdObject.IsValid)
                {
                    row[TzPostingFrnFilter.CompanyAddressID].Value = pkdObject.ID;
                    row[TzPostingFrnFilter.AccountNo].Value = pkdObject.row[TzDebtorFrnFilter.DiA_Account_No].Value;
                }
                else
                {
                    TAFPKkObject pkkObject = Parser.FindPKk(personId);
                    if (pkkObject != null && pkkObject.IsValid)
                    {
                        row[TzPostingFrnFilter.CompanyAddressID].Value = pkkObject.ID;
                        row[TzPostingFrnFilter.AccountNo].Value = pkkObject.row[TzCreditorFrnFilter.KrA_Account_No].Value;
                    }
                }
            }
            // Both texts are joined with one space, so two empty texts still yield a single space.
            row[TzPostingFilter.Text].Value = this[TAFBkEnum.Text].StrValue + " " + this[TAFBkEnum.Text2].StrValue;
        }
    }
}
