/*
 * Migrates one or more Sage data files into the target database on a background task and reports
 * progress and results through the view. The template model provider, the VAT period parser and
 * the migrator are created once and shared by all paths. Each path gets its own source, importer
 * and import target. Cancellation and other exceptions are caught and reported, not rethrown, and
 * the view's log is saved whatever the outcome.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ATM;
using Obbenix.Core.Migration;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Sesam;
using Obbenix.Core.Migration.Sesam.Parsers.Vats;
using DradaVel;
using IxtaVik;
// der Mandanten-Client (TzClient) ist ein DradaVel.IClientQueryManager
using IClientQueryManager = DradaVel.IClientQueryManager;

namespace PelvaTor.Features.Migration
{
    public class SageMigrator
    {
        private readonly IClientQueryManager _netClient;
        private readonly IView _view;
        private readonly IProgressor _progressor;
        private readonly IVatConversionTableDialog _vatConversionTableDialog;
        private readonly IAccountConvertionDialog _accountConvertionDialog;

        public SageMigrator(IClientQueryManager netClient, IView view, IProgressor progressor, IVatConversionTableDialog vatConversionTableDialog, IAccountConvertionDialog accountConvertionDialog)
        {
            _netClient = netClient;
            _view = view;
            _progressor = progressor;
            _vatConversionTableDialog = vatConversionTableDialog;
            _accountConvertionDialog = accountConvertionDialog;
        }

        /// <summary>
        /// Migrates the specified Sage data into the target database
        /// </summary>
        /// <param name="pathes">The database paths</param>
        /// <param name="vatConversionPath">The VAT conversion path</param>
        /// <param name="dbID">The database ID</param>
        /// <param name="isNewClient">If true, create a new client; otherwise use the existing one</param>
        /// <param name="templateClientGuid">The template client GUID</param>
        /// <param name="logPath">The log file path</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>An awaitable Task</returns>
        public async Task Migrate(string[] pathes, string vatConversionPath, string dbID, bool isNewClient, Guid templateClientGuid, string logPath, MappingSettings mappingSettings, CancellationToken cancellationToken)
        {
            // Declared outside the try block because the catch and finally blocks also use it as
            // the message title.
            string migrationStr = TzLocalization.Localize("ID_SAGE_MIGRATION");
            try
            {
                // Passing the token means the task is never started if cancellation was already
                // requested; the await then throws OperationCanceledException, which is caught
                // below.
                await Task.Factory.StartNew(() =>
                {
                    // Sesam-COM-Server (FibuNT.Mandant) prüfen; ohne ihn gibt es keinen Mandanten. Der Programmordner ist der des
                    // Exchange-Hosts, über den AlibabaMandant den Server ausserhalb des Prozesses erreicht
                    AlibabaMandant.InitFibuNT(TzTypesSettings.AppPath);
                    var provider = new TemplateModelProvider(_netClient, templateClientGuid);
                    // The VAT conversion file is not read here; it is read only when the factory
                    // invokes the delegate.
                    var parser = new ParsingVatPeriodFactory(provider, () => new VatConversionTableSource(File.ReadAllText(vatConversionPath)), _vatConversionTableDialog);
                    var migrator = new Migrator(_view);
                    foreach (string path in pathes)
                    {
                        // Checked before each path, so cancellation takes effect between files; a
                        // file already being migrated only stops if the migrator honours the token
                        // itself.
                        cancellationToken.ThrowIfCancellationRequested();
                        _progressor.Value = 0;
                        // The using block disposes the source after each path, even when migration
                        // throws.
                        using (var source = new SesamSource(() => new AlibabaMandant(true), path, provider, parser, _accountConvertionDialog))
                        {
                            // For example, "C:\data\Firma1.mdb" gives "Firma1". This name is used
                            // both for the import and in the result messages.
                            string dbName = Path.GetFileNameWithoutExtension(path);
                            _view.ShowInfo(TzLocalization.Localize("ID_SAGE_MIGRATION_PATH"), "#3891BC#" + path);
                            var importer = new Importer(_netClient, _view, _progressor, templateClientGuid, isNewClient, dbID, dbName);
                            var target = new ImportTarget(_netClient, importer, dbName, mappingSettings);
                            _view.ShowInfo(migrationStr, TzLocalization.Localize("ID_SAGE_MIGRATION_PARSING_STARTED"));
                            migrator.Migrate(source, target, cancellationToken);
                            _view.ShowInfo(migrationStr, TzLocalization.Localize("ID_SAGE_MIGRATION_PARSING_COMPLETED"));
                            // Errors take precedence over warnings; the success message is shown
                            // only when the view reports neither.
                            if (!_view.HasErrors && !_view.HasWarnings)
                                _view.ShowInfo(migrationStr, "#AFCA0B#" + string.Format(TzLocalization.Localize("ID_SAGE_MIGRATION_OK"), (object)dbName));
                            else if (_view.HasErrors)
                                _view.ShowWarning(migrationStr, string.Format(TzLocalization.Localize("ID_SAGE_MIGRATION_ERRORS"), (object)dbName));
                            else if (_view.HasWarnings)
                                _view.ShowWarning(migrationStr, string.Format(TzLocalization.Localize("ID_SAGE_MIGRATION_WARNINGS"), (object)dbName));
                            // Only the first path may create a new client; every later path is
                            // imported with isNewClient false, so it uses an existing client.
                            isNewClient = false;
                        }
                    }
                }, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is reported as a warning, not an error, and the log is still saved.
                _view.ShowWarning(migrationStr, TzLocalization.Localize("ID_SAGE_MIGRATION_PARSING_CANCELLED"));
            }
            catch (Exception ex)
            {
                // Any other failure ends the whole loop, so paths after the failing one are not
                // migrated.
                _view.ShowError(migrationStr, ex.Message, ex);
            }
            finally
            {
                // Runs after success, cancellation or failure alike, so the log always reaches
                // logPath.
                _view.SaveLog(logPath);
                _view.ShowInfo(TzLocalization.Localize("ID_SAGE_MIGRATION_LOG_PATH"), logPath);
            }
        }
    }
}
