/*
 * Reads an Excel workbook stream into a DataSet via ExcelDataReader, which detects the workbook
 * format itself and turns each worksheet into one DataTable.
 */
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;
using System.Data;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class ExcelFileDataReader : IFileDataReader
    {
        public DataSet ReadData(Stream stream)
        {
            var dataTables = new List<DataTable>();

            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                return reader.AsDataSet();
            }
        }
    }
}
