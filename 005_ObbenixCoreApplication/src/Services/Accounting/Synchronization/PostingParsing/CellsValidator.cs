/*
 * Decides whether a row's parsed cells are enough to form a posting. It notes which column types
 * appear in at least one valid cell. It then requires a date and some amount, and rejects a row
 * that mixes a plain amount with debit or credit in the same currency.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public class CellsValidator : ICellsValidator
    {
        public bool IsValid(IEnumerable<ICell> cells)
        {
            bool isDatePresent = false;
            bool isAmountPresend = false;
            bool isDebitPresent = false;
            bool isCreditPresent = false;
            bool isFcAmountPresend = false;
            bool isFcDebitPresent = false;
            bool isFcCreditPresent = false;
            // Invalid cells are ignored, and several valid cells of one type count the same as
            // one.
            foreach (var item in cells)
            {
                if (item.Type == ColumnType.Date && item.IsValid)
                {
                    isDatePresent = true;
                }
                if (item.Type == ColumnType.Amount && item.IsValid)
                {
                    isAmountPresend = true;
                }
                if (item.Type == ColumnType.Debit && item.IsValid)
                {
                    isDebitPresent = true;
                }
                if (item.Type == ColumnType.Credit && item.IsValid)
                {
                    isCreditPresent = true;
                }
                if (item.Type == ColumnType.FcAmount && item.IsValid)
                {
                    isFcAmountPresend = true;
                }
                if (item.Type == ColumnType.FcDebit && item.IsValid)
                {
                    isFcDebitPresent = true;
                }
                if (item.Type == ColumnType.FcCredit && item.IsValid)
                {
                    isFcCreditPresent = true;
                }
            }

            return IsValid(isDatePresent, isAmountPresend, isDebitPresent, isCreditPresent, isFcAmountPresend, isFcDebitPresent, isFcCreditPresent);
        }

        private bool IsValid(bool isDatePresent, bool isAmountPresend, bool isDebitPresent, bool isCreditPresent, bool isFcAmountPresend, bool isFcDebitPresent, bool isFcCreditPresent)
        {
            // A row needs a valid date and at least one valid amount-like column, so an empty cell
            // list fails here.
            if (!(isDatePresent && (isAmountPresend || isDebitPresent || isCreditPresent || isFcAmountPresend || isFcDebitPresent || isFcCreditPresent)))
            {
                return false;
            }
            // Base and foreign currency are checked separately. Date, Amount and Credit fails,
            // while Date, Amount and FcDebit passes.
            if ((isAmountPresend && (isDebitPresent || isCreditPresent)) || (isFcAmountPresend && (isFcDebitPresent || isFcCreditPresent)))
            {
                return false;
            }
            return true;
        }
    }
}
