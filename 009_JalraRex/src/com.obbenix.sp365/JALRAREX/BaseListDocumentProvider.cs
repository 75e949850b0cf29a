/*
 * Fills list-based document settings for transactions, invoices, reports and clients, and passes
 * file operations on to a proxy of the generic type. Each Fill*Settings method first builds a
 * DataSet for the record: the current client and, where the method takes one and it is set, the
 * transaction or invoice row. It expands the DMS template values against that DataSet through
 * FillFields and then appends list identity, client and number fields. The transaction and invoice
 * paths finish with FillSearchFields, which adds static filters, empty placeholders and
 * filter-settings values. GetDocumentMetadata maps filled values back to public column names, and
 * every IFilesProxy member runs through CallProxy, which reuses a cached proxy or builds one for
 * the single call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using RenvaVex;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Works with two generic types: TFilesProxy is the proxy that does the real file work and is
    /// built by reflection from (general settings, net client), and TFileSettings is the concrete
    /// settings type every ISettings argument is cast to with as. An argument of another type
    /// becomes null there, and the member access that follows throws.
    /// </summary>
    public abstract class BaseListDocumentProvider<TFilesProxy, TFileSettings> : IDocumentProvider, IFilesProxy
        where TFilesProxy : FilesProxy
        where TFileSettings : class, IBaseListFileProxySettings, new()
    {
        /// <summary>
        /// Static in a generic class, so each closed combination of TFilesProxy and TFileSettings
        /// has its own cache of proxies, built with FilesProxyConst.LifeTime.
        /// </summary>
        private static readonly LiveObjectManager LiveObjectManager =
            new LiveObjectManager(FilesProxyConst.LifeTime);

        /// <summary>
        /// Mutates transactionFileSettings in place and returns fileName unchanged; the DMS
        /// settings and the optional filter settings must be BaseListTransactionDMSSettings of the
        /// same TFileSettings.
        /// </summary>
        public string FillTransactionSettings(
            INetClient netClient,
            string fileName,
            IDMSTransactionFileSettings transactionDMSSettings,
            ISettings transactionFileSettings,
            string clientName,
            string fiscalYearName,
            string docNum,
            Guid transactionID,
            IDMSTransactionFileSettings filterSettings = null)
        {
            var fileSettings = transactionFileSettings as TFileSettings;
            var dmsSettings =
                transactionDMSSettings as BaseListTransactionDMSSettings<TFileSettings>;
            var dmsFilterSettings = filterSettings as BaseListTransactionDMSSettings<TFileSettings>;
            bool useStaticFilter;
            // Without a transaction ID no DataSet is built, so template values are not expanded
            // and only the fixed fields below are added.
            if (transactionID != Guid.Empty)
            {
                TzTransactionDSStringBuilder dsb;
                GetTransactionDSBuilder(netClient, transactionID, out dsb);
                if (dsb != null)
                    FillFields(dmsSettings.FieldValues, fileSettings.FieldValues, dsb);
            }

            fileSettings.ListName = dmsSettings.ListName;
            fileSettings.ListID = dmsSettings.ListID;
            fileSettings.SubItems = dmsSettings.SubItems;
            fileSettings.FileID = dmsSettings.FileID;
            // The client value goes through GetClientNameValue of the DMS settings rather than
            // being stored as passed.
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.ClientFieldName,
                Value = dmsSettings.GetClientNameValue(clientName)
            });
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.FiscalYearFieldName,
                Value = fiscalYearName
            });
            // Marked Nullable so that a missing document number can still take part in the search.
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.DocNumFieldName,
                Value = docNum,
                Nullable = true
            });

            // A document number of null, "" or "<IsNull>" switches the static filters on; for
            // example "4711" leaves them off, while "<IsNull>" turns them on.
            useStaticFilter = string.IsNullOrEmpty(docNum) || docNum == "<IsNull>";

            // Must run after all fields above are added, because it only adds null placeholders
            // for template fields whose name is not yet present.
            FillSearchFields(fileSettings, dmsSettings, dmsFilterSettings, useStaticFilter);

            return fileName;
        }

        /// <summary>
        /// Same flow as FillTransactionSettings, with an optional person-role field and the invoice
        /// number as the search key.
        /// </summary>
        public string FillInvoiceSettings(
            INetClient netClient,
            string fileName,
            IDMSInvoiceFileSettings invoiceDMSSettings,
            ISettings invoiceFileSettings,
            string clientName,
            TzPersonRole personRole,
            string invoiceNum,
            Guid invoiceID,
            IDMSInvoiceFileSettings filterSettings = null)
        {
            var fileSettings = invoiceFileSettings as TFileSettings;
            var dmsSettings = invoiceDMSSettings as BaseListInvoiceDMSSettings<TFileSettings>;
            var dmsFilterSettings =
                filterSettings as BaseListInvoiceDMSSettings<TFileSettings>;
            bool useStaticFilter;

            if (invoiceID != Guid.Empty)
            {
                TzInvoiceDSStringBuilder dsb;
                GetInvoiceDSBuilder(netClient, invoiceID, out dsb);
                if (dsb != null)
                    FillFields(dmsSettings.FieldValues, fileSettings.FieldValues, dsb);
            }

            fileSettings.ListName = dmsSettings.ListName;
            fileSettings.ListID = dmsSettings.ListID;
            fileSettings.SubItems = dmsSettings.SubItems;
            fileSettings.FileID = dmsSettings.FileID;
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.ClientFieldName,
                Value = dmsSettings.GetClientNameValue(clientName)
            });
            // The personRole argument only decides whether the entry is added; its value always
            // comes from the settings' PersonRoleString.
            if (personRole != TzPersonRole.PersonRoleDefault)
                fileSettings.FieldValues.Add(new FieldValue
                {
                    FieldName = dmsSettings.PersonRoleFieldName,
                    Value = dmsSettings.PersonRoleString
                });

            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.InvoiceNumFieldName,
                Value = invoiceNum,
                Nullable = true
            });

            useStaticFilter = string.IsNullOrEmpty(invoiceNum) || invoiceNum == "<IsNull>";

            FillSearchFields(fileSettings, dmsSettings, dmsFilterSettings, useStaticFilter);

            return fileName;
        }

        /// <summary>
        /// Completes the search fields in three steps: static filter values when useStaticFilter is
        /// set, a null-valued placeholder for each template field still missing by name, and values
        /// from the optional filter settings that fill gaps without overriding.
        /// </summary>
        private void FillSearchFields(TFileSettings fileSettings,
            BaseListDMSFileSettings<TFileSettings> dmsSettings,
            BaseListDMSFileSettings<TFileSettings> dmsFilterSettings,
            bool useStaticFilter)
        {
            foreach (var fv in dmsSettings.FieldValues)
            {
                // A field with a static filter is added with that filter as its value, so the
                // placeholder check below then finds it and adds nothing more.
                if (useStaticFilter && !string.IsNullOrEmpty(fv.StaticFilter))
                    fileSettings.FieldValues.Add(new FieldValue
                    {
                        FieldName = fv.FieldName,
                        Value = fv.StaticFilter
                    });

                // Example: template field "Status" without a value or static filter and with no
                // entry yet gets an entry with Value null, so every template field appears once at
                // least.
                if (!fileSettings.FieldValues
                        .Any(f => TzIxtaVikHelper
                            .EqualNoCase(f.FieldName, fv.FieldName, false)))
                    fileSettings.FieldValues.Add(new FieldValue
                    {
                        FieldName = fv.FieldName,
                        Value = null
                    });
            }

            // Filter settings are optional; when given, each of their fields either adds a new
            // entry or fills an entry that is still empty.
            if (dmsFilterSettings != null)
            {
                foreach (var fv in dmsFilterSettings.FieldValues)
                {
                    // Compared by lower-cased name, so "DocNum" and "docnum" count as the same
                    // field.
                    var dmsftvalue = fileSettings.FieldValues.Where(f => f.FieldName.ToLower() == fv.FieldName.ToLower()).FirstOrDefault();
                    if (dmsftvalue == null)
                    {
                        var fieldValue = new FieldValue();

                        // A field missing from the file settings is added as a full copy of the
                        // filter entry, FilterCondition included.
                        TzIxtaVikHelper.CopyPropertiesTo(fv, fieldValue, false);

                        fileSettings.FieldValues.Add(fieldValue);
                    }
                    else
                    {
                        // An existing non-empty value wins; only empty ones take the filter's
                        // value and its FilterCondition.
                        if (string.IsNullOrEmpty(dmsftvalue.Value))
                        {
                            dmsftvalue.Value = fv.Value;
                            dmsftvalue.FilterCondition = fv.FilterCondition;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like the other Fill methods but without record number and search-field step; the DataSet
        /// comes from the report collection ID.
        /// </summary>
        public string FillReportSettings(
            INetClient netClient,
            string fileName,
            IDMSReportFileSettings reportDMSSettings,
            ISettings reportFileSettings,
            string clientName,
            int reportCollectionID)
        {
            var fileSettings = reportFileSettings as TFileSettings;
            var dmsSettings = reportDMSSettings as BaseListReportDMSSettings<TFileSettings>;
            TzReportDSStringBuilder dsb;
            // The builder is produced by AutomationHelperEx and used for expansion only when it is
            // not null.
            AutomationHelperEx.GeReportDSBulider(netClient, reportCollectionID, out dsb);
            if (dsb != null)
                FillFields(dmsSettings.FieldValues, fileSettings.FieldValues, dsb);

            fileSettings.ListName = dmsSettings.ListName;
            fileSettings.ListID = dmsSettings.ListID;
            fileSettings.SubItems = dmsSettings.SubItems;
            fileSettings.FileID = dmsSettings.FileID;
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.ClientFieldName,
                Value = dmsSettings.GetClientNameValue(clientName)
            });

            return fileName;
        }

        /// <summary>
        /// Fills client-level settings: template expansion against the client DataSet, list
        /// identity, client name and the mandate flag.
        /// </summary>
        public string FillClientSettings(INetClient netClient,
            string fileName,
            IDMSClientFileSettings clientDMSSettings,
            ISettings clientFileSettings,
            string clientName,
            bool IsMandate)
        {
            var fileSettings = clientFileSettings as TFileSettings;
            var dmsSettings = clientDMSSettings as BaseListDMSClientFileSettings<TFileSettings>;

            TzClientDSStringBuilder dsb;
            GetClientDSBuilder(netClient, out dsb);
            if (dsb != null)
                FillFields(dmsSettings.FieldValues, fileSettings.FieldValues, dsb);

            fileSettings.ListName = dmsSettings.ListName;
            fileSettings.ListID = dmsSettings.ListID;
            fileSettings.SubItems = dmsSettings.SubItems;
            fileSettings.FileID = dmsSettings.FileID;
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.ClientFieldName,
                Value = dmsSettings.GetClientNameValue(clientName)
            });
            // The boolean is turned into its stored text by IsMandateString of the DMS settings.
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.IsMandateFieldName,
                Value = dmsSettings.IsMandateString(IsMandate)
            });

            return fileName;
        }

        /// <summary>
        /// Creates an empty settings object of the concrete type, which the new() constraint on
        /// TFileSettings makes possible.
        /// </summary>
        public IFileProxySettings CreateFileSettings()
        {
            return new TFileSettings();
        }

        /// <summary>
        /// The builder is created only for its public aliases; no DataSet is filled for metadata.
        /// </summary>
        public Dictionary<string, string> GetClientMetaData(
            IDMSClientFileSettings dmsSettings,
            ISettings fileSettings)
        {
            return GetDocumentMetadata(dmsSettings, fileSettings, new TzClientDSStringBuilder());
        }

        public Dictionary<string, string> GetInvoiceMetaData(IDMSInvoiceFileSettings dmsSettings,
            ISettings fileSettings)
        {
            return GetDocumentMetadata(dmsSettings, fileSettings, new TzInvoiceDSStringBuilder());
        }

        public Dictionary<string, string> GetTransactionMetaData(
            IDMSTransactionFileSettings dmsSettings,
            ISettings fileSettings)
        {
            return GetDocumentMetadata(dmsSettings, fileSettings,
                new TzTransactionDSStringBuilder());
        }

        /// <summary>
        /// Builds a column-name-to-value map: for each non-blank file field it finds the template
        /// entry with the same trimmed, case-insensitive name, strips brackets from that template
        /// value and matches it against the builder's aliases.
        /// </summary>
        private Dictionary<string, string> GetDocumentMetadata(IDMSFileSettings dmsSettings,
            ISettings fileSettings, TzDSStringBuilder stringBuilder)
        {
            var result = new Dictionary<string, string>();
            // Removes every square bracket, so a template value "[Client_Name]" becomes
            // "client_name" after lower-casing.
            var regEx = new Regex(@"[\[\]]");

            var aliases = stringBuilder.GetPublicAliases();

            foreach (var fv in (fileSettings as TFileSettings).FieldValues)
            {
                // Blank values carry no metadata and are skipped.
                if (string.IsNullOrWhiteSpace(fv.Value)) continue;

                var locField = (dmsSettings as BaseListDMSFileSettings<TFileSettings>)
                    .FieldValues
                    .FirstOrDefault(f => f.FieldName.ToLower().Trim() ==
                                         fv.FieldName.ToLower().Trim());
                // Fields without a template entry of the same name cannot be mapped to a column
                // and are skipped.
                if (locField == null) continue;

                var columnName =
                    regEx.Replace(locField.Value ?? string.Empty, string.Empty).ToLower();

                // A match is found either by the alias' LocName or by any of its alternative
                // names, all compared in lower case.
                var alias =
                    aliases.FirstOrDefault(a =>
                        a.LocName.ToLower() == columnName || a.Aliases.Count(
                            aa =>
                                aa.ToLower() == columnName) > 0);
                // When two fields resolve to the same column, the first value is kept and later
                // ones are ignored.
                if (alias != null)
                    if (!result.ContainsKey(alias.ColumnName))
                        result.Add(alias.ColumnName, fv.Value);
            }

            return result;
        }

        /// <summary>
        /// Puts the current client row into the builder's DataSet as table "CurrentClient", with an
        /// extra "date" column holding the current time, plus a one-row table "Current_Date" with
        /// the same timestamp.
        /// </summary>
        private TzCommandError FillBaseDS(INetClient netClient, TzDSStringBuilder stringBuilder)
        {
            // in dieses Schema gebracht: alle Spalten des Mandanten (der Name ist die Spalte name, kein
            // Fremdfeld Client_MDTName), gesucht über clientID
            var manager = new TzDBManager(netClient, false, null)
            {
                Table = TzTable.Client
            };
            // Selects all own columns of the client table; the filter on clientID limits the
            // result to the client of the net client.
            manager.SelFlt = manager.SelFlt.All;

            manager.Criteria.Add(
                TzClientFilter.clientID,
                TzSQLOperator.Equal, netClient.ClientID);

            TzCommandError error;
            DataTable resultTable;
            error = manager.dbSelect(out resultTable);

            // The extra column lets templates use a short date next to client fields.
            resultTable.Columns.Add("date", typeof(DateTime)); //add a date column for short date in template
            resultTable.Rows[0]["date"] = DateTime.Now;

            if (error != TzCommandError.Ok)
                return error;

            // The table name is set after the error check, so a failed select returns its error
            // and adds nothing to the DataSet.
            resultTable.TableName = "CurrentClient";
            stringBuilder.DS.Tables.Add(resultTable);

            // A separate one-row table gives templates the current date independent of the client
            // table.
            var dt = new DataTable("Current_Date");
            dt.Columns.Add("date", typeof(DateTime));
            dt.Rows.Add(dt.NewRow());
            dt.Rows[0]["date"] = DateTime.Now;
            stringBuilder.DS.Tables.Add(dt);

            return TzCommandError.Ok;
        }

        /// <summary>
        /// Creates the transaction builder with a new DataSet, adds the base client tables and, for
        /// a non-empty ID, the transaction row with its foreign fields; the out builder is assigned
        /// before any return.
        /// </summary>
        private TzCommandError GetTransactionDSBuilder(
            INetClient netClient,
            Guid transactionID,
            out TzTransactionDSStringBuilder builder)
        {
            builder = new TzTransactionDSStringBuilder
            {
                DS = new DataSet()
            };
            FillBaseDS(netClient, builder);

            if (transactionID != Guid.Empty)
            {
                // in dieses Schema gebracht: die Felder der Vorlagen (TzTransactionStringAliases) sind Spalten und
                // Fremdfelder der Buchung selbst (Betrag, Fremdwährungsbetrag, Kurs, Soll-/Habenkonto, MWST-Code und
                // -Satz, Text, Freicode), nicht aus den Buchungszeilen errechnet; ohne Spalte in diesem Schema
                // bleiben weg: Kontoname (Tran_Accn), Land der Partei (Comp_CountryCode), Warenaufwand
                // (Post_COGSSum) und MWST-Satzänderung (Post_TaxRateMod)
                TzDBManager manager = new TzDBManager(netClient, false, null);
                manager.Table = TzTable.Transaction;
                manager.SelFlt = manager.SelFlt.All;
                // Starts from an empty foreign-field set and adds exactly the fields the
                // transaction templates can refer to.
                manager.FrnFlt = manager.FrnFlt.Empty
                                 | TzTransactionFrnFilter.fiscalYearName
                                 | TzTransactionFrnFilter.clientName
                                 | TzTransactionFrnFilter.amount
                                 | TzTransactionFrnFilter.fcAmount
                                 | TzTransactionFrnFilter.exchangeRate
                                 | TzTransactionFrnFilter.debitAccount
                                 | TzTransactionFrnFilter.creditAccount
                                 | TzTransactionFrnFilter.vatCode
                                 | TzTransactionFrnFilter.vatRate
                                 | TzTransactionFrnFilter.text
                                 | TzTransactionFrnFilter.freeCode;
                manager.Criteria.Add(
                    TzTransactionFilter.Tran_ID,
                    TzSQLOperator.Equal,
                    transactionID);

                TzCommandError error;
                TzDataTable result;
                error = manager.dbSelect(out result);

                if (error != TzCommandError.Ok) return error;

                // The result is added to the same DataSet as the client tables, so one builder can
                // resolve both kinds of fields.
                result.ExportToDataSet(builder.DS);
            }

            return TzCommandError.Ok;
        }

        /// <summary>
        /// Same pattern as GetTransactionDSBuilder for an invoice, with the invoice foreign fields
        /// and the fiscal year passed as a parameter.
        /// </summary>
        private TzCommandError GetInvoiceDSBuilder(
            INetClient netClient,
            Guid invoiceID,
            out TzInvoiceDSStringBuilder builder)
        {
            builder = new TzInvoiceDSStringBuilder { DS = new DataSet() };
            FillBaseDS(netClient, builder);
            if (invoiceID != Guid.Empty)
            {
                // in dieses Schema gebracht: die Felder der Vorlagen (TzInvoiceStringAliases) sind Spalten und
                // Fremdfelder der Rechnung selbst (Partei, Währung, Saldo, Skonto, Abschreibung, offener Betrag,
                // Zahlungsdatum, Zahlungsbedingung, Status, Geschäftsjahr); die aus den Buchungszeilen errechneten
                // Felder eines anderen Schemas (Kontoname, Partei der Sammelrechnung, Restbetrag in Fremdwährung)
                // und der Filter auf Schnellzahlungen (Invc_QuickPayed) haben hier keine Spalte und bleiben weg
                TzDBManager manager = new TzDBManager(netClient, false, null);
                manager.Table = TzTable.Invoice;
                manager.SelFlt = manager.SelFlt.All;
                manager.FrnFlt = manager.FrnFlt.Empty
                    | TzInvoiceFrnFilter.partyNum
                    | TzInvoiceFrnFilter.freePartyNum
                    | TzInvoiceFrnFilter.partyShortName
                    | TzInvoiceFrnFilter.partyName
                    | TzInvoiceFrnFilter.currencyCode
                    | TzInvoiceFrnFilter.balance
                    | TzInvoiceFrnFilter.balanceFC
                    | TzInvoiceFrnFilter.totalDiscountAmount
                    | TzInvoiceFrnFilter.totalWriteOffAmount
                    | TzInvoiceFrnFilter.toPay
                    | TzInvoiceFrnFilter.inPaymentDate
                    | TzInvoiceFrnFilter.payTermCode
                    | TzInvoiceFrnFilter.state
                    | TzInvoiceFrnFilter.fiscalYearName;
                manager.Criteria.Add(TzInvoiceFilter.invoiceID,
                    TzSQLOperator.Equal,
                    invoiceID);
                // The fiscal year of the net client is passed as a query parameter alongside the
                // invoice ID filter.
                manager.SetParam(TzFieldParam.FiscalYear,
                    netClient.FiscalYearID);

                TzCommandError error;
                TzDataTable result;
                error = manager.dbSelect(out result);
                if (error != TzCommandError.Ok) return error;

                result.ExportToDataSet(builder.DS);
            }

            return TzCommandError.Ok;
        }

        /// <summary>
        /// Builds the client builder from the base tables plus the full client row again, exported
        /// through ExportToDataSet.
        /// </summary>
        private TzCommandError GetClientDSBuilder(INetClient netClient,
            out TzClientDSStringBuilder builder)
        {
            builder = new TzClientDSStringBuilder { DS = new DataSet() };
            FillBaseDS(netClient, builder);

            // in dieses Schema gebracht: alle Spalten des Mandanten, gesucht über clientID
            TzDBManager manager = new TzDBManager(netClient, false, null)
            {
                Table = TzTable.Client
            };
            manager.SelFlt = manager.SelFlt.All;
            manager.Criteria.Add(TzClientFilter.clientID,
                TzSQLOperator.Equal, netClient.ClientID);

            TzCommandError error;
            TzDataTable result;
            error = manager.dbSelect(out result);
            if (error != TzCommandError.Ok) return error;

            result.ExportToDataSet(builder.DS);

            return TzCommandError.Ok;
        }

        /// <summary>
        /// Copies each DMS template field with a non-blank value into the file list, with its text
        /// expanded by the builder; blank template fields are left to the placeholder step.
        /// </summary>
        private void FillFields(List<FieldValue> dmsList, List<FieldValue> fileList, TzDSStringBuilder builder)
        {
            foreach (var fv in dmsList)
                if (!string.IsNullOrWhiteSpace(fv.Value))
                {
                    // Called before the copy so that the ReadOnly and KnownField values read below
                    // reflect what the builder sets on the template entry.
                    builder.SetReadOnlyAndKnownProperties(fv);
                    fileList.Add(new FieldValue
                    {
                        FieldName = fv.FieldName,
                        Value = builder.ParseLocalizedText(fv.Value),
                        ReadOnly = fv.ReadOnly,
                        KnownField = fv.KnownField
                    });
                }
        }

        /// <summary>
        /// Runs resultFunc against a proxy; with fromCache the proxy comes from LiveObjectManager,
        /// otherwise it is created for this call and disposed in finally.
        /// </summary>
        private T CallProxy<T>(ISettings generalSettings, INetClient netClient, bool fromCache, Func<TFilesProxy, T> resultFunc)
        {
            T result = default(T);
            TFilesProxy filesProxy = default(TFilesProxy);

            // The serialized general settings form the cache key, so calls with equal settings
            // share one cached proxy.
            string key = ObbenixObjectSerializer.Instance.Serialize(generalSettings);

            var useCache = fromCache;
            bool hasError;
            // Runs once normally and at most twice: a failure with caching on clears the cached
            // entry and tries again.
            do
            {
                hasError = false;
                try
                {
                    if (fromCache)
                    {
                        // After a failed first try the key has been removed, so this call builds a
                        // new proxy instead of returning the broken one.
                        filesProxy = LiveObjectManager.GetOrCreate(
                            key, () =>
                                (TFilesProxy)Activator.CreateInstance(
                                    typeof(TFilesProxy),
                                    generalSettings, netClient));
                    }
                    else
                    {
                        filesProxy =
                            (TFilesProxy)Activator.CreateInstance(typeof(TFilesProxy),
                                generalSettings, netClient);
                    }

                    result = resultFunc.Invoke(filesProxy);
                }
                catch (Exception ex)
                {
                    // Only the innermost exception is kept, so the thrown ObbenixException carries
                    // its message.
                    ex = ex.GetBaseException();
                    // Removed on every failure so that a broken proxy is never handed out again
                    // for these settings.
                    LiveObjectManager.Remove(key);

                    if (filesProxy != null)
                    {
                        // Set to null after disposing so that the finally block does not dispose
                        // the same proxy a second time.
                        filesProxy.Dispose();
                        filesProxy = null;
                    }

                    // Example: a cached call fails, useCache becomes false and the loop repeats; a
                    // second failure reaches the throw below.
                    if (useCache)
                    {
                        useCache = false;
                        hasError = true;

                        continue;
                    }

                    throw new ObbenixException(ex.Message, ex);
                }
                finally
                {
                    // Cached proxies stay alive for later calls; only proxies created for this
                    // call are disposed here.
                    if (filesProxy != null && !fromCache)
                        filesProxy.Dispose();
                }
            } while (hasError);

            return result;
        }

        #region IFilesProxy

        /// <summary>
        /// Uses the cached proxy for these settings, with one retry on a fresh proxy if the call
        /// fails.
        /// </summary>
        public bool ChangeFile(string targetFileName, ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            string newFileName, IFileProxySettings newFileProxySettings,
            INetClient netClient)
        {
            return CallProxy(generalSettings, netClient, true, proxy =>
                proxy.ChangeFile(
                    targetFileName, generalSettings, fileProxySettings, newFileName,
                    newFileProxySettings,
                    netClient));
        }

        public bool DeleteFile(string targetFileName, ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            INetClient netClient)
        {
            return CallProxy(generalSettings, netClient, true,
                proxy => proxy.DeleteFile(targetFileName, generalSettings, fileProxySettings,
                    netClient));
        }

        public bool DownloadFile(string localFolderPath, string targetFileName,
            ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            INetClient netClient)
        {
            return CallProxy(generalSettings, netClient, true, proxy =>
                proxy.DownloadFile(localFolderPath, targetFileName, generalSettings,
                    fileProxySettings, netClient));
        }

        public IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings,
            IFileProxySettings fileProxySettings,
            INetClient netClient)
        {
            return CallProxy(generalSettings, netClient, true,
                proxy => proxy.FindFiles(targetFileName, generalSettings, fileProxySettings,
                    netClient));
        }

        /// <summary>
        /// Always uses a new proxy that is disposed after the call, and a failure is rethrown
        /// without retry.
        /// </summary>
        public List<IFileProxySettings> GetFileSettings(ISettings generalSettings,
            List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            return CallProxy(generalSettings, netClient, false,
                proxy => proxy.GetFileSettings(generalSettings, cachedSettings, netClient));
        }

        /// <summary>
        /// Like GetFileSettings, the upload runs on a new proxy disposed afterwards and is not
        /// retried.
        /// </summary>
        public bool UploadFile(string localFilePath, string targetFileName, bool withReplace,
            ISettings generalSettings,
            IFileProxySettings fileProxySettings, INetClient netClient)
        {
            return CallProxy(generalSettings, netClient, false,
                proxy => proxy.UploadFile(localFilePath, targetFileName, withReplace,
                    generalSettings, fileProxySettings, netClient));
        }

        #endregion
    }
}
