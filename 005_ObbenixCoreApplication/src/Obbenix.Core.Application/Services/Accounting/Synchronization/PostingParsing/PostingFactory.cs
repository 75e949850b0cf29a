/*
 * Turns one row of typed cells into a Posting. CreatePosting walks the cells in order and, by each
 * cell's Type, copies the parsed value into the matching Posting property, so when two cells set
 * the same property the later one wins. Signed Amount and FcAmount columns set the side from their
 * sign, unless the partial helper IsDebitCreditExists reports debit or credit columns; those
 * columns then decide the side. Zero amounts never touch Amount, FcAmount or IsDebit.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public partial class PostingFactory : IPostingFactory
    {
        /// <summary>
        /// Each cell's runtime class must match its Type, for example a Date type on a DateCell.
        /// Otherwise the as-cast yields null and reading Value throws NullReferenceException. The
        /// cells' IsValid is not consulted here.
        /// </summary>
        public IPosting CreatePosting(IEnumerable<ICell> cells)
        {
            var posting = new Posting();

            foreach (var cell in cells)
            {
                // Declared inside the loop, so it starts as null for every cell; it is passed by
                // ref so that IsDebitCreditExists can store its answer.
                bool? isDebitCreditExists = null;

                switch (cell.Type)
                {
                    case ColumnType.Date:
                        posting.Date = (cell as DateCell).Value;
                        break;
                    case ColumnType.AccountCode:
                        posting.AccountCode = (cell as AccountCodeCell).Value;
                        break;
                    case ColumnType.Amount:
                        {
                            var amount = (cell as AmountCell).Value;
                            // A zero amount is skipped, which leaves the side to another column.
                            if (amount != decimal.Zero)
                            {
                                // Example: -150 with no debit or credit columns gives Amount 150
                                // and IsDebit false, while +150 gives IsDebit true.
                                posting.Amount = Math.Abs(amount);
                                if (!IsDebitCreditExists(ref isDebitCreditExists, cells))
                                {
                                    posting.IsDebit = amount >= decimal.Zero;
                                }
                            }
                        }
                        break;
                    case ColumnType.FcAmount:
                        {
                            var fcAmount = (cell as FcAmountCell).Value;
                            if (fcAmount != decimal.Zero)
                            {
                                // Works like the Amount case for the foreign-currency value, and
                                // it can overwrite IsDebit set by an earlier local column.
                                posting.FcAmount = Math.Abs(fcAmount);
                                if (!IsDebitCreditExists(ref isDebitCreditExists, cells))
                                {
                                    posting.IsDebit = fcAmount >= decimal.Zero;
                                }
                            }
                        }
                        break;
                    case ColumnType.Balance:
                        // Balance, FcBalance and ExchangeRate are copied even when they are zero.
                        posting.Balance = (cell as BalanceCell).Value;
                        break;
                    case ColumnType.Credit:
                        {
                            // Credit and debit values are stored as given, without Math.Abs, and
                            // fix the side directly; for example, Debit 80 gives Amount 80 and
                            // IsDebit true.
                            var credit = (cell as CreditCell).Value;
                            if (credit != decimal.Zero)
                            {
                                posting.IsDebit = false;
                                posting.Amount = credit;
                            }
                        }
                        break;
                    case ColumnType.Debit:
                        {
                            var debit = (cell as DebitCell).Value;
                            if (debit != decimal.Zero)
                            {
                                posting.IsDebit = true;
                                posting.Amount = debit;
                            }
                        }
                        break;
                    case ColumnType.FcCredit:
                        {
                            // Foreign-currency credit and debit set FcAmount and the side in the
                            // same way, so when local and foreign columns are both present, the
                            // last nonzero one in cell order decides IsDebit.
                            var fcCredit = (cell as FcCreditCell).Value;
                            if (fcCredit != decimal.Zero)
                            {
                                posting.IsDebit = false;
                                posting.FcAmount = fcCredit;
                            }
                        }
                        break;
                    case ColumnType.FcDebit:
                        {
                            var fcDebit = (cell as FcDebitCell).Value;
                            if (fcDebit != decimal.Zero)
                            {
                                posting.IsDebit = true;
                                posting.FcAmount = fcDebit;
                            }
                        }
                        break;
                    case ColumnType.FcBalance:
                        posting.FcBalance = (cell as FcBalanceCell).Value;
                        break;
                    case ColumnType.ExchangeRate:
                        posting.ExchangeRate = (cell as ExchangeRateCell).Value;
                        break;
                    case ColumnType.Text:
                        // Text and code cells are copied as parsed, and a TextCell may hand over
                        // null.
                        posting.Text = (cell as TextCell).Value;
                        break;
                    case ColumnType.VatCode:
                        posting.VatCode = (cell as VatCodeCell).Value;
                        break;
                    case ColumnType.Currency:
                        posting.CurrencyCode = (cell as CurrencyCodeCell).Value;
                        break;
                }
            }

            return posting;
        }
    }
}
