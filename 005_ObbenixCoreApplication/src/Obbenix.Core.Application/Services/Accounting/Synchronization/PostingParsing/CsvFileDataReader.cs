/*
 * Reads a CSV stream into a DataSet with ExcelDataReader's CSV reader, using the system default
 * encoding as the fallback when no encoding is detected from the data.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ExcelDataReader;
using System.Data;
using ExcelDataReader;
using ExcelDataReader;


namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class CsvFileDataReader : IFileDataReader
    {
        public DataSet ReadData(Stream stream)
        {
            var dataTables = new List<DataTable>();

            var seStream = stream;
            var conf = new ExcelReaderConfiguration
            {
                FallbackEncoding = Encoding.Default
            };
            // AsDataSet loads every row before the using block disposes the reader.
            using (var reader = ExcelReaderFactory.CreateCsvReader(seStream, conf))
            {
                return reader.AsDataSet();
            }
        }
    }
}
