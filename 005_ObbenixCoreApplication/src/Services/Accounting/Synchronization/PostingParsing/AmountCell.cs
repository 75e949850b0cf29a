/*
 * Cells for the numeric columns: amount, debit, credit and balance, each in base and foreign
 * currency, plus the exchange rate. Each passes the raw value and its ColumnType to DecimalCell,
 * which does the parsing. Only ExchangeRateCell adds anything of its own.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public class AmountCell : DecimalCell
    {
        public AmountCell(object inputValue) : base(inputValue, ColumnType.Amount)
        {
        }
    }

    public class FcAmountCell : DecimalCell
    {
        public FcAmountCell(object inputValue) : base(inputValue, ColumnType.FcAmount)
        {
        }
    }

    public class DebitCell : DecimalCell
    {
        public DebitCell(object inputValue) : base(inputValue, ColumnType.Debit)
        {
        }
    }

    public class FcDebitCell : DecimalCell
    {
        public FcDebitCell(object inputValue) : base(inputValue, ColumnType.FcDebit)
        {
        }
    }
    public class CreditCell : DecimalCell
    {
        public CreditCell(object inputValue) : base(inputValue, ColumnType.Credit)
        {
        }
    }
    public class FcCreditCell : DecimalCell
    {
        public FcCreditCell(object inputValue) : base(inputValue, ColumnType.FcCredit)
        {
        }
    }

    public class BalanceCell : DecimalCell
    {
        public BalanceCell(object inputValue) : base(inputValue, ColumnType.Balance)
        {
        }
    }

    public class FcBalanceCell : DecimalCell
    {
        public FcBalanceCell(object inputValue) : base(inputValue, ColumnType.FcBalance)
        {
        }
    }

    public class ExchangeRateCell : DecimalCell
    {
        /// <summary>
        /// Only the exchange rate overrides DecimalCell's DecimalNumbers, setting it to 6; every
        /// other cell here keeps the base value.
        /// </summary>
        protected override int DecimalNumbers => 6;

        public ExchangeRateCell(object inputValue) : base(inputValue, ColumnType.ExchangeRate)
        {
        }
    }
}
