/*
 * Chooses the reader for an uploaded file from its extension. The four Excel extensions return the
 * injected Excel reader, .csv returns the CSV reader, and any other extension throws an
 * ArgumentException with a localized message. The same injected instances are returned on every
 * call.
 */
using System;
using System.IO;
using Obbenix.Core.Common.Localization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public class DataReaderSelector : IDataReaderSelector
    {
        private ExcelFileDataReader _excelFileDataReader;
        private CsvFileDataReader _csvFileDataReader;
        private ITextLocalizer _localizer;

        public DataReaderSelector(ExcelFileDataReader excelFileDataReader, CsvFileDataReader csvFileDataReader, ITextLocalizer localizer)
        {
            _excelFileDataReader = excelFileDataReader ?? throw new ArgumentNullException(nameof(excelFileDataReader));
            _csvFileDataReader = csvFileDataReader ?? throw new ArgumentNullException(nameof(csvFileDataReader));
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public IFileDataReader GetFileDataReader(string fileName)
        {
            // Lowercasing lets "Report.XLSX" match ".xlsx". A name without an extension yields an
            // empty string and a null name yields null, and both fall to the default branch.
            var extension = Path.GetExtension(fileName)?.ToLowerInvariant();
            switch (extension)
            {
                case ".xls":
                case ".xlm":
                case ".xlsx":
                case ".xlsm":
                    return _excelFileDataReader;
                case ".csv":
                    return _csvFileDataReader;
                default:
                    throw new ArgumentException(_localizer.Localize("Unknown file format"));
            }
        }
    }
}
