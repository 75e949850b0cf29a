/*
 * Reads an uploaded file into postings using a column template. The reader is chosen from the file
 * name and the stream is read into a DataSet. Each row of each table is mapped to typed cells,
 * turned into a posting by IPostingFactory and checked by ICellsValidator. Invalid rows before a
 * table's first valid row are dropped, invalid rows between valid ones are kept in place, and
 * invalid rows after the last valid row are dropped. Validity is stored on each kept posting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public class PostingParser : IPostingParser
    {
        IPostingFactory _factory;
        ICellsValidator _validator;
        IDataReaderSelector _dataReaderSelector;

        public PostingParser(IDataReaderSelector dataReaderSelector, IPostingFactory factory, ICellsValidator validator)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _validator = validator ?? throw new ArgumentNullException(nameof(validator));
            _dataReaderSelector = dataReaderSelector ?? throw new ArgumentNullException(nameof(dataReaderSelector));
        }

        public IEnumerable<IPosting> Parse(string fileName, Template template, Stream stream)
        {
            var dataReader = _dataReaderSelector.GetFileDataReader(fileName);
            var ds = dataReader.ReadData(stream);

            var postings = new List<IPosting>();

            foreach (DataTable table in ds.Tables)
            {
                // Reset per table, so each table's leading invalid rows are skipped and buffered
                // rows never flow into the next table.
                bool? prevIsValid = true;
                bool isFirstInvalid = true;

                var invalidRows = new List<IPosting>();

                for (var i = 0; i < table.Rows.Count; i++)
                {
                    var row = table.Rows[i];

                    var cells = MapCells(row, template.TemplateColumns);

                    var posting = _factory.CreatePosting(cells);
                    var isValid = _validator.IsValid(cells);

                    if (isValid)
                    {
                        isFirstInvalid = false;
                    }
                    else if (isFirstInvalid)
                        continue;

                    posting.IsValid = isValid;

                    // Invalid rows wait in invalidRows until a later valid row shows they are not
                    // trailing rows. Flushing them before adding the valid posting keeps file
                    // order.
                    if (isValid)
                    {
                        if (prevIsValid == false)
                        {
                            postings.AddRange(invalidRows);
                            invalidRows.Clear();
                        }

                        postings.Add(posting);
                    }
                    else
                    {
                        invalidRows.Add(posting);
                    }

                    prevIsValid = isValid;
                }
            }

            return postings;
        }

        /// <summary>
        /// Builds cells in template column order, which is the order PostingFactory applies them
        /// in, so a later column of the same kind wins.
        /// </summary>
        IEnumerable<ICell> MapCells(DataRow row, TemplateColumn[] columns)
        {
            var cells = new List<ICell>();
            foreach (var column in columns)
            {
                // A template column past the row's last column produces no cell rather than an
                // index error.
                if (column.Index > row.Table.Columns.Count - 1)
                    continue;

                object value = row[column.Index];

                // DBNull is turned into null before the cell constructors see it.
                if (value == DBNull.Value)
                {
                    value = null;
                }

                // Column types without a case here produce no cell.
                switch (column.Type)
                {
                    case ColumnType.Date:
                        cells.Add(new DateCell(value));
                        break;
                    case ColumnType.AccountCode:
                        cells.Add(new AccountCodeCell(value));
                        break;
                    case ColumnType.Amount:
                        cells.Add(new AmountCell(value));
                        break;
                    case ColumnType.FcAmount:
                        cells.Add(new FcAmountCell(value));
                        break;
                    case ColumnType.Balance:
                        cells.Add(new BalanceCell(value));
                        break;
                    case ColumnType.CreditAmount:
                        cells.Add(new CreditCell(value));
                        break;
                    case ColumnType.DebitAmount:
                        cells.Add(new DebitCell(value));
                        break;
                    case ColumnType.FcCreditAmount:
                        cells.Add(new FcCreditCell(value));
                        break;
                    case ColumnType.FcDebitAmount:
                        cells.Add(new FcDebitCell(value));
                        break;
                    case ColumnType.FcBalance:
                        cells.Add(new FcBalanceCell(value));
                        break;
                    case ColumnType.ExchangeRate:
                        cells.Add(new ExchangeRateCell(value));
                        break;
                    case ColumnType.Text:
                        cells.Add(new TextCell(value));
                        break;
                    case ColumnType.VatCode:
                        cells.Add(new VatCodeCell(value));
                        break;
                    case ColumnType.CurrencyCode:
                        cells.Add(new CurrencyCodeCell(value));
                        break;
                }
            }
            return cells;
        }
    }
}
