/*
 * Runs report work on the client. It builds request DataSets for the server and passes each reply
 * to one long-lived TzReportManagerCoreExt, which designs, edits, exports or previews it, and
 * changed layouts or images are sent back. CreateDocuments takes a list of template files through
 * a settings dialog and saves each result. When the server has no layouts, it hands off to
 * CreateTemplateDocument, which runs DesignReport on a control's thread. DesignReport and
 * MakeFramesTransparent return at once while ReportLocker is held, and PrintReport holds that lock
 * while it runs. Preview windows opened by PrintReport are kept in a list so that Dispose can
 * unhook and dispose them along with the core.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using TelbeNix;
using IxtaVik;
using DradaVel;

using System.Windows.Forms;
using System.IO;

namespace PelvaTor
{
    // Класс предназначен для работы с отчетами, входит в состав TzClient
    // Использует TzReportManagerCoreExt
    /// <summary>
    /// Report management class. It is a part of TzClient class
    /// It uses TzReportManagerCoreExt class
    /// </summary>
    public class TzReportManager : IDisposable
    {
        /// <summary>
        /// Preview windows opened by PrintReport. They are kept only so that Dispose can detach the
        /// image handler from each one and dispose it. Nothing removes a window from the list
        /// before then.
        /// </summary>
        List<TzReportSeparateWindow> windows = new List<TzReportSeparateWindow>();

        // Ссылка на ядро менеджера отчетов
        private TzReportManagerCoreExt reportManager;

        /// <summary>
        /// Checked by Dispose(bool) so that the managed cleanup, including disposal of the core,
        /// runs at most once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Lock showing report windows during report 
        /// </summary>
        public TzEventLocker ReportLocker
        {
            // Returns lockReport, the lock held by DesignReport, MakeFramesTransparent and
            // PrintReport while they work. The first two return without doing anything while it is
            // held.
            get { return lockReport; }
        }
        /// <summary>
        /// Locker showing report properties window
        /// </summary>
        TzEventLocker lockPropertiesShowing = new TzEventLocker(true);
        /// <summary>
        /// Locker opening report windows
        /// </summary>
        TzEventLocker lockReport = new TzEventLocker(true);

        /// <summary>
        /// Конструктор
        /// </summary>
        public TzReportManager()
        {
            // One core per manager, reused by every design, transparency, export and language
            // call. Its FileName, ReportBody, ReportID, Name, ClientFID and ReportType therefore
            // describe the last report it handled, and SaveReport reads them.
            reportManager = new TzReportManagerCoreExt();
        }

        /// <summary>
        /// Дестроктор
        /// </summary>
        ~TzReportManager()
        {
            // Finalizer path: Dispose(false) skips the managed cleanup of windows, core and
            // temporary files.
            Dispose(false);
        }

        /// <summary>
        /// Creates document from "Documents" type template file.
        /// </summary>
        /// <param name="fileNames">File names of the source documents as .lst to create new documents</param>
        public void CreateDocuments(List<string> fileNames) 
        {
            // Declared outside the loop and replaced on each confirmed dialog. needSave is reset
            // for every file and set only together with document, so a copy made for an earlier
            // file is never saved under a later file's name.
            DataSet document = null;
            bool needSave = false;

            foreach(string fileName in fileNames) {
                needSave = false;

                // One settings form per file, offering only the save button. The using block
                // disposes the form before the save request is built, which is why the DataSet is
                // copied out below.
                using (TzFormReportSettings frs = new TzFormReportSettings(TzReportTree.Instance, TzReportSettingsButtons.SaveOnly, false))
                {
                    // The sub toolbar is attached for the life of the form. It is removed and
                    // unsubscribed on both exit paths: the early return and the normal end.
                    TzDataViewToolBar subToolBar = TzClient.Instance.DataViewToolBar.GetSubToolBar();

                    frs.AddBar(subToolBar);
                    // If the form cannot load properties for this file, the whole batch stops
                    // here, and the remaining file names are not processed.
                    if (!frs.GetProperties(TzReportType.Documents, Guid.Empty, -1, fileName))
                    {
                        frs.RemoveBar(subToolBar);
                        TzClient.Instance.DataViewToolBar.UnSubscribeSubToolBar();
                        return;
                    }
                    
                    // Cancelling the dialog leaves needSave false, so this file is skipped and the
                    // loop moves on.
                    if (frs.ShowDialog() == DialogResult.OK)
                    {
                        needSave = frs.toSave;
                        // Copy keeps the data usable after the form and its DS are disposed.
                        document = frs.DS.Copy();
                    }

                    frs.RemoveBar(subToolBar);
                    TzClient.Instance.DataViewToolBar.UnSubscribeSubToolBar();
                }

                if (needSave)
                {
                    using (TzQuery query = new TzQuery(TzCommand.SaveReportDocument))
                    {
                        for (int i = 0; i < document.Tables.Count; i++)
                        {
                            if (document.Tables[i].TableName == "Report")
                            {
                                // Only the table named Report gets the extra name column, limited
                                // to 255 characters. Its first row receives the file name without
                                // folder or extension, so "Invoice.lst" is stored as "Invoice".
                                // That table must have at least one row here.
                                document.Tables[i].Columns.Add("name", typeof(string)).MaxLength = 255;
                                document.Tables[i].Rows[0]["name"] = Path.GetFileNameWithoutExtension(fileName);
                            }

                            // Each table is copied because a DataTable can belong to only one
                            // DataSet, and adding the original would throw while it still sits in
                            // document.
                            query.DS.Tables.Add(document.Tables[i].Copy());
                        }

                        TzQuery result = TzClient.Manager.ProcessQuery(query, false);

                        // With no layout on the server, the user is offered to design a document
                        // template and the method returns, so files after this one are not saved.
                        // Result codes other than these two do nothing, and the loop continues.
                        if (result.Result == TzCommandError.NoReportLaytouts) 
                        {
                            // Список пуст. Требуется загрузить файл шаблона
                            TzClient.ReportManager.CreateTemplateDocument(TzReportTree.Instance);
                            return;
                        }
                        else if (result.Result == TzCommandError.NoError)
                        {
                            // On success, the report tree is updated from the server's reply
                            // DataSet.
                            TzReportTree.Instance.Manager_OnSaveReport(result.DS);
                        }
                    }
                }
            }
        }

        private void DesignDocumentTemplate()
        {
            // Design request for a new document template. The two int entries become Int32 columns
            // of the request's Report table. Guid.Empty as the id makes DesignReport always show
            // the save dialog after designing.
            Hashtable parames = new Hashtable();
            parames.Add("reportType", (int)TzReportType.DocumentTemplate);
            parames.Add("reportGroup", (int)TzReportGroup.Others);

            TzClient.ReportManager.DesignReport(Guid.Empty, TzReportType.DocumentTemplate, parames);
        }

        /// <summary>
        /// Creates Documents-type template report layout from scratch
        /// </summary>
        /// <param name="control">A control which thread to invoke</param>
        public void CreateTemplateDocument(Control control)
        {
            // The dialog title is the message text for the no-layouts error, so the user sees why
            // the question is asked.
            if (MessageBox.Show(TzLocalization.CreateText(CommonModules.MessageDoYouWantToCreateDocumentTemplate, "Do you want to create new report document template?"),
                TzClient.Manager.GetErrorMessage(TzCommandError.NoReportLaytouts), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Invoke runs the designer on the thread that owns the given control and blocks
                // until it finishes. When already on that thread, it is called directly.
                if (control.InvokeRequired)
                    control.Invoke(new NullEventHandler(DesignDocumentTemplate));
                else
                    DesignDocumentTemplate();
            }
        }

        /// <summary>
        ///   Запускает редактор шаблонов отчетов
        /// </summary>
        /// <param name="reportID">Идентификатор шаблона отчета</param>
        /// <param name="reportType">Тип шаблона отчета</param>
        /// <param name="parametres">Параметры отчета</param>
        public void DesignReport(Guid reportID, TzReportType reportType, Hashtable parametres)
        {
            // A second design or transparency run while the lock is held returns silently instead
            // of waiting.
            if (ReportLocker.Locked)
                return;

            // lockToken becomes true only after Lock returns. If Lock throws, the finally then
            // does not release a lock this call never took.
            bool lockToken = false;
            try
            {
                ReportLocker.Lock();
                lockToken = true;

                using (TzQuery query = new TzQuery(this, TzCommand.PrintReport))
                {
                    // Request shape: a Report table with reportID, isEdit and one column per
                    // parameter, typed from the value's runtime type. With
                    // DesignDocumentTemplate's keys, this gives Int32 columns reportType and
                    // reportGroup. isEdit stays empty in the row.
                    DataTable table = query.DS.Tables.Add("Report");
                    table.Columns.Add("reportID", typeof(Guid));
                    table.Columns.Add("isEdit", typeof(bool));

                    foreach (string k in parametres.Keys)
                    {
                        // Every parameter needs a non-null value, because GetType is called on it.
                        // A key named reportID or isEdit would throw as a duplicate column.
                        Type type = parametres[k].GetType();
                        table.Columns.Add(k, type);
                    }

                    DataRow row = table.NewRow();
                    row["reportID"] = reportID;

                    // Walks the columns rather than the keys and skips the two fixed ones, so each
                    // parameter value lands in the column made for it.
                    foreach (DataColumn column in table.Columns)
                    {
                        string k = column.ColumnName;
                        if (k != "reportID" && k != "isEdit")
                            row[k] = parametres[k];
                    }
                    table.Rows.Add(row);

                    // Framework reports also send the integrator settings string from the client
                    // configuration, in a one-row IntegratorSettings table.
                    if (reportType == TzReportType.Framework && TzClient.UserConfig != null)
                    {
                        table = query.DS.Tables.Add("IntegratorSettings");
                        table.Columns.Add("settings", typeof(string));
                        table.Rows.Add(TzClient.ClientConfig.docuwareSettings);
                    }

                    using (TzQuery result = TzClient.Manager.ProcessQuery(query, false))
                    {
                        // On any error, the server message is shown. For
                        // DWIntegrationNotConfigured, the integration settings are loaded, shown,
                        // and saved if confirmed. In every error case the method returns without
                        // opening the designer.
                        if (result.Result != TzCommandError.NoError)
                        {
                            TzClient.ShowQueryMessage(result);
                            if (result.Result == TzCommandError.DWIntegrationNotConfigured)
                            {
                                TzDWIntegrationManager manager = TzClient.Instance.DocuWareManager;
                                manager.LoadSettings();
                                if (manager.ShowSettings() == DialogResult.OK)
                                    manager.SaveSettings();
                            }
                            return;
                        }
                    
                        DataSet report = result.DS;

                        try
                        {
                            // Design runs with the main form's handle as owner. Afterwards the
                            // edited layout is read from the core's FileName.
                            reportManager.Design(report, TzClient.MainForm.Handle);
                            string body = string.Empty;

                            // Read as UTF-16 (Encoding.Unicode) and compared with the body the
                            // core loaded. Any difference, or a call made with an empty reportID,
                            // leads to the save dialog.
                            using (StreamReader reader = new StreamReader(reportManager.FileName, System.Text.Encoding.Unicode))
                                body = reader.ReadToEnd();

                            if (body != reportManager.ReportBody || reportID == Guid.Empty)
                            {
                                // clientFID -1 shows as a checked chb_ClientDependent. After OK,
                                // checked gives -1, and unchecked with a previous -1 gives the
                                // current client's originalID. Any other value unchecked is kept,
                                // so 7 stays 7 and -1 becomes originalID.
                                int clientFID = reportManager.ClientFID;
                                using (TzFormReportSave frs = new TzFormReportSave(false, false))
                                {
                                    frs.chb_ClientDependent.Checked = (clientFID == -1);

                                    // A layout the core holds no id for can only be saved as new,
                                    // so the box is forced on and disabled.
                                    if (reportManager.ReportID == Guid.Empty)
                                    {
                                        frs.chb_SaveAsNew.Checked = true;
                                        frs.chb_SaveAsNew.Enabled = false;
                                    }

                                    frs.tb_Name.Text = reportManager.Name;

                                    if (frs.ShowDialog() == DialogResult.OK)
                                    {
                                        if (frs.chb_ClientDependent.Checked)
                                            clientFID = -1;
                                        else if (clientFID == -1)
                                            clientFID = TzClient.Instance.Client.originalID;

                                        // SaveReport reads the id and type from the core, so it
                                        // must run while the core still holds this report.
                                        SaveReport(frs.chb_SaveAsNew.Checked, clientFID, frs.tb_Name.Text, body);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Designer, file and save errors are shown to the user and do not
                            // escape. The outer finally still releases the lock.
                            TzClient.ShowException("Error Creating Report", ex);
                        }
                        finally
                        {
                            // Temporary files are removed on both success and failure.
                            reportManager.RemoveTemporaryFiles(false);
                        }
                    }
                }
            }
            finally
            {
                if (lockToken)
                    ReportLocker.Unlock();
            }
        }

        /// <summary>
        ///   Делает рамки шаблона отчета прозрачными и сохраняет измененный шаблон
        /// </summary>
        /// <param name="reportID">Идентификатор шаблона отчета</param>
        /// <param name="reportType">Тип шаблона отчета</param>
        /// <param name="parametres">Параметры отчета</param>
        public void MakeFramesTransparent(Guid reportID, TzReportType reportType, Hashtable parametres)
        {
            // Same lock guard, request and error handling as DesignReport. Only the handling of
            // the reply differs.
            if (ReportLocker.Locked)
                return;

            bool lockToken = false;
            try
            {
                ReportLocker.Lock();
                lockToken = true;

                using (TzQuery query = new TzQuery(this, TzCommand.PrintReport))
                {
                    DataTable table = query.DS.Tables.Add("Report");
                    table.Columns.Add("reportID", typeof(Guid));
                    table.Columns.Add("isEdit", typeof(bool));

                    foreach (string k in parametres.Keys)
                    {
                        Type type = parametres[k].GetType();
                        table.Columns.Add(k, type);
                    }

                    DataRow row = table.NewRow();
                    row["reportID"] = reportID;

                    foreach (DataColumn column in table.Columns)
                    {
                        string k = column.ColumnName;
                        if (k != "reportID" && k != "isEdit")
                            row[k] = parametres[k];
                    }
                    table.Rows.Add(row);

                    if (reportType == TzReportType.Framework && TzClient.UserConfig != null)
                    {
                        table = query.DS.Tables.Add("IntegratorSettings");
                        table.Columns.Add("settings", typeof(string));
                        table.Rows.Add(TzClient.ClientConfig.docuwareSettings);
                    }

                    using (TzQuery result = TzClient.Manager.ProcessQuery(query, false))
                    {
                        if (result.Result != TzCommandError.NoError)
                        {
                            TzClient.ShowQueryMessage(result);
                            if (result.Result == TzCommandError.DWIntegrationNotConfigured)
                            {
                                TzDWIntegrationManager manager = TzClient.Instance.DocuWareManager;
                                manager.LoadSettings();
                                if (manager.ShowSettings() == DialogResult.OK)
                                    manager.SaveSettings();
                            }
                            return;
                        }

                        DataSet report = result.DS;

                        try
                        {
                            // The core changes the layout without showing a designer and writes
                            // the result to its FileName.
                            reportManager.MakeFramesTransparent(report);
                            string body = string.Empty;

                            using (StreamReader reader = new StreamReader(reportManager.FileName, System.Text.Encoding.Unicode))
                                body = reader.ReadToEnd();

                            // Saved over the existing layout (asNew false) with the core's own
                            // ClientFID and Name, and only when the body changed. No dialog is
                            // shown.
                            if (body != reportManager.ReportBody)
                                SaveReport(false, reportManager.ClientFID, reportManager.Name, body);
                        }
                        catch (Exception ex)
                        {
                            TzClient.ShowException("Error Making frames transparent", ex);
                        }
                        finally
                        {
                            reportManager.RemoveTemporaryFiles(false);
                        }
                    }
                }
            }
            finally
            {
                if (lockToken)
                    ReportLocker.Unlock();
            }
        }

        /// <summary>
        ///   Распечатывает указанный отчет
        /// </summary>
        /// <param name="reportID">Идентификатор шаблона отчета</param>
        /// <param name="reportFilterID">Идентификатор фильтра отчета</param>
        /// <param name="parametres">Параметры печати</param>
        /// <param name="tableFilter">Данные для печати внутри фильтра</param>
        /// <param name="isExport">Признак экспорта данных</param>
        /// <param name="toSave">Признак сохранения параметров запроса</param>
        /// <param name="toShowProperties">Определяет необходимость отображения диалога с параметрами отчета</param>
      /// <param name="reportType">Тип отчета (используется, если отчет выдается по документу)</param>
        public void PrintReport(Guid reportID, int reportFilterID, DataTable tableFilter, Hashtable parametres, bool isExport, DataTable tableOther, DataSet dsFilter,
            bool toSave, bool toShowProperties, TzReportType reportType, TzReportPrintFromSource printFromSource)
        {
            // With toShowProperties, the method only opens the properties dialog and returns
            // without printing. Month journals never take this path. While that dialog is open, a
            // further call with toShowProperties falls through to printing instead of opening a
            // second dialog.
            if (toShowProperties && lockPropertiesShowing.Unlocked && reportType != TzReportType.MonthJournal)
            {
                lockPropertiesShowing.Lock();
                TzReportTree.ShowProperties(TzReportTree.Instance, reportID, reportFilterID, reportType, true, isExport, tableFilter, printFromSource);
                lockPropertiesShowing.Unlock();
                return;
            }

          DataSet disposeDataSet = null;

            try
            {
                // Unlike the design methods, printing takes ReportLocker without checking it
                // first. The finally unlocks whenever the lock is held.
                this.ReportLocker.Lock();
                // Starts as an empty DataSet so the finally always has one to dispose. Each
                // reply's DataSet replaces it.
                disposeDataSet = new DataSet();

                using (TzQuery query = new TzQuery(this, TzCommand.PrintFilteredReport))
                {
                    query.UseMemory = false;

                    // The Report row gets reportID, reportFilterID and any parameter that has a
                    // matching column. With parametres null, the row holds just the two ids.
                    DataTable table = query.DS.Tables.Add("Report");
                    table.Columns.Add("reportID", typeof(Guid));
                    table.Columns.Add("reportFilterID", typeof(int));

                    if (parametres != null)
                    {
                        foreach (string k in parametres.Keys)
                        {
                            Type type = parametres[k].GetType();
                            table.Columns.Add(k, type);
                        }
                    }

                    DataRow row = table.NewRow();
                    row["reportID"] = reportID;
                    row["reportFilterID"] = reportFilterID;

                    if (parametres != null)
                    {
                        foreach (DataColumn column in table.Columns)
                        {
                            string k = column.ColumnName;
                            // reportFilterID is not excluded by name, but ContainsKey skips it
                            // when no parameter has that key, so the id set above stays.
                            if (k != "reportID" && parametres.ContainsKey(k))
                                row[k] = parametres[k];
                        }
                    }
                    table.Rows.Add(row);

                    // tableFilter and tableOther are added as they are, so neither may already
                    // belong to another DataSet. dsFilter tables are copied and added only when no
                    // table of that name exists, so the two direct tables win over same-named
                    // ones.
                    if (tableFilter != null)
                        query.DS.Tables.Add(tableFilter);

                    if (tableOther != null)
                        query.DS.Tables.Add(tableOther);

                    if (dsFilter != null)
                    {
                        foreach (DataTable table1 in dsFilter.Tables)
                        {
                            if (!query.DS.Tables.Contains(table1.TableName))
                                query.DS.Tables.Add(table1.Copy());
                        }
                    }

                      // Определим, с какого источника запускается печать отчета, и проставим флаг "Использовать Dataview для печати (ListView)"
                    bool useReportDataview = printFromSource == TzReportPrintFromSource.None || printFromSource == TzReportPrintFromSource.ReportListView ||
                      printFromSource == TzReportPrintFromSource.DataViewForm || printFromSource == TzReportPrintFromSource.ReportLink;

                    // useReportDataview is true only for the None, ReportListView, DataViewForm
                    // and ReportLink sources. If the caller's tables already brought
                    // ReportSettings, their saveFilter is kept and toSave is ignored; only
                    // useReportDataview is added or overwritten on row 0.
                    if (!query.DS.Tables.Contains("ReportSettings")) 
                    {
                        table = query.DS.Tables.Add("ReportSettings");
                        table.Columns.Add("saveFilter", typeof(bool));
                        table.Columns.Add("useReportDataview", typeof(bool));
                        table.Rows.Add(new object[] { toSave, useReportDataview });
                    }
                    else
                    {
                        table = query.DS.Tables["ReportSettings"];
                        if (!table.Columns.Contains("useReportDataview"))
                            table.Columns.Add("useReportDataview", typeof(bool));

                        table.Rows[0]["useReportDataview"] = useReportDataview;
                    }

                    if (reportType == TzReportType.Framework && TzClient.UserConfig != null)
                    {
                        table = query.DS.Tables.Add("IntegratorSettings");
                        table.Columns.Add("settings", typeof(string));
                        table.Rows.Add(TzClient.ClientConfig.docuwareSettings);
                    }
                    
                    // На случай, если потребуется сделать повторный запрос.
                    int cycleCount = 1;

                    // Runs once unless a VAT reply sets cycleCount to 2, which gives exactly one
                    // resend. Example: pass 0 gets VATReportLikePeriodAlreadySaved, cycleCount
                    // becomes 2, and pass 1 resends and opens the window on success. If pass 1
                    // again returns a VAT code, i reaches 2 and the method ends with no window and
                    // no message.
                    for (int i = 0; i < cycleCount; i++)
                    {
                        using (TzQuery result = TzClient.Manager.ProcessQuery(query, false))
                        {
                          result.AutoDisposingDS = false;
                          // disposeDataSet takes over each reply's DataSet, so the finally
                          // disposes the last one received.
                          disposeDataSet = result.DS;

                          if (result.Result != TzCommandError.NoError)
                          {
                            // Report date outside the current VAT period. Yes switches the global
                            // VAT period to the one named in VATReportDetails, or to the first
                            // known period if no id matches. No adds VATReportSettings.withWarning
                            // = false. Either way the request is sent again.
                            if (result.Result == TzCommandError.VATReportLikePeriodAlreadySaved)
                            {
                              if (MessageBox.Show(null, TzLocalization.CreateToolTipText(CommonModules.InformationPrintReportHead, "The Report Date does not correspond with the current VAT Period. Select suitable VAT Period ?"),
                                  TzLocalization.CreateText(CommonModules.InformationPrintReportHead, "Print report"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                              {
                                int vatPeriodFID = Convert.ToInt32(result.DS.Tables["VATReportDetails"].Rows[0]["vatPeriodFID"]);
                                VATPeriod vatPeriod = TzClient.Instance.VATPeriods[0];

                                foreach (VATPeriod period in TzClient.Instance.VATPeriods)
                                {
                                  if (vatPeriodFID == period.ID)
                                  {
                                    vatPeriod = period;
                                    break;
                                  }
                                }

                                TzClient.Instance.SetGlobalVATPeriod(vatPeriod);
                              }
                              else
                              {
                                table = query.DS.Tables.Add("VATReportSettings");
                                table.Columns.Add("withWarning", typeof(bool));
                                table.Rows.Add(new object[] { false });
                              }
                              cycleCount = 2;
                              continue;
                            }
                            else if (result.Result == TzCommandError.VATReportIsIncompatibleToVATPeriod)
                            {
                              // Incompatible format: only Yes adds withCompatibilityWarning =
                              // false and asks for a resend. No also continues, which with
                              // cycleCount at 1 ends the loop and the method without a message.
                              if (MessageBox.Show(null, TzLocalization.CreateToolTipText(CommonModules.VATProjectMessageReportFormatIsNotSupportedInVATPeriod, "The report is not compatible with saved VAT period(s). Do you want to continue?"),
                                  TzLocalization.CreateText(CommonModules.InformationPrintReportHead, "Print report"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                              {
                                table = query.DS.Tables.Contains("VATReportSettings") ? query.DS.Tables["VATReportSettings"] : query.DS.Tables.Add("VATReportSettings");
                                if (!table.Columns.Contains("withCompatibilityWarning"))
                                  table.Columns.Add("withCompatibilityWarning", typeof(bool));
                                table.Rows.Add(new object[] { false });
                                cycleCount = 2;
                              }
                              continue;
                            }

                            // Any other error is shown. For DWIntegrationNotConfigured, the
                            // integration settings dialog is offered, and then the method returns.
                            TzClient.ShowQueryMessage(result);
                            if (result.Result == TzCommandError.DWIntegrationNotConfigured)
                            {
                                TzDWIntegrationManager manager = TzClient.Instance.DocuWareManager;
                                manager.LoadSettings();
                                if (manager.ShowSettings() == DialogResult.OK)
                                    manager.SaveSettings();
                            }
                            return;
                        }

                        if (isExport)
                        {
                            try
                            {
                                // The two handlers let the core read the export path, index and
                                // flags from the user config and write them back. They are removed
                                // in finally. The core lives as long as this manager, so handlers
                                // left attached would run once more for each earlier export.
                                reportManager.OnNeedExportSettings += new TzReportManagerCore.TzExportSettingsEventHandler(reportManager_OnNeedExportSettings);
                                reportManager.OnSaveExportSettings += new TzReportManagerCore.TzExportSettingsEventHandler(reportManager_OnSaveExportSettings);

                                TzDWIntegrationManager manager = TzClient.Instance.DocuWareManager;
                                manager.LoadSettings();
                                // The integration manager's settings are loaded before it is
                                // handed to Export with the reply DataSet. After exporting, the
                                // method returns without a preview.
                                reportManager.Export(disposeDataSet, manager);
                            }
                            catch (Exception ex)
                            {
                                TzClient.ShowException("Error Exporting Report", ex);
                            }
                            finally
                            {
                                reportManager.OnNeedExportSettings -= new TzReportManagerCore.TzExportSettingsEventHandler(reportManager_OnNeedExportSettings);
                                reportManager.OnSaveExportSettings -= new TzReportManagerCore.TzExportSettingsEventHandler(reportManager_OnSaveExportSettings);
                            }
                            return;
                        }

                          // CurrentReportFilter is removed from the reply before renaming, so the
                          // preview data no longer holds it and the rename cannot clash with a
                          // ReportFilter table in the same DataSet. Its first row goes to the
                          // report tree when one exists.
                          if (disposeDataSet.Tables.Contains("CurrentReportFilter"))
                          {
                            table = disposeDataSet.Tables["CurrentReportFilter"];
                            disposeDataSet.Tables.Remove(table);
                            table.TableName = "ReportFilter";
                            TzDataRow filter = new TzDataRow(table.Rows[0]);

                            if (TzReportTree.Instance != null)
                              TzReportTree.Instance.OnSaveFilter(filter);
                          }

                          // The window takes zoom and designer language from the user config. It
                          // is stored in windows for Dispose and run on the reply DataSet, then
                          // the method returns.
                          TzReportSeparateWindow sepWindow = new TzReportSeparateWindow(TzClient.UserConfig.reportZoom, TzClient.UserConfig.reportDesignerLanguage);
                          sepWindow.OnNeedSaveImage += reportManager_OnNeedSaveImage;
                          windows.Add(sepWindow);
                          sepWindow.Run(disposeDataSet);
                          return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TzFormException.ShowException(ex);
            }
            finally
            {
                // Checks Locked rather than a token because the lock was taken unconditionally
                // above.
                if (ReportLocker.Locked)
                  ReportLocker.Unlock();

              // Если dataset существует, удалим его.
              if (disposeDataSet != null)
              {
                disposeDataSet.Dispose();
                disposeDataSet = null;
              }
            }
        }
        private void reportManager_OnNeedExportSettings(TzExportSettingsEventArgs e)
        {
            // Fills the export event from the user config: the path from ReportSettings, the index
            // and flags from ExportReportSettings.
            e.ExportPath = TzClient.UserConfig.ReportSettings.exportToPath;
            e.Index = TzClient.UserConfig.ExportReportSettings.Index;
            e.OpenAfterSave = TzClient.UserConfig.ExportReportSettings.OpenAfterSave;
            e.SaveLocally = TzClient.UserConfig.ExportReportSettings.SaveLocally;
        }

        private void reportManager_OnSaveExportSettings(TzExportSettingsEventArgs e)
        {
            // Writes the user's export choices back. SaveLocally is overwritten only when
            // NeedSaveLocally is set; otherwise the stored value stays.
            TzClient.UserConfig.ReportSettings.exportToPath = e.ExportPath;
            TzClient.UserConfig.ExportReportSettings.Index = e.Index;
            TzClient.UserConfig.ExportReportSettings.OpenAfterSave = e.OpenAfterSave;
            if (e.NeedSaveLocally)
                TzClient.UserConfig.ExportReportSettings.SaveLocally = e.SaveLocally;
        }

        private void SaveReport(bool asNew, int clientFID, string name, string reportBody)
        {
            // One-row SaveReport request. asNew sends Guid.Empty instead of the core's ReportID,
            // and the type always comes from the core. The reply is not inspected.
            using (TzQuery query = new TzQuery(this, TzCommand.SaveReport))
            {
                DataTable table = query.DS.Tables.Add("Report");
                table.Columns.Add("reportID", typeof(System.Guid));
                table.Columns.Add("name", typeof(string));
                table.Columns.Add("reportType", typeof(int));
                table.Columns.Add("clientFID", typeof(int));
                table.Columns.Add("reportBody", typeof(string));

                DataRow row = table.NewRow();
                row["reportID"] = asNew ? Guid.Empty : reportManager.ReportID;
                // Surrounding spaces are dropped, so "  Sales  " is stored as "Sales".
                row["name"] = name.Trim();
                row["reportType"] = (int)reportManager.ReportType;
                row["reportBody"] = reportBody;
                row["clientFID"] = clientFID;
                table.Rows.Add(row);

                TzClient.Manager.ProcessQuery(query);
            }
        }

        protected virtual void Dispose(bool disposing) 
        {
            // Managed cleanup runs only on the first call and only from Dispose(). Each window is
            // unhooked and disposed, then the core is disposed. Exceptions there are caught and
            // dropped, and temporary files are removed afterwards either way.
            if (!this.disposed)
            {
                if (disposing)
                {
                    try
                    {
                        foreach (TzReportSeparateWindow sepWindow in windows)
                        {
                          // The handler is static, so a window's event holds no reference to this
                          // manager.
                          sepWindow.OnNeedSaveImage -= reportManager_OnNeedSaveImage;
                          sepWindow.Dispose();
                        }
                        reportManager.Dispose();
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;
                    }
                    
                    reportManager.RemoveTemporaryFiles(false);
                }
            }
            // Set on every path, so any later call skips the cleanup.
            disposed = true;         
        } 

        /// <summary>
        /// Saves the report document image on the server
        /// </summary>
        public static void reportManager_OnNeedSaveImage(TzNeedSaveImageEventArgs e)
        {
            // Sends a SaveFilter request with a ReportFilter row (isLink false, the document's
            // file path and image bytes) and a Report row with the report id. Being static,
            // windows can call it without a manager instance. The reply is disposed at once, and
            // its result is not checked.
            using (TzQuery query = new TzQuery(TzCommand.SaveFilter))
            {
                DataSet DS = query.DS;

                DataTable TableFilter = DS.Tables.Add("ReportFilter");
                TableFilter.Columns.Add("isLink", typeof(bool));
                TableFilter.Columns.Add("image", typeof(byte[]));
                TableFilter.Columns.Add("filePath", typeof(string));

                DataRow row = TableFilter.NewRow();
                row["isLink"] = false;
                row["filePath"] = e.documentFileName;
                row["image"] = e.documentImage;
                TableFilter.Rows.Add(row);

                DataTable TableReport = DS.Tables.Add("Report");
                TableReport.Columns.Add("reportID", typeof(Guid));
                row = TableReport.NewRow();
                row["reportID"] = e.reportID;
                TableReport.Rows.Add(row);

                using (TzQuery result = TzClient.Manager.ProcessQuery(query, false))
                {
                }
            }
        }
               
        /// <summary>
        /// Dispose TzReportManager
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs the managed cleanup. SuppressFinalize then stops the finalizer
            // from calling Dispose(false) later.
            Dispose(true);
            // Этот объект уже мертв - GC можно не дергать, будучи даже при этом
            // idispodable.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Устанавливает язык для локализации отчетов.
        /// </summary>
        /// <param name="lang">Нужный язык.</param>
        public void SetLanguage(combit.Reporting.LlLanguage lang)
        {
            // Passes the language to the shared core used by every report operation of this
            // manager.
            reportManager.SetLanguage(lang);
        }
    }
}
