/*
 * Loads every sheet of an Excel stream into a DataSet, one table per sheet, through
 * ExcelDataReader, and disposes the reader once the data is read.
 */
using ExcelDataReader;
using System.Data;
using System.IO;
using Obbenix.Core.Application.ImportExportServices;
namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public class ExcelFileDataReader : IFileDataReader
    {
        public DataSet ReadData(Stream stream)
        {
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                return reader.AsDataSet();
            }
        }
    }
}
