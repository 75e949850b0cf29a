/*
 * Imports bank statement reports into the repository, either fetched online for every distinct
 * bank connection configured on the loaded bank accounts or read from a single XML file or a ZIP
 * of XML files. Both paths collect DocumentManager objects first and then pass them to
 * ICamtReportRepository.SaveCamtReport in one call, once per bank connection or once per file.
 * Progress, errors and cancellation are reported through the shared TzClientManager message log,
 * and a start and an end message are always written in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;
using System.Windows.Forms;
using SelviRel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik.Encryption;
using TelbeNix.Core.Online;
using ZALVILIX;

namespace PelvaTor.Reconciliation
{
    /// <summary>
    /// Constructor arguments are required; every one of them is null-checked and stored for reuse
    /// by both synchronization methods.
    /// </summary>
    public class CamtReportSynchronizer : ICamtReportSynchronizer
    {
        /// <summary>
        /// Passed to BankCommunicator.GetBankConnectionSettingsAsync together with the manager when
        /// the connection settings are loaded.
        /// </summary>
        private Control owner; 
        private TzClientManager manager;
        private IBankAccountsLoader bankAccountsLoader;
        private ICamtReportRepository repository;
        public CamtReportSynchronizer(TzClientManager manager, Control owner, IBankAccountsLoader bankAccountsLoader, ICamtReportRepository repository)
        {
            this.manager = manager ?? throw new ArgumentNullException(nameof(manager));
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
            this.bankAccountsLoader = bankAccountsLoader ?? throw new ArgumentNullException(nameof(bankAccountsLoader));
            this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }
        /// <summary>
        /// Returns false if cancelled or if loading connection settings throws; failures while
        /// fetching or saving one connection's reports are only logged, and the loop moves on to
        /// the next connection.
        /// </summary>
        public async Task<bool> SynchronizeFromBank(DateTime? dateFrom, DateTime? dateTo, bool autoConfirm, CancellationToken token)
        {
            bool isOK = true;

            manager.AddMessage(TzLocalization.Localize("Synchronization bank started"), true, TzCommandError.SAPI_SubInformation);
            try
            {
                // Accounts without a connection setting (ID 0 or less) are dropped, and several
                // accounts sharing one setting collapse into one entry, so each connection is
                // queried once. How duplicates are matched depends on
                // BankConnectionSettingItemComparer.
                var bankConnectionSettings = bankAccountsLoader.BankAccounts
                    .Where(ba => ba[TzBankAccountFilter.DB_BankConnectionSettingID].IntValue > 0)
                    .Select(ba => new BankConnectionSettingItem()
                    {
                        ID = ba[TzBankAccountFilter.DB_BankConnectionSettingID].IntValue,
                        Name = ba[TzBankAccountFrnFilter.NM_Name].StringTrimValue
                    }).Distinct(new BankConnectionSettingItemComparer()).ToList();


                foreach (var bcs in bankConnectionSettings)
                {
                    // This outer catch logs anything thrown later for this connection, such as
                    // from the BankCommunicator constructor or the save, and continues with the
                    // next one. The returns in the inner catch blocks still leave the method.
                    try
                    {
                        if (token.IsCancellationRequested)
                        {
                            manager.AddMessage(TzLocalization.Localize("Request has been canceled"), true, TzCommandError.SAPI_SubInformation);
                            isOK = false;
                            return isOK;
                        }

                        BankConnectionSettings settings = null;

                        // A wrong or missing password, or any other failure while loading the
                        // settings, aborts the whole run and not just this connection.
                        try
                        {
                            settings = await BankCommunicator.GetBankConnectionSettingsAsync(bcs.ID, owner, manager);
                        }
                        catch (WrongPasswordException)
                        {
                            manager.AddMessage(TzLocalization.Localize("Wrong password"), true, TzCommandError.SAPI_Error);
                            isOK = false;
                            return isOK;
                        }
                        catch (PasswordNotEnteredException)
                        {
                            manager.AddMessage(TzLocalization.Localize("Password has not beed exception"), true, TzCommandError.SAPI_Error);
                            isOK = false;
                            return isOK;
                        }
                        catch (Exception ex)
                        {
                            manager.AddMessage(TzLocalization.Localize("Exception: {0}", ex.Message), true, TzCommandError.SAPI_Error);
                            isOK = false;
                            return isOK;
                        }
                        

                        // Missing settings skip only this connection.
                        if (settings == null)
                        {
                            manager.AddMessage(TzLocalization.Localize("settings are empty"), true, TzCommandError.SAPI_Error);
                            continue;
                        }

                        if (token.IsCancellationRequested)
                        {
                            manager.AddMessage(TzLocalization.Localize("Request has been canceled"), true, TzCommandError.SAPI_SubInformation);
                            isOK = false;
                            return isOK;
                        }
                        manager.AddMessage(TzLocalization.Localize("Current bank connection settings Name: {0}", bcs.Name), true, TzCommandError.SAPI_SubInformation);

                        // The communicator is disposed at the end of each connection, including
                        // when "continue" or "return" leaves the block early.
                        using (var bc = new BankCommunicator(settings, manager, ServiceLocator.TelemetryClient, true))
                        {
                            List<DocumentManager> docManagers = new List<DocumentManager>();
                            try
                            {
                                manager.AddMessage(TzLocalization.Localize("Requesting reports"), true, TzCommandError.SAPI_Information);
                                var statement = await bc.GetStatementAsync(dateFrom, dateTo);
                                if (statement.Count > 0)
                                {
                                    manager.AddMessage(TzLocalization.Localize("Loaded {0} reports", statement.Count), true, TzCommandError.SAPI_Information);

                                    docManagers.AddRange(statement);
                                }
                                else
                                {
                                    manager.AddMessage(TzLocalization.Localize("No reports available"), true, TzCommandError.SAPI_Error);
                                }
                            }
                            catch (Exception ex)
                            {
                                manager.AddMessage(TzLocalization.Localize("Exception: {0}", ex.Message), true, TzCommandError.SAPI_Error);
                            }

                            if (docManagers.Count == 0)
                            {
                                continue;
                            }
                            // The boolean result of the save is not checked here. Cancellation is
                            // only tested after the save has finished.
                            await repository.SaveCamtReport(docManagers.ToArray(), autoConfirm, token);
                            if (token.IsCancellationRequested)
                            {
                                return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        manager.AddMessage(TzLocalization.Localize("Unhandled Exception: {0}", ex.Message), true, TzCommandError.SAPI_Error);
                    }
                }

                return isOK;
            }
            finally
            {
                // The closing message depends on isOK, so the early returns that set it to false
                // end the log with "cancelled".
                manager.AddMessage(isOK ? TzLocalization.Localize("Synchronization bank completed") : TzLocalization.Localize("Synchronization bank cancelled"), true, TzCommandError.SAPI_SubInformation);
            }
        }

        /// <summary>
        /// Returns null on success and otherwise the localized message that was also logged. For
        /// example, "C:\in\stmts.zip" is extracted into "C:\in\stmts", and only the *.xml files
        /// directly in that folder are read.
        /// </summary>
        public async Task<string> SynchronizeFromFile(string fileName, bool autoConfirm, CancellationToken token)
        {
            string cancelMsg = TzLocalization.Localize("Command cancelled by user");
            manager.AddMessage(TzLocalization.Localize("Synchronization file started"), true, TzCommandError.SAPI_SubInformation);
            // ein ZIP wird neben der Datei in ein Verzeichnis ihres Namens entpackt (danach gelöscht)
            string statementsPath = Path.GetDirectoryName(fileName);
            string statementsFileName = Path.GetFileNameWithoutExtension(fileName);
            string statementsFileExt = Path.GetExtension(fileName);
            // Anything other than a .zip extension is read directly as a single XML statement,
            // whatever its extension.
            bool zip = TzIxtaVikHelper.EqualNoCase(statementsFileExt, ".zip", false);
            // Checked before CreateDirectory runs, so the finally block deletes only a folder that
            // this call created itself and leaves an existing one in place.
            bool subPathExisted = zip && Directory.Exists(Path.Combine(statementsPath, statementsFileName));
            string statementsSubPath = zip ? TzUtils.CreateDirectory(statementsPath, statementsFileName) : null;
            List<DocumentManager> docManagers = new List<DocumentManager>();

            if (zip)
            {
                TzUtils.UnZipAll(fileName, statementsSubPath);
            }

            try
            {
                // Directory.GetFiles without a SearchOption lists only the top folder, so XML
                // files in nested ZIP folders are ignored.
                foreach (string s in zip ? Directory.GetFiles(statementsSubPath, "*.xml") : new string[] { fileName })
                {
                    DocumentManager xdm = null;
                    // A file that cannot be read or parsed is logged and skipped, so the remaining
                    // files are still imported.
                    try
                    {
                        xdm = XmlDocumentManager.CreateXmlDocumentManager(File.ReadAllText(s));
                    }
                    catch (Exception ex)
                    {
                        TzTypesSettings.LogException("CamtReportSynchronizer.SynchronizeFromFile", ex);
                    }
                    if (xdm == null)
                    {
                        manager.AddMessage(TzLocalization.Localize("Invalid statements file: '{0}'", fileName), true, TzCommandError.SAPI_SubInformation);
                    }
                    else
                    {
                        docManagers.Add(xdm);
                    }
                }
                // This also covers a ZIP archive that contains no XML files.
                if (docManagers.Count == 0)
                {
                    string s = TzLocalization.Localize("No documents found");
                    manager.AddMessage(s, true, TzCommandError.SAPI_SubInformation);
                    return s;
                }

                // All parsed files go to the repository in one call. A cancellation reported after
                // the save takes priority over its result.
                bool saved = await repository.SaveCamtReport(docManagers.ToArray(), autoConfirm, token);
                if (token.IsCancellationRequested)
                {
                    return cancelMsg;
                }
                if (!saved)
                {
                    string s = TzLocalization.Localize("Statements could not be saved");
                    manager.AddMessage(s, true, TzCommandError.SAPI_Error);
                    return s;
                }
                return null;
            }
            finally
            {
                // Directory.Delete with true removes the extracted files recursively.
                if (zip && !subPathExisted && Directory.Exists(statementsSubPath))
                {
                    Directory.Delete(statementsSubPath, true);
                } 
                manager.AddMessage(TzLocalization.Localize("Synchronization file completed"), true, TzCommandError.SAPI_SubInformation);
            }
        }
    }
}
