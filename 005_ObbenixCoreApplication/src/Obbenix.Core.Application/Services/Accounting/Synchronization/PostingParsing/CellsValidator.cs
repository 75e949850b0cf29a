/*
 * Decides whether one parsed row of cells can become a posting. The public IsValid walks the cells
 * once and raises one flag per column type, but only for cells whose own IsValid is true. It then
 * hands the seven flags to the private overload, which applies the rules. A cell that failed
 * parsing therefore counts as absent.
 */
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;


namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class CellsValidator : ICellsValidator
    {
        public bool IsValid(IEnumerable<ICell> cells)
        {
            // Each flag stays false until a valid cell of that type is met, and a duplicate cell
            // of the same type only sets it true again.
            bool isDatePresent = false, isAmountPresend = false, isDebitPresent = false, isCreditPresent = false, isFcAmountPresend = false,
                isFcDebitPresent = false, isFcCreditPresent = false;

            foreach (var cell in cells)
            {
                if (cell.Type == ColumnType.Date && cell.IsValid)
                {
                    isDatePresent = true;
                }

                if (cell.Type == ColumnType.Amount && cell.IsValid)
                {
                    isAmountPresend = true;
                }

                if (cell.Type == ColumnType.Debit && cell.IsValid)
                {
                    isDebitPresent = true;
                }

                if (cell.Type == ColumnType.Credit && cell.IsValid)
                {
                    isCreditPresent = true;
                }

                if (cell.Type == ColumnType.FcAmount && cell.IsValid)
                {
                    isFcAmountPresend = true;
                }

                if (cell.Type == ColumnType.FcDebit && cell.IsValid)
                {
                    isFcDebitPresent = true;
                }

                if (cell.Type == ColumnType.FcCredit && cell.IsValid)
                {
                    isFcCreditPresent = true;
                }
            }

            return IsValid(isDatePresent, isAmountPresend, isDebitPresent, isCreditPresent, isFcAmountPresend, isFcDebitPresent, isFcCreditPresent);
        }

        private bool IsValid(bool isDatePresent, bool isAmountPresend, bool isDebitPresent, bool isCreditPresent, bool isFcAmountPresend,
            bool isFcDebitPresent, bool isFcCreditPresent)
        {
            // A valid date is required, so an empty cell list fails here.
            if (!isDatePresent)
            {
                return false;
            }

            // At least one amount-bearing column, local or foreign, must be valid.
            if (!isAmountPresend && !isDebitPresent && !isCreditPresent && !isFcAmountPresend && !isFcDebitPresent && !isFcCreditPresent)
            {
                return false;
            }

            // A signed amount column may not be mixed with debit or credit columns of the same
            // currency: Date+Amount+Debit fails, while Date+Debit+Credit and Date+Amount+FcDebit
            // pass.
            if (isAmountPresend && (isDebitPresent | isCreditPresent) || isFcAmountPresend && (isFcDebitPresent | isFcCreditPresent))
            {
                return false;
            }

            return true;
        }
    }
}
