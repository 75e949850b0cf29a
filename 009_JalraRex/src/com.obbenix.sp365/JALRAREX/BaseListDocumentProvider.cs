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
    public abstract class BaseListDocumentProvider<TFilesProxy, TFileSettings> : IDocumentProvider, IFilesProxy
        where TFilesProxy : FilesProxy
        where TFileSettings : class, IBaseListFileProxySettings, new()
    {
        private static readonly LiveObjectManager LiveObjectManager =
            new LiveObjectManager(FilesProxyConst.LifeTime);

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
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.DocNumFieldName,
                Value = docNum,
                Nullable = true
            });

            useStaticFilter = string.IsNullOrEmpty(docNum) || docNum == "<IsNull>";

            FillSearchFields(fileSettings, dmsSettings, dmsFilterSettings, useStaticFilter);

            return fileName;
        }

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

        private void FillSearchFields(TFileSettings fileSettings,
            BaseListDMSFileSettings<TFileSettings> dmsSettings,
            BaseListDMSFileSettings<TFileSettings> dmsFilterSettings,
            bool useStaticFilter)
        {
            foreach (var fv in dmsSettings.FieldValues)
            {
                if (useStaticFilter && !string.IsNullOrEmpty(fv.StaticFilter))
                    fileSettings.FieldValues.Add(new FieldValue
                    {
                        FieldName = fv.FieldName,
                        Value = fv.StaticFilter
                    });

                if (!fileSettings.FieldValues
                        .Any(f => TzIxtaVikHelper
                            .EqualNoCase(f.FieldName, fv.FieldName, false)))
                    fileSettings.FieldValues.Add(new FieldValue
                    {
                        FieldName = fv.FieldName,
                        Value = null
                    });
            }

            if (dmsFilterSettings != null)
            {
                foreach (var fv in dmsFilterSettings.FieldValues)
                {
                    var dmsftvalue = fileSettings.FieldValues.Where(f => f.FieldName.ToLower() == fv.FieldName.ToLower()).FirstOrDefault();
                    if (dmsftvalue == null)
                    {
                        var fieldValue = new FieldValue();

                        TzIxtaVikHelper.CopyPropertiesTo(fv, fieldValue, false);

                        fileSettings.FieldValues.Add(fieldValue);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(dmsftvalue.Value))
                        {
                            dmsftvalue.Value = fv.Value;
                            dmsftvalue.FilterCondition = fv.FilterCondition;
                        }
                    }
                }
            }
        }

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
            fileSettings.FieldValues.Add(new FieldValue
            {
                FieldName = dmsSettings.IsMandateFieldName,
                Value = dmsSettings.IsMandateString(IsMandate)
            });

            return fileName;
        }

        public IFileProxySettings CreateFileSettings()
        {
            return new TFileSettings();
        }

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

        private Dictionary<string, string> GetDocumentMetadata(IDMSFileSettings dmsSettings,
            ISettings fileSettings, TzDSStringBuilder stringBuilder)
        {
            var result = new Dictionary<string, string>();
            var regEx = new Regex(@"[\[\]]");

            var aliases = stringBuilder.GetPublicAliases();

            foreach (var fv in (fileSettings as TFileSettings).FieldValues)
            {
                if (string.IsNullOrWhiteSpace(fv.Value)) continue;

                var locField = (dmsSettings as BaseListDMSFileSettings<TFileSettings>)
                    .FieldValues
                    .FirstOrDefault(f => f.FieldName.ToLower().Trim() ==
                                         fv.FieldName.ToLower().Trim());
                if (locField == null) continue;

                var columnName =
                    regEx.Replace(locField.Value ?? string.Empty, string.Empty).ToLower();

                var alias =
                    aliases.FirstOrDefault(a =>
                        a.LocName.ToLower() == columnName || a.Aliases.Count(
                            aa =>
                                aa.ToLower() == columnName) > 0);
                if (alias != null)
                    if (!result.ContainsKey(alias.ColumnName))
                        result.Add(alias.ColumnName, fv.Value);
            }

            return result;
        }

        private TzCommandError FillBaseDS(INetClient netClient, TzDSStringBuilder stringBuilder)
        {
            var manager = new TzDBManager(netClient, false, null)
            {
                Table = TzTable.Client,
                SelFlt = TzClientSelFilter.All,
                FrnFlt = TzClientFrnFilter.Empty
                         | TzClientFrnFilter.Client_MDTName
            };

            manager.Criteria.Add(
                TzClientFilter.Client_CustomerNo,
                TzSQLOperator.Equal, netClient.ClientID);

            TzCommandError error;
            DataTable resultTable;
            error = manager.dbSelect(out resultTable);

            resultTable.Columns.Add("date", typeof(DateTime)); //add a date column for short date in template
            resultTable.Rows[0]["date"] = DateTime.Now;

            if (error != TzCommandError.Ok)
                return error;

            resultTable.TableName = "CurrentClient";
            stringBuilder.DS.Tables.Add(resultTable);

            var dt = new DataTable("Current_Date");
            dt.Columns.Add("date", typeof(DateTime));
            dt.Rows.Add(dt.NewRow());
            dt.Rows[0]["date"] = DateTime.Now;
            stringBuilder.DS.Tables.Add(dt);

            return TzCommandError.Ok;
        }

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
                TzDBManager manager = new TzDBManager(netClient, false, null);
                manager.Table = TzTable.Transaction;
                manager.SelFlt = TzTransactionSelFilter.All;
                manager.FrnFlt = TzTransactionFrnFilter.Empty
                                 | TzTransactionFrnFilter.Fiye_Name
                                 | TzTransactionFrnFilter.Prtn_MDTNameShort;
                manager.Criteria.Add(
                    TzTransactionFilter.Tran_ID,
                    TzSQLOperator.Equal,
                    transactionID);

                TzCommandError error;
                TzDataTable result;
                error = manager.dbSelect(out result);

                if (error != TzCommandError.Ok) return error;

                manager.Table = TzTable.Posting;
                manager.SelFlt = TzPostingSelFilter.All;
                manager.FrnFlt = TzPostingFrnFilter.Empty
                                 | TzPostingFrnFilter.Accn_Number
                                 | TzPostingFrnFilter.Accn_Name;
                manager.Criteria.Add(
                    TzPostingFilter.Post_TransactionID,
                    TzSQLOperator.Equal,
                    transactionID);
                manager.Order.Add(
                    TzPostingFilter.Post_LineNumber);

                TzDataTable postings;
                error = manager.dbSelect(out postings);

                if (error != TzCommandError.Ok) return error;

                var debitPosting = postings.Rows.Where(p => p[TzPostingFilter.Post_Debit].BooleanValue).FirstOrDefault();
                var creitPosting = postings.Rows.Where(p => !p[TzPostingFilter.Post_Debit].BooleanValue).FirstOrDefault();

                var tranRow = result.Rows[0];
                tranRow[TzTransactionFrnFilter.Tran_AmountSum].Value =
                    debitPosting[TzPostingFilter.Post_BCAmount].DecimalValue +
                    debitPosting[TzPostingFilter.Post_BCPaymentCalculationSum]
                        .DecimalValue;
                tranRow[TzTransactionFrnFilter.Tran_AmountSum2].Value =
                    debitPosting[TzPostingFilter.Post_RCAmount].DecimalValue +
                    debitPosting[TzPostingFilter.Post_RCPaymentCalculationSum]
                        .DecimalValue;
                tranRow[TzTransactionFrnFilter.Tran_Type].Value =
                    debitPosting[TzPostingFilter.Post_DocType].Value;
                tranRow[TzTransactionFrnFilter.Tran_AccNoName].Value =
                    debitPosting[TzPostingFrnFilter.Accn_Number].Value;
                tranRow[TzTransactionFrnFilter.Tran_AccNoName2].Value =
                    creitPosting[TzPostingFrnFilter.Accn_Number].Value;
                tranRow[TzTransactionFrnFilter.Tran_Accn].Value =
                    !string.IsNullOrEmpty(
                        debitPosting[TzPostingFrnFilter.Accn_Name].StringValue)
                        ? debitPosting[TzPostingFrnFilter.Accn_Name].StringValue
                        : creitPosting[TzPostingFrnFilter.Accn_Name].StringValue;
                tranRow[TzTransactionFrnFilter.Comp_CountryCode].Value =
                    !string.IsNullOrEmpty(
                        debitPosting[TzPostingFrnFilter.Accn_Name].StringValue)
                        ? debitPosting[TzPostingFilter.Post_ContactInfoCountry].Value
                        : creitPosting[TzPostingFilter.Post_ContactInfoCountry].Value;
                tranRow[TzTransactionFrnFilter.Post_COGSSum].Value =
                    debitPosting[TzPostingFilter.Post_COGS].Value;
                tranRow[TzTransactionFrnFilter.Post_TaxRateMod].Value =
                    debitPosting[TzPostingFilter.Post_VATRateModification].Value;
                result.ExportToDataSet(builder.DS);
            }

            return TzCommandError.Ok;
        }

        private TzCommandError GetInvoiceDSBuilder(
            INetClient netClient,
            Guid invoiceID,
            out TzInvoiceDSStringBuilder builder)
        {
            builder = new TzInvoiceDSStringBuilder { DS = new DataSet() };
            FillBaseDS(netClient, builder);
            if (invoiceID != Guid.Empty)
            {
                TzDBManager manager = new TzDBManager(netClient, false, null);
                manager.Table = TzTable.Invoice;
                manager.SelFlt = TzInvoiceSelFilter.All;
                manager.FrnFlt =
                    TzInvoiceFrnFilter.Empty
                    | TzInvoiceFrnFilter.Invc_PersName1
                    | TzInvoiceFrnFilter.Invc_Country
                    | TzInvoiceFrnFilter.Invc_DMSInvoicenum
                    | TzInvoiceFrnFilter.Invc_PersName2
                    | TzInvoiceFrnFilter.Invc_State
                    | TzInvoiceFrnFilter.Invc_FCAmountSum
                    | TzInvoiceFrnFilter.Invc_CollectiveInvoiceFlag
                    | TzInvoiceFrnFilter.Invc_PayedBCAmount
                    | TzInvoiceFrnFilter.Invc_PayedFCInterest
                    | TzInvoiceFrnFilter.Invc_PayedFCAmount
                    | TzInvoiceFrnFilter.Invc_PayedRCAmount
                    | TzInvoiceFrnFilter.Invc_ContentCountry
                    | TzInvoiceFrnFilter.Invc_RCAmountSum
                    | TzInvoiceFrnFilter.Invc_InvoiceRoleShortCode;
                manager.Criteria.Add(TzInvoiceFilter.Invc_Name,
                    TzSQLOperator.Equal,
                    invoiceID);
                manager.Criteria.Add(TzInvoiceFilter.Invc_QuickPayed,
                    TzSQLOperator.Equal, false);
                manager.SetParam(TzFieldParam.FiscalYear,
                    netClient.FiscalYearID);

                TzCommandError error;
                TzDataTable result;
                error = manager.dbSelect(out result);
                if (error != TzCommandError.Ok) return error;

                if (result.Rows.Count > 0)
                {
                    manager.Table = TzTable.Posting;
                    manager.SelFlt = TzPostingSelFilter.Empty
                                     | TzPostingFilter.Post_LineNumber;
                    manager.FrnFlt = TzPostingFrnFilter.Empty |
                                     TzPostingFrnFilter.Prtn_PersonName2 |
                                     TzPostingFrnFilter.Accn_Name |
                                     TzPostingFrnFilter.Accn_Number;
                    manager.Criteria.Add(TzPostingFilter.Post_TransactionID,
                        TzSQLOperator.Equal,
                        invoiceID);
                    TzDataTable postings;
                    error = manager.dbSelect(out postings);

                    if (error != TzCommandError.Ok) return error;

                    var accname = postings.Rows.Where(dr => !(string.IsNullOrEmpty(dr[TzPostingFrnFilter.Accn_Name].StringTrimValue))).Select(dr => dr[TzPostingFrnFilter.Accn_Name].StringTrimValue).FirstOrDefault();
                    var lpPersName = postings.Rows.Where(dr => !(string.IsNullOrEmpty(dr[TzPostingFrnFilter.Prtn_PersonName2].StringTrimValue))).Select(dr => dr[TzPostingFrnFilter.Prtn_PersonName2].StringTrimValue).FirstOrDefault();
                    var lpPersNameList = postings.Rows.Where(dr => dr[TzPostingFilter.Post_LineNumber].IntValue > 1).Select(dr => dr[TzPostingFrnFilter.Accn_Number].StringTrimValue).Distinct().ToList();
                    string lpCollInvoicePersName = lpPersNameList.Count > 1 ? "Div." : lpPersNameList.FirstOrDefault();

                    var row = result.Rows[0];
                    decimal paidLeftoverFC = row[TzInvoiceFrnFilter.Invc_PayedFCAmount].DecimalValue;
                    decimal interestLeftoverFC = row[TzInvoiceFrnFilter.Invc_PayedFCInterest].DecimalValue;
                    if (row[TzInvoiceFilter.Invc_CurrencyFactor].DecimalValue != 1)
                    {
                        paidLeftoverFC = TzFormat.CalcFCAmount(paidLeftoverFC, row[TzInvoiceFilter.Invc_CurrencyFactor].DecimalValue, row[TzInvoiceFrnFilter.Invc_FCAmountSum].DecimalValue);
                        interestLeftoverFC = TzFormat.CalcFCAmount(interestLeftoverFC, row[TzInvoiceFilter.Invc_CurrencyFactor].DecimalValue, row[TzInvoiceFrnFilter.Invc_FCAmountSum].DecimalValue);
                    }

                    row[TzInvoiceFrnFilter.Invc_LeftoverBCAmount].Value =
                        row[TzInvoiceFilter.Invc_BCAmountSum].DecimalValue -
                        row[TzInvoiceFrnFilter.Invc_PayedBCAmount].DecimalValue - paidLeftoverFC - interestLeftoverFC;

                    if (row[TzInvoiceFrnFilter.Invc_CollectiveInvoiceFlag].DecimalValue == 0)
                    {
                        row[TzInvoiceFrnFilter.Invc_LocInvoiceState].Value = TzLocalization.GetEnumText(TzInvoiceState.InvoiceState_Undefined, false);
                    }
                    else
                    {
                        row[TzInvoiceFrnFilter.Invc_LocInvoiceState].Value = TzLocalization.GetEnumText(TzInvoiceState.InvoiceState_PreCoInvoice, false);
                    }

                    if (!string.IsNullOrEmpty(accname))
                    {
                        row[TzInvoiceFrnFilter.Invc_PersonName1].Value = accname;
                    }

                    if (!string.IsNullOrEmpty(lpPersName))
                    {
                        row[TzInvoiceFrnFilter.Invc_PersonName3].Value = lpPersName;
                    }

                    if (!string.IsNullOrEmpty(lpCollInvoicePersName))
                    {
                        row[TzInvoiceFrnFilter.Invc_PersonName5].Value = lpCollInvoicePersName;
                    }
                }

                result.ExportToDataSet(builder.DS);
            }

            return TzCommandError.Ok;
        }

        private TzCommandError GetClientDSBuilder(INetClient netClient,
            out TzClientDSStringBuilder builder)
        {
            builder = new TzClientDSStringBuilder { DS = new DataSet() };
            FillBaseDS(netClient, builder);

            TzDBManager manager = new TzDBManager(netClient, false, null)
            {
                Table = TzTable.Client,
                SelFlt = TzClientSelFilter.All
            };
            manager.Criteria.Add(TzClientFilter.Client_CustomerNo,
                TzSQLOperator.Equal, netClient.ClientID);

            TzCommandError error;
            TzDataTable result;
            error = manager.dbSelect(out result);
            if (error != TzCommandError.Ok) return error;

            result.ExportToDataSet(builder.DS);

            return TzCommandError.Ok;
        }

        private void FillFields(List<FieldValue> dmsList, List<FieldValue> fileList, TzDSStringBuilder builder)
        {
            foreach (var fv in dmsList)
                if (!string.IsNullOrWhiteSpace(fv.Value))
                {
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

        private T CallProxy<T>(ISettings generalSettings, INetClient netClient, bool fromCache, Func<TFilesProxy, T> resultFunc)
        {
            T result = default(T);
            TFilesProxy filesProxy = default(TFilesProxy);

            string key = ObbenixObjectSerializer.Instance.Serialize(generalSettings);

            var useCache = fromCache;
            bool hasError;
            do
            {
                hasError = false;
                try
                {
                    if (fromCache)
                    {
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
                    ex = ex.GetBaseException();
                    LiveObjectManager.Remove(key);

                    if (filesProxy != null)
                    {
                        filesProxy.Dispose();
                        filesProxy = null;
                    }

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
                    if (filesProxy != null && !fromCache)
                        filesProxy.Dispose();
                }
            } while (hasError);

            return result;
        }

        #region IFilesProxy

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

        public List<IFileProxySettings> GetFileSettings(ISettings generalSettings,
            List<IFileProxySettings> cachedSettings, INetClient netClient)
        {
            return CallProxy(generalSettings, netClient, false,
                proxy => proxy.GetFileSettings(generalSettings, cachedSettings, netClient));
        }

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
