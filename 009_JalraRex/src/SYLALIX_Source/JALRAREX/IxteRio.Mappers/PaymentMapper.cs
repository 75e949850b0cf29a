/*
 * Turns payment transactions from the accounting DataSet into PaymentMsgDto messages. FromDataSet
 * walks each row of the "Payment" table and hands that transaction's postings and person role to
 * GetPayments. It then stamps the account code and tenant on each result. GetPayments sorts the
 * postings and groups consecutive rows by ParentGuid into one payment each. It accumulates signed
 * amounts by posting type and rounds them at the end.
 */
using IxteRio.Messaging.Obbenix;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
    public static class PaymentMapper
    {
        public static List<PaymentMsgDto> FromDataSet(DataSet ds, string tenantGuid)
        {
            List<PaymentMsgDto> payments = new List<PaymentMsgDto>();
            IDictionary<Guid, List<TzDataRow>> postingsByTransactionGuid = DataTableHelper.ToDictionary<Guid>(ds.Tables["Posting"], TzPostingFilter.Guid);

            foreach (TzDataRow transactionRow in new TzDataTable(ds.Tables["Payment"]).Rows)
            {
                // Every payment row must have postings under its Guid; a missing key makes the
                // IDictionary indexer throw KeyNotFoundException. The Role column is cast straight
                // to TzPersonRole and decides the sign convention.
                foreach (PaymentMsgDto payment in GetPayments(postingsByTransactionGuid[transactionRow.Guid], (TzPersonRole)transactionRow[TzPaymentFilter.Role].IntValue))
                {
                    // Every payment split from one transaction shares that transaction's creditor
                    // code.
                    payment.AccountCode = transactionRow[TzPaymentFrnFilter.CredtorCode].StringTrimValue;
                    payment.TenantGuid = tenantGuid;
                    payments.Add(payment);
                }
            }

            return payments;
        }

        private static List<PaymentMsgDto> GetPayments(List<TzDataRow> postings, TzPersonRole personRole)
        {
            List<PaymentMsgDto> payments = new List<PaymentMsgDto>();
            // A new payment starts whenever ParentGuid changes, so this order is what keeps rows
            // with the same parent adjacent and in Sequence order. Within a group, later
            // assignments overwrite earlier ones.
            postings = postings
                .OrderBy(dr => dr[TzPostingFilter.Guid].GuidValue)
                .ThenBy(dr => dr[TzPostingFilter.ParentGuid].GuidValue)
                .ThenBy(dr => dr[TzPostingFilter.Sequence].IntValue)
                .ToList();

            Guid identityParent = Guid.Empty;
            // identityParent starts at Guid.Empty and rows with an empty parent are skipped, so
            // the first counted row always opens a new payment and this initial object is never
            // added.
            PaymentMsgDto currentPaymentTransaction = new PaymentMsgDto();

            foreach (TzDataRow postingRow in postings)
            {
                if (postingRow[TzPostingFilter.ParentGuid].GuidValue == Guid.Empty) continue; // Skip header lines

                if (identityParent != postingRow[TzPostingFilter.ParentGuid].GuidValue)
                {
                    currentPaymentTransaction = new PaymentMsgDto();
                    payments.Add(currentPaymentTransaction);
                    identityParent = postingRow[TzPostingFilter.ParentGuid].GuidValue;
                    currentPaymentTransaction.InvoiceNumber = postingRow[TzPostingFrnFilter.JournalAccountCode].StringTrimValue;
                    currentPaymentTransaction.PaymentText = postingRow[TzPostingFilter.DescrString].StringTrimValue;
                }

                int multiplier = 1;
                // For a debtor, a debit counts as +1 and a credit as -1; for any other role it is
                // the reverse.
                if (personRole == TzPersonRole.Debtor)
                {
                    multiplier = postingRow[TzPostingFilter.BooleanDebit].BooleanValue ? 1 : -1;
                }
                else // Creditor
                {
                    multiplier = !postingRow[TzPostingFilter.BooleanDebit].BooleanValue ? 1 : -1;
                }

                // Amounts are taken VAT-inclusive; for example, 100 net plus 21 VAT gives 121.
                decimal amount = postingRow[TzPostingFilter.AmountInTransCurrency].DecimalValue + postingRow[TzPostingFilter.AmountVat].DecimalValue;

                switch ((TzPostingType)postingRow[TzPostingFilter.Type].IntValue)
                {
                    case TzPostingType.Bank:
                    case TzPostingType.Cash:
                    case TzPostingType.Journal:
                        // Bank, cash and journal lines flip the sign and replace PayAmount,
                        // discarding any invoice amount added earlier in the same group. For
                        // example, a debtor credit of 121 gives multiplier -1 and a PayAmount of
                        // 121.
                        amount *= -multiplier;
                        currentPaymentTransaction.PayAmount = amount;
                        break;
                    case TzPostingType.WriteOffs:
                        amount *= multiplier;
                        currentPaymentTransaction.WriteOff = amount;
                        break;
                    case TzPostingType.Discount:
                        amount *= multiplier;
                        currentPaymentTransaction.Discount = amount;
                        break;
                    case TzPostingType.Invoice:
                        amount *= -multiplier;
                        // Invoice lines add to PayAmount instead of replacing it, so several
                        // invoice postings in one group accumulate.
                        currentPaymentTransaction.PayAmount += amount;
                        break;
                    default: break;
                }
            }

            // Round all decimals toprevent errors when comparing payment amounts
            foreach (PaymentMsgDto payment in payments)
            {
                // Rounding is away from zero; for example, 10.125 becomes 10.13 and -10.125
                // becomes -10.13.
                payment.PayAmount = Math.Round(payment.PayAmount, 2, MidpointRounding.AwayFromZero);
                payment.WriteOff = Math.Round(payment.WriteOff, 2, MidpointRounding.AwayFromZero);
                payment.Discount = Math.Round(payment.Discount, 2, MidpointRounding.AwayFromZero);
            }
            return payments;
        }
    }
}
