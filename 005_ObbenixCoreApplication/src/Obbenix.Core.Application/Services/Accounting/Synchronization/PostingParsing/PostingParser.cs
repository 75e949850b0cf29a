/*
 * Turns an uploaded file into postings: the selector picks a reader from the file name, and each
 * worksheet's rows are mapped to typed cells by the template's columns. The factory builds a
 * posting from the cells and the validator decides whether it is valid. Sheets are handled one at
 * a time, and their kept postings are appended in row order. Within a sheet, invalid rows before
 * the first valid row and after the last valid row are dropped, while invalid rows between valid
 * ones are kept with IsValid false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;
using System.Data;
using ExcelDataReader;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.Localization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class PostingParser : IPostingParser
    {
        private IPostingFactory _factory;
        private ICellsValidator _validator;
        private IDataReaderSelector _dataReaderSelector;

        public PostingParser(IDataReaderSelector dataReaderSelector, IPostingFactory factory, ICellsValidator validator)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _validator = validator ?? throw new ArgumentNullException(nameof(validator));
            _dataReaderSelector = dataReaderSelector ?? throw new ArgumentNullException(nameof(dataReaderSelector));
        }

        public IEnumerable<IPosting> Parse(string fileName, Template template, Stream stream)
        {
            var dataSet = _dataReaderSelector.GetFileDataReader(fileName).ReadData(stream);

            var result = new List<IPosting>();
            foreach (DataTable dataTable in dataSet.Tables)
            {
                // hasValid stays true until the first valid row of the sheet and is false after
                // it. isPreviousValid starts true, so the first valid row has nothing to flush,
                // and both flags reset for each sheet.
                bool isPreviousValid = true, hasValid = true;
                var accumulatedPostings = new List<IPosting>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    var cells = MapCells(dataTable.Rows[i], template.TemplateColumns);

                    // The posting is built for every row, including the leading invalid rows
                    // skipped just below.
                    var posting = _factory.CreatePosting(cells);

                    var isValid = _validator.IsValid(cells);
                    if (isValid)
                    {
                        hasValid = false;
                    }
                    else if (hasValid)
                    {
                        continue;
                    }

                    posting.IsValid = isValid;

                    if (isValid)
                    {
                        // Invalid rows are held back until a valid row follows them, and any left
                        // when the sheet ends are discarded. For example, rows header, A, X, B,
                        // footer, with only A and B valid, give A, X (invalid), B.
                        if (!isPreviousValid)
                        {
                            result.AddRange(accumulatedPostings);
                            accumulatedPostings.Clear();
                        }

                        result.Add(posting);
                    }
                    else
                    {
                        accumulatedPostings.Add(posting);
                    }

                    isPreviousValid = isValid;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one cell per template column in template order, skipping columns the sheet does
        /// not have and column types with no case below.
        /// </summary>
        private IEnumerable<ICell> MapCells(DataRow row, TemplateColumn[] columns)
        {
            var result = new List<ICell>();
            foreach (var column in columns)
            {
                // A sheet with three columns has last index 2, so a template column at index 3
                // yields no cell instead of throwing.
                if (column.Index > row.Table.Columns.Count - 1)
                {
                    continue;
                }
                object value = row[column.Index];

                // Empty cells come back from the reader as DBNull and are passed to the cells as
                // null.
                if (value == DBNull.Value)
                {
                    value = null;
                }

                switch (column.Type)
                {
                    case ColumnType.Date:
                        result.Add(new DateCell(value));
                        break;
                    case ColumnType.AccountCode:
                        result.Add(new AccountCodeCell(value));
                        break;
                    case ColumnType.Amount:
                        result.Add(new AmountCell(value));
                        break;
                    case ColumnType.FcAmount:
                        result.Add(new FcAmountCell(value));
                        break;
                    case ColumnType.Balance:
                        result.Add(new BalanceCell(value));
                        break;
                    case ColumnType.Credit:
                        result.Add(new CreditCell(value));
                        break;
                    case ColumnType.Debit:
                        result.Add(new DebitCell(value));
                        break;
                    case ColumnType.FcCredit:
                        result.Add(new FcCreditCell(value));
                        break;
                    case ColumnType.FcDebit:
                        result.Add(new FcDebitCell(value));
                        break;
                    case ColumnType.FcBalance:
                        result.Add(new FcBalanceCell(value));
                        break;
                    case ColumnType.ExchangeRate:
                        result.Add(new ExchangeRateCell(value));
                        break;
                    case ColumnType.Text:
                        result.Add(new TextCell(value));
                        break;
                    case ColumnType.VatCode:
                        result.Add(new VatCodeCell(value));
                        break;
                    case ColumnType.Currency:
                        result.Add(new CurrencyCodeCell(value));
                        break;
                }
            }
            return result;
        }
    }
}
