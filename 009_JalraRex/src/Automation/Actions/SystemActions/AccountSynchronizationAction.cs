/*
 * Imports statement files from a configured folder into a money account by passing each
 * spreadsheet or CSV file through three server requests: parse the raw bytes into postings,
 * preview them to learn which already exist as documents, then synchronize the chosen postings.
 * Files are handled one at a time. Each file is renamed to a timestamped backup only after all
 * three steps for it succeed. The first failing step returns its error code, so earlier files stay
 * renamed and later files stay untouched. Any thrown exception, including folder checks, becomes a
 * client error message.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using IxtaVik;
using JalraRex;
using Obbenix.Core.Messages.Accounting.Synchronization;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace RenvaVex
{
    public class AccountSynchronizationAction : RemoteAutomationAction
    {
        public override string ActionName { get { return "AccountSynchronization"; } }
        protected override bool InitSQL { get { return true; } }

        public override TzCommandError OnExecute(TzNetClient TZ_CI, IActionSettings settings)
        {
            try
            {
                var _settings = settings as AccountSynchronizationSettings;

                if (string.IsNullOrEmpty(_settings.StatementsFolder))
                {
                    throw new Exception($"Invalid statements folder");
                }

                if (!Directory.Exists(_settings.StatementsFolder))
                {
                    throw new Exception($"Statements folder not found: '{_settings.StatementsFolder}'");
                }

                // The extension test runs on the lowercased full path, so ".XLSX" or ".Csv" match
                // too; subfolders are not searched and files of other types are left in place.
                var allowedFiles = Directory.EnumerateFiles(_settings.StatementsFolder).Where(file => file.ToLower().EndsWith(".xls") || file.ToLower().EndsWith(".xlsx") || file.ToLower().EndsWith(".csv")).ToList();

                if (allowedFiles.Count == 0)
                {
                    throw new Exception($"No files found in statements folder");
                }

                foreach (var filePath in allowedFiles)
                {
                    // get all postings
                    var parseQuery = new ParseQuery
                    {
                        AccountCode = _settings.AccountCode,
                        FileName = filePath,
                        FileData = ReadAllBytes(filePath)
                    };

                    var result = TZ_CI.Send<ParsingResult>(parseQuery);

                    if (result.ret != TzCommandError.NoError)
                    {
                        TZ_CI.AddErrorMessage(result.errorMsg);
                        return result.ret;
                    }

                    // get validated postings
                    var syncPreviewQuery = new SyncPreviewQuery
                    {
                        MoneyAccountCode = _settings.AccountCode,
                        Postings = result.data.Postings
                    };

                    var validatedPostings = TZ_CI.Send<IList<SynchronizationPosting>>(syncPreviewQuery);

                    if (validatedPostings.ret != TzCommandError.NoError)
                    {
                        TZ_CI.AddErrorMessage(validatedPostings.errorMsg);
                        return validatedPostings.ret;
                    }

                    // A posting that already has a DocNum is kept only when
                    // OverrideExistTransactions is set; OfType then drops any item whose runtime
                    // type is not ParsedPosting, so the sync command may get fewer postings than
                    // the preview returned, possibly none.
                    var validItems = validatedPostings.data
                        .Where(p => !p.DocNum.HasValue || _settings.OverrideExistTransactions)
                        .OfType<ParsedPosting>().ToList();

                    var syncCommand = new SyncCommand
                    {
                        MoneyAccountCode = _settings.AccountCode,
                        IgnoreErrors = true,
                        Postings = validItems
                    };

                    var syncResult = TZ_CI.Send<bool>(syncCommand);

                    if (syncResult.ret != TzCommandError.NoError)
                    {
                        TZ_CI.AddErrorMessage(syncResult.errorMsg);
                        return syncResult.ret;
                    }

                    // The backup sits in the same folder, is named from the current time down to
                    // milliseconds and keeps the original extension plus ".bak", so "x.xlsx"
                    // becomes "Statement_<yyMMddHHmmssfff>.xlsx.bak" and no longer matches the
                    // extension filter on the next run.
                    var new_path = Path.Combine(Path.GetDirectoryName(filePath), $"Statement_{DateTime.Now.ToString("yyMMddHHmmssfff")}{Path.GetExtension(filePath)}.bak");

                    // A backup with the same name is deleted first because File.Move throws when
                    // the target already exists.
                    if (File.Exists(new_path))
                    {
                        File.Delete(new_path);
                    }

                    File.Move(filePath, new_path);
                }
            }
            catch (Exception ex)
            {
                // The value returned by AddErrorMessage becomes the action result, so thrown
                // errors are reported through the same channel as failed server replies.
                return TZ_CI.AddErrorMessage(ex.Message);
            }

            return TzCommandError.NoError;
        }

        /// <summary>
        /// Opens with FileShare.ReadWrite so a statement that another process still holds open for
        /// writing can be read, and copies it through a MemoryStream into one byte array.
        /// </summary>
        private byte[] ReadAllBytes(string filePath, FileAccess fileAccess = FileAccess.Read, FileShare shareMode = FileShare.ReadWrite)
        {
            using (var fileStream = new FileStream(filePath, FileMode.Open, fileAccess, shareMode))
            using (var stream = new System.IO.MemoryStream())
            {
                fileStream.CopyTo(stream);
                return stream.ToArray();
            }
        }
    }
}
