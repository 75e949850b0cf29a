/*
 * Turns one row's typed cells into a Posting by walking the cells in order and writing the
 * matching field for each cell type. Because cells are applied in sequence, a later cell for the
 * same field overwrites an earlier one. Any cell that sets IsDebit can override a direction set by
 * a previous cell. Amounts are stored with the direction held in IsDebit, zero amounts leave the
 * posting untouched, and unknown cell types are ignored.
 */
using System;
using System.Collections.Generic;
using static Obbenix.Core.Common.DTO.Accounting.Syncronization.ColumnType;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public partial class PostingFactory : IPostingFactory
    {
        public IPosting CreatePosting(IEnumerable<ICell> cells)
        {
            var posting = new Posting();
            foreach (var cell in cells)
            {
                // Reset to null for every cell and passed by reference to IsDebitCreditExists, so
                // nothing from an earlier cell is carried in it.
                bool? isDebit = default;

                // Each case casts to the cell class matching the type, so a cell whose Type and
                // class disagree throws InvalidCastException.
                switch (cell.Type)
                {
                    case Date:
                        posting.Date = ((DateCell)cell).Value;
                        break;
                    case AccountCode:
                        posting.AccountCode = ((AccountCodeCell)cell).Value;
                        break;
                    case Amount:
                        var amount = ((AmountCell)cell).Value;
                        // A signed single-column amount of -250 is stored as 250. If
                        // IsDebitCreditExists returns false, the sign sets IsDebit, here to false.
                        // Zero leaves both Amount and IsDebit unset.
                        if (amount != 0)
                        {
                            posting.Amount = Math.Abs(amount);

                            if (!IsDebitCreditExists(ref isDebit, cells))
                            {
                                posting.IsDebit = amount >= 0;
                            }
                        }
                        break;
                    case FcAmount:
                        var fcAmount = ((FcAmountCell)cell).Value;
                        if (fcAmount != 0)
                        {
                            posting.FcAmount = Math.Abs(fcAmount);
                            // Handled like Amount. Because it also writes IsDebit, an FcAmount
                            // cell after an Amount cell decides the direction.
                            if (!IsDebitCreditExists(ref isDebit, cells))
                            {
                                posting.IsDebit = fcAmount >= 0;
                            }
                        }
                        break;
                    case Balance:
                        posting.Balance = ((BalanceCell)cell).Value;
                        break;
                    case CreditAmount:
                        var creditAmount = ((CreditCell)cell).Value;
                        // Separate credit and debit columns set the direction by whichever one is
                        // non-zero, and their values are stored as given without Math.Abs. If both
                        // are non-zero, the one later in the cells wins.
                        if (creditAmount != 0)
                        {
                            posting.IsDebit = false;
                            posting.Amount = creditAmount;
                        }
                        break;
                    case DebitAmount:
                        var debitAmount = ((DebitCell)cell).Value;
                        if (debitAmount != 0)
                        {
                            posting.IsDebit = true;
                            posting.Amount = debitAmount;
                        }
                        break;
                    case FcCreditAmount:
                        var fcCreditAmount = ((FcCreditCell)cell).Value;
                        // The foreign-currency credit and debit columns set the direction too, so
                        // they can override a direction set by base-amount cells earlier in the
                        // list.
                        if (fcCreditAmount != 0)
                        {
                            posting.IsDebit = false;
                            posting.FcAmount = fcCreditAmount;
                        }
                        break;
                    case FcDebitAmount:
                        var fcDebitAmount = ((FcDebitCell)cell).Value;
                        if (fcDebitAmount != 0)
                        {
                            posting.IsDebit = true;
                            posting.FcAmount = fcDebitAmount;
                        }
                        break;
                    case FcBalance:
                        posting.FcBalance = ((FcBalanceCell)cell).Value;
                        break;
                    case ExchangeRate:
                        posting.ExchangeRate = ((ExchangeRateCell)cell).Value;
                        break;
                    case Text:
                        posting.Text = ((TextCell)cell).Value;
                        break;
                    case VatCode:
                        posting.VatCode = ((VatCodeCell)cell).Value;
                        break;
                    case CurrencyCode:
                        posting.CurrencyCode = ((CurrencyCodeCell)cell).Value;
                        break;
                    // Types without a case here produce no change to the posting.
                    default:
                        break;
                }
            }
            return posting;
        }
    }
}
