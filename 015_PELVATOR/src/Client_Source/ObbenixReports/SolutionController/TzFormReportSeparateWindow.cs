/*
 * Previews server-supplied reports with the combit reporting engine in a maximized form. The form
 * either prints a report body from a DataSet or opens an existing preview file. Run(DataSet,
 * Action) turns the helper tables into variables, writes the project body to a temp file, binds
 * the remaining data and prints into the preview. It prints on the caller's thread for the
 * page-count actions and on a background thread otherwise. The page-count actions build a shared
 * collection file: SetPageCountFirst copies a report's preview output into TotalFileName, later
 * SetPageCount runs append to it, and Run(string) then moves the file away and shows it modally.
 * Closing waits for a running print thread, disposal removes the temp files according to the
 * action, and bitmap and OLE reports draw their document through a designer object that can
 * re-render the picture from file and save it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using combit.Reporting;
using IxtaVik;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using System.Drawing;
using PelvaTor;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace PelvaTor
{
    /// <summary>
    /// ListLabel whose disposal also deletes the files that share its project file's base name.
    /// </summary>
    public class TzListLabel : ListLabel
    {
        protected override void OnDrawPage(DrawPageEventArgs e)
        {
            base.OnDrawPage(e);  
        }

        public string tempFilePath = string.Empty;
        /// <summary>
        /// The extensions tried on disposal include "ll", so the preview output lying next to the
        /// project file is removed as well.
        /// </summary>
        private List<string> listExtentions = new List<string>(new string[] { "lbl", "lst", "ll", "lsv", "lbv", "lbp", "lsp" });


        /// <summary>
        /// base.Dispose runs first, then each extension replaces everything after the last dot of
        /// tempFilePath; for example "Rep5.lst" gives "Rep5.lbl", "Rep5.lst", "Rep5.ll" and so on,
        /// and each name goes to TzUtils.DeleteFile.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            string path = this.tempFilePath.Substring(0, this.tempFilePath.LastIndexOf(".") + 1);
            string fileName;
            foreach (string ext in this.listExtentions)
            {
                fileName = path + ext;
                TzUtils.DeleteFile(fileName, false);
            }
        }
    }

    /// <summary>
    /// Maximized form holding one preview control; one instance serves one report or one preview
    /// file, and Done tears it down once.
    /// </summary>
    public class TzReportSeparateWindow : TzForm
    {
        //////////////////////////////////////////////////////////////////////////////////////////
        private combit.Reporting.ListLabelPreviewControl control;

        /// <summary>
        /// Created only by Run(DataSet, Action); it stays null for preview-file runs, so
        /// CancelPrinting and Done skip it there.
        /// </summary>
        private TzListLabel ll;

        /// <summary>
        /// Report data after LoadDS; SetDataTable removes the helper tables from it before it is
        /// bound to ll.
        /// </summary>
        private DataSet sourceDS;
        /// <summary>
        /// One dictionary per row level, built by SetDataTable: level n holds row n+1 of every
        /// helper table that has that many rows and the first row of the others.
        /// </summary>
        private List<Dictionary<string, object>> listVariables;

        private bool isLabel = true;
        private string dataMember = string.Empty;

        /// <summary>
        /// BMP and OLEObject make PrintMethodCore add the designer object and make LoadDS read the
        /// document fields.
        /// </summary>
        private TzReportType reportType;
        public string reportName = "";

        private bool disposed = false;
        /// <summary>
        /// Counted by ll_DrawPage only while the action is GetPageCount.
        /// </summary>
        private int pageCount = 0;
        public int PageCount
        {
            get
            {
                return pageCount;
            }
        }

        /// <summary>
        /// Print and PreviewLLFile show the window; the page-count actions print without showing it
        /// and feed the collection file in Done.
        /// </summary>
        public enum Action
        {
            Print = 0,
            GetPageCount = 1,
            SetPageCountFirst = 2,
            SetPageCount = 3,
            PreviewLLFile = 4
        }

        private Action action;

        private string filePath = "";

        /// <summary>
        /// True only while LlPrintAbort runs, so a second CancelPrinting arriving then returns at
        /// once.
        /// </summary>
        private volatile bool isAborting = false;

        /// <summary>
        /// Last print error caught on the print thread; left null when the print had been
        /// cancelled.
        /// </summary>
        public Exception exception = null;
        /// <summary>
        /// Static, so successive windows copy and append to the same collection file before
        /// Run(string) moves it away.
        /// </summary>
        public static string TotalFileName = string.Empty;
        private string llFilePath = string.Empty;

        /// <summary>
        /// Signalled while no print thread runs: the thread resets it on start and sets it on exit,
        /// and OnClosing waits on it.
        /// </summary>
        private ManualResetEvent runEvent = new ManualResetEvent(true);
        /// <summary>
        /// Lets Run block until the print thread has reset runEvent.
        /// </summary>
        private ManualResetEvent threadEvent = new ManualResetEvent(false);
        private Thread printThread;

        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        private static extern int PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// Expression errors gathered by ll_ExpressionError and listed in the error dialog of a
        /// failed print.
        /// </summary>
        List<string> list_error = new List<string>();

        public TzReportSeparateWindow()
            : base()
        {
            this.Name = "FormReportSeparateWindow";
            this.WindowState = FormWindowState.Maximized;
        }

        // Zoomstufe der Vorschau (TzUserCfg.ReportZoomLevel) und Sprache des Renderers, wie sie der Benutzer eingestellt hat
        private readonly int zoom = 1;
        /// <summary>
        /// With the parameterless constructor the zoom stays 1, which ll_DrawPage2 maps to the
        /// whole page, and German is used.
        /// </summary>
        private readonly LlLanguage language = LlLanguage.German;

        /// <summary>Fenster mit der Zoomstufe und der Sprache des Benutzers</summary>
        public TzReportSeparateWindow(int zoom, LlLanguage language)
            : this()
        {
            this.zoom = zoom;
            this.language = language;
        }

        /// <summary>Das Bild eines Dokuments (Bericht BMP/OLE) ist neu gezeichnet worden und soll auf dem Server gespeichert werden</summary>
        public event TzNeedSaveImageEventHandler OnNeedSaveImage;

        /// <summary>
        /// Meldet das neu gezeichnete Bild über OnNeedSaveImage; false, wenn niemand das Ereignis abonniert hat
        /// </summary>
        internal bool RaiseNeedSaveImage(Image image)
        {
            // The handler is copied once so that the null test and the call use the same delegate.
            TzNeedSaveImageEventHandler handler = this.OnNeedSaveImage;
            if (handler == null)
                return false;

            TzNeedSaveImageEventArgs args = new TzNeedSaveImageEventArgs();
            args.reportID = this.reportID;
            args.documentIsLink = false;
            args.documentFileName = this.documentFileName;
            // The image is handed on as BMP bytes; the caller keeps ownership of the Image and
            // disposes it.
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Bmp);
                args.documentImage = ms.ToArray();
            }
            handler(args);
            return true;
        }

        /// <summary>Zeigt einen Bericht (DataSet des Servers) in der Vorschau</summary>
        public void Run(DataSet ds)
        {
            // Prints on a background thread into the window, which is shown non-modally.
            this.Run(ds, Action.Print);
        }

        /// <summary>
        /// Zeigt die Vorschaudatei fileName (Druck einer Berichtssammlung) modal mit dem Titel title; die Datei wird beim Schliessen gelöscht
        /// </summary>
        public void PreviewFile(string title, string fileName)
        {
            // No TzListLabel is made here; InitForm loads the file straight into the control and
            // blocks in ShowDialog, and Done deletes llFilePath when the form is disposed.
            this.llFilePath = fileName;
            this.action = Action.PreviewLLFile;
            this.InitForm(this.llFilePath, true, title);
        }

        public void Run(string reportJob)
        {
            // The collection built by the page-count runs moves to a unique name, so the next
            // collection can start again at TotalFileName; File.Move throws if no
            // SetPageCountFirst run created the file.
            this.llFilePath = TzTypesSettings.GetTempFileFullPath("CRep" + DateTime.Now.Ticks + ".ll");
            System.IO.File.Move(TzReportSeparateWindow.TotalFileName, this.llFilePath);
            this.action = Action.PreviewLLFile;
            this.InitForm(this.llFilePath, true, reportJob);
        }

        /// <summary>
        /// Order matters: LoadDS must fill sourceDS, isLabel and dataMember before SetListLabel
        /// binds the data and before the file extension is chosen.
        /// </summary>
        public void Run(DataSet ds, Action action)
        {
            this.action = action;
            string reportBody = LoadDS(ds);

            this.ll = new TzListLabel();
            this.SetListLabel(this.ll);
            ll.Core.LlSetOption(LlOption.ConvertCRLF, 1);
            ll.Core.LlSetOption(LlOption.Units, 5);

            // Labels get .lbl and lists .lst; Done expects the engine's preview output at the same
            // base name with the extension ll.
            string postfix = this.isLabel ? ".lbl" : ".lst";

            this.filePath = TzTypesSettings.GetTempFileFullPath("Rep" + DateTime.Now.Ticks + postfix);


            TzReportSeparateWindow.PrintData data = new PrintData();
            data.project = this.isLabel ? LlProject.Label : LlProject.List;
            data.projectPath = this.filePath;

            // Read only by PrintThreadMethod; the page-count actions call PrintMethodCore
            // directly, so their exceptions reach the caller instead.
            data.showException = (action == Action.PreviewLLFile || action == Action.Print);

            // The body is written as UTF-16, and the writer is disposed before the engine opens
            // the file.
            StreamWriter sw = new StreamWriter(data.projectPath, false, Encoding.Unicode);
            try
            {
                sw.Write(reportBody);
            }
            finally
            {
                if (sw != null)
                {
                    ((IDisposable)sw).Dispose();
                }
            }

            // An empty file name binds the control to ll; for Print the form is shown non-modally,
            // so Run goes on to start printing.
            InitForm(string.Empty, false, null);

            // Attached before printing starts, so page counting and error collection cover the
            // whole run.
            this.ll.DrawPage += new DrawPageHandler(ll_DrawPage);
            this.ll.ExpressionError += new ExpressionErrorHandler(ll_ExpressionError);

            // Page-count actions print synchronously on the caller's thread with the window
            // hidden.
            switch (action)
            {
                case Action.GetPageCount:
                case Action.SetPageCount:
                case Action.SetPageCountFirst:
                    PrintMethodCore(data);
                    return;
            }

            // threadEvent is reset before the thread starts, so the WaitOne below cannot pass on
            // an earlier signal.
            this.threadEvent.Reset();
            this.printThread = new Thread(this.PrintThreadMethod);
            this.printThread.IsBackground = true;
            this.printThread.Start(data);

            // Ожидать момента пока поток успешно не запущен.
            this.threadEvent.WaitOne();
        }

        /// <summary>
        /// Returns at once when ll is missing or an abort is already running. It marks the run as
        /// cancelled even when nothing is printing, so later print errors are not shown.
        /// </summary>
        public void CancelPrinting()
        {
            if (isAborting || this.ll == null)
            {
                return;
            }

            this.afterCancelling = true;

            if (this.ll.Core.IsPrinting)
            {
                isAborting = true;
                this.ll.Core.LlPrintAbort();              
            }

            isAborting = false;
        }

        /// <summary>
        /// Makes ll_DrawPage2 set the zoom only once, on the first page drawn.
        /// </summary>
        private bool isSizeChanged = false;
        /// <summary>
        /// Set by CancelPrinting; print errors raised after it are stored nowhere and not shown.
        /// </summary>
        private bool afterCancelling = false;

        private void PrintThreadMethod(object obj)
        {
            // The static cross-thread check is switched off for the whole process during the print
            // and restored in the finally block, because PrintMethodCore uses this form's handle
            // and preview control from this thread.
            bool val = System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls;
            bool showError = false;

            // runEvent is reset before threadEvent is set, so by the time Run returns OnClosing
            // already sees a running print.
            this.runEvent.Reset();

            this.threadEvent.Set();

            TzReportSeparateWindow.PrintData data = (TzReportSeparateWindow.PrintData)obj;

            try
            {
                // Thread aborts and user aborts end the print without a message.
                try
                {
                    System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                    PrintMethodCore(data);
                }
                catch (ThreadAbortException)
                {
                }
                catch (LL_User_Aborted_Exception) { }
                catch (Exception e)
                {
                    if (!this.afterCancelling)
                    {
                        showError = true;
                        this.exception = e;
                        if (data.showException)
                        {
                            if (this.list_error.Count > 0)
                            {
                                // For example, two expression errors "A" and "B" give the details
                                // "A", newline, "B", newline.
                                string errors = "";
                                foreach (string msg in list_error)
                                {
                                    errors += msg + System.Environment.NewLine;
                                }
                                TzFormException.ShowMessage(IxtaVik.TzLocalization.CreateText(4, "Exception"), e.Message, errors);
                            }
                            else
                            {
                                TzFormException.ShowException(e);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.runEvent.Set();
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = val;
            }
            // The close is queued to the form's own thread after runEvent is set, so OnClosing
            // does not wait on this thread.
            if (showError)
            {
                // ohne user32 (Mono unter Linux) dasselbe über WinForms: später im Thread des Fensters schliessen
                if (TzTypesSettings.IsLinux)
                    this.BeginInvoke(new MethodInvoker(this.Close));
                else
                    TzReportSeparateWindow.PostMessage(this.Handle, 0x0010, 0, 0);
            }
        }

        /// <summary>
        /// Runs on the print thread or, for page-count actions, on the caller's thread. Each call
        /// adds another DrawPage handler and passes this form's handle as the parent of the preview
        /// print.
        /// </summary>
        private void PrintMethodCore(TzReportSeparateWindow.PrintData data)
        {
            if (this.reportType == TzReportType.BMP || reportType == TzReportType.OLEObject)
            {
                this.ll.DesignerObjects.Add(new TzDesignerObject(this));
            }
            this.ll.DrawPage += new DrawPageHandler(ll_DrawPage2);
            // Tells TzListLabel.Dispose which base name to clean up.
            this.ll.tempFilePath = data.projectPath;
            this.ll.Print(null, data.project, data.projectPath, false, LlPrintMode.LL_PRINT_PREVIEW | LlPrintMode.LL_PRINT_NOJOB,
                LlBoxType.None, this.Handle, @"Please Wait ...", false, null);
        }
        /// <summary>
        /// Draws the document of a BMP or OLE report from the owning window's document fields.
        /// </summary>
        public class TzDesignerObject : DesignerObject
        {
            public readonly TzReportSeparateWindow parent;
            public TzDesignerObject(TzReportSeparateWindow parent)
                : base()
            {
                this.parent = parent;
            }
            protected override void OnDrawDesignerObject(DrawDesignerObjectEventArgs e)
            {
                    // Scales the clip rectangle from the unit system to the size that is compared
                    // and requested: with 1/100 mm, a clip width of 5000 gives 500, and any unit
                    // not listed keeps factor 1.
                    int factor = 1;
                    switch (this.UnitSystem)
                    {
                        case LlUnits.Millimeter_1_10:
                            factor = 1;
                            break;
                        case LlUnits.Millimeter_1_100:
                            factor = 10;
                            break;
                        case LlUnits.Millimeter_1_1000:
                            factor = 100;
                            break;
                        case LlUnits.Inch_1_100:
                            factor = 10;
                            break;
                        case LlUnits.Inch_1_1000:
                            factor = 100;
                            break;
                    }

                    // Checked once and used both for the missing-document message and for the
                    // re-render decision.
                    bool isBitmapLinkAvalieble = File.Exists(parent.documentFileName);

                    Image image = null;
                    try
                    {
                        // A linked document, or one without stored bytes, is rendered from the
                        // file; if the file is missing, an error box appears and nothing is drawn.
                        if (parent.documentIsLink || parent.documentImage == null)
                        {
                            if (!isBitmapLinkAvalieble)
                            {
                                MessageBox.Show(TzLocalization.CreateText(91013, "Document not found {0}", parent.documentFileName), 
                                    TzLocalization.CreateText(500010, "Error"), 
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // Returning here still runs the finally block but skips
                                // base.OnDrawDesignerObject.
                                return;
                            }

                            image = TzOleDialog.GetOleBitmapFromFile(e.ClipRectangle.Width / factor, 
                                e.ClipRectangle.Height / factor, parent.documentFileName);
                            e.Graphics.DrawImage(image, e.ClipRectangle);
                        }
                        else
                        {
                            using (MemoryStream stream = new MemoryStream(parent.documentImage))
                            {
                                image = new Bitmap(stream);

                                // A stored bitmap whose size differs from the target is
                                // re-rendered from the file, if it exists, and saved for the
                                // report, so the stored copy matches the slot next time.
                                if (image.Height != e.ClipRectangle.Height / factor || image.Width != e.ClipRectangle.Width / factor)
                                {
                                    if (isBitmapLinkAvalieble)
                                    {
                                        image.Dispose();

                                        image = TzOleDialog.GetOleBitmapFromFile(e.ClipRectangle.Width / factor, 
                                            e.ClipRectangle.Height / factor, parent.documentFileName);

                                        // Speichern über OnNeedSaveImage (TzReportManager), sonst direkt
                                        if (!parent.RaiseNeedSaveImage(image))
                                        using (TzQuery query = new TzQuery(TzCommand.ReportActionSaveAs))
                                        {
                                            DataSet dataSet = query.DS;
                                            DataTable filterTable = dataSet.Tables.Add("ReportFilter");

                                            filterTable.Columns.Add("isLink", typeof(bool));
                                            filterTable.Columns.Add("image", typeof(byte[]));
                                            filterTable.Columns.Add("filePath", typeof(string));

                                            DataRow row = filterTable.NewRow();
                                            row["isLink"] = false;
                                            row["filePath"] = parent.documentFileName;
                                            
                                            using (MemoryStream ms = new MemoryStream())
                                            {
                                                image.Save(ms, ImageFormat.Bmp);
                                                row["image"] = ms.ToArray();
                                            }

                                            filterTable.Rows.Add(row);

                                            filterTable = dataSet.Tables.Add("Report");
                                            filterTable.Columns.Add("reportID", typeof(Guid));
                                            DataRow rowRep = filterTable.NewRow();
                                            rowRep["reportID"] = parent.reportID;
                                            filterTable.Rows.Add(rowRep);
                                            
                                            // The query result is disposed at once.
                                            using (TzClient.Manager.ProcessQuery(query, false)) 
                                            { }
                                        }
                                    }
                                }
                            }
                        }
                        // Bicubic interpolation smooths the stretch of the bitmap into the clip
                        // rectangle.
                        e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        e.Graphics.DrawImage(image, e.ClipRectangle);
                    }
                    finally
                    {
                        if (image != null)
                        {
                            image.Dispose();
                            image = null;
                        }
                    }
                
                base.OnDrawDesignerObject(e);
            }
        }
        /// <summary>
        /// Runs only once: the disposed flag is set in finally, even when a step throws.
        /// </summary>
        private void Done()
        {
            if (this.disposed)
                return;

            try
            {
                // Printing is cancelled first, so no print is running while its files are handled.
                this.CancelPrinting();

                // For Print, the control and ll are not disposed here.
                if (this.action != Action.Print && this.control != null)
                {
                    if (!this.control.IsDisposed)
                        this.control.Dispose();
                    this.control = null;
                }

                // Page-count runs hand their output to the collection: "…\Rep5.lst" gives
                // "…\Rep5.ll", which the first run copies over TotalFileName and later runs append
                // through PreviewFile. This must happen before ll.Dispose below, because
                // TzListLabel deletes the .ll file on disposal.
                if (this.action == Action.SetPageCount || this.action == Action.SetPageCountFirst)
                {
                    string temp = filePath.Remove(filePath.LastIndexOf('.') + 1) + "ll";

                    TotalFileName = TzTypesSettings.GetTempFileFullPath("temp.ll");
                    if (this.action == Action.SetPageCountFirst)
                    {
                        System.IO.File.Copy(temp, TotalFileName, true);
                    }
                    else
                    {
                        combit.Reporting.PreviewFile pf = new combit.Reporting.PreviewFile(TotalFileName, false);
                        pf.Append(temp);
                        pf.Close();
                    }
                }
                else if (this.action == Action.PreviewLLFile || this.action == Action.Print)
                {
                    // Visible runs remove their own files: the preview file for PreviewLLFile, and
                    // the project file plus its .ll output for Print.
                    TzUtils.DeleteFile((this.action == Action.PreviewLLFile) ? this.llFilePath : this.filePath, false);

                    if (this.action == Action.Print)
                    {
                        TzUtils.DeleteFile(filePath.Remove(filePath.LastIndexOf('.') + 1) + "ll", false);
                    }
                }

                if (this.action != Action.Print && this.ll != null)
                {
                    this.ll.Dispose();
                    this.ll = null;
                }


            }
            catch (Exception)
            {
                // Failures are not rethrown; Debugger.Break is called instead.
                System.Diagnostics.Debugger.Break();
            }
            finally
            {
                this.disposed = true;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////
        public struct PrintData
        {
            public LlProject project;
            public string projectPath;

            /// <summary>
            /// Whether PrintThreadMethod shows a dialog for a failed print.
            /// </summary>
            public bool showException;
        }

        /// <summary>
        /// Builds the preview control and shows the form only for Print and PreviewLLFile, modally
        /// when isModal is set; page-count runs keep the form hidden and out of the taskbar.
        /// </summary>
        private void InitForm(string fileName, bool isModal, string reportJob)
        {
            ListLabelPreviewControl control2 = new ListLabelPreviewControl();
            control2.Dock = DockStyle.Fill;
            control2.ButtonPress +=
                new ListLabelPreviewControl.ButtonPressHandler(control_ButtonPress);
            // Any language other than English falls back to German.
            if (this.language == LlLanguage.English)
                control2.Language = LlLanguage.English;
            else control2.Language = LlLanguage.German;
            if (action != Action.Print && action != Action.PreviewLLFile)
                ShowInTaskbar = false;
            this.Controls.Add(control2);
            this.control = control2;
            // In forced demo mode the print, fax, save and send toolbar buttons are switched off.
            if (TzLicenseManager.LicenseInstance.IsForcedDemo)
            {
                control2.ToolbarButtons.PrintAllPages = 0;
                control2.ToolbarButtons.PrintCurrentPage = 0;
                control2.ToolbarButtons.PrintToFax = 0;
                control2.ToolbarButtons.SaveAs = 0;
                control2.ToolbarButtons.SendTo = 0;
            }
            // An empty file name means live printing into ll under the report's name; otherwise
            // the control opens the given preview file and the title names the report job.
            if (fileName == string.Empty)
            {
                this.ll.PreviewControl = control2;
                this.Text = this.reportName;
            }
            else
            {
                control2.FileName = fileName;
                this.Text = TzLocalization.CreateText(97209, "Report Collection: {0}", reportJob);
            }
            // ll is null for preview-file runs, so no print-options handler is attached there.
            if (this.ll != null)
            {
                this.ll.DefinePrintOptions += new DefinePrintOptionsHandler(ll_DefinePrintOptions);
            }
            if (action == Action.Print || action == Action.PreviewLLFile)
            {
                if (isModal)
                {
                    this.ShowDialog();
                }
                else
                {
                    this.Show();
                }
            }
        }

        /// <summary>
        /// Must run after LoadDS, because it reads sourceDS, isLabel and dataMember.
        /// </summary>
        private void SetListLabel(ListLabel listLabel)
        {
            if (this.language == LlLanguage.English)
            {
                listLabel.LicensingInfo = @"YOUR_LICENSING_INFO_EN";
                listLabel.Language = LlLanguage.English;
            }
            else
            {
                listLabel.LicensingInfo = @"YOUR_LICENSING_INFO_DE";
                listLabel.Language = LlLanguage.German;
            }

            listLabel.Core.LlSetOption(LlOption.LL_OPTION_PREVIEW_USEDOCUMENTMAP, 1);
            listLabel.Variables.Clear();

            this.listVariables = new List<Dictionary<string, object>>();

            // Helper tables become variables and are removed from sourceDS, so only the remaining
            // tables are bound at the end.
            this.SetDataTable("CurrentClient");
            this.SetDataTable("Current_Date");
            this.SetDataTable("FiscalYear");
            this.SetDataTable("ReportFilter");
            this.SetDataTable("ReportType");
            this.SetDataTable(TzTableProvider.Instance.GetTableName(TzTable.Symbol));

            // Labels get every level's variables up front, level after level; lists get level 0
            // through ll_AutoDefineNewPage on each new page.
            if (isLabel)
            {
                listLabel.AutoMasterMode = LlAutoMasterMode.AsFields;

                // Добавить техн.поля на каждую страницу
                foreach (Dictionary<string, object> vars in this.listVariables)
                {
                    foreach (string key in vars.Keys)
                    {
                        listLabel.Variables.Add(key, vars[key]);
                    }
                }
            }
            else
            {
                listLabel.AutoDefineNewPage += new AutoDefineNewPageHandler(ll_AutoDefineNewPage);
                listLabel.AutoMasterMode = LlAutoMasterMode.AsVariables;
            }
            listLabel.SetDataBinding(this.sourceDS, this.dataMember);
        }

        private void ll_ExpressionError(object sender, ExpressionErrorEventArgs e)
        {
            list_error.Add(e.ErrorText);
        }

        /// <summary>
        /// Returns the project body text, or an empty string when reportBody is DBNull or cannot be
        /// converted. head needs a first row with isLabel and the report info fields.
        /// </summary>
        private string LoadDS(DataSet ds)
        {
            DataTable head = null;

            this.sourceDS = null;
            this.sourceDS = TzReportUtils.GetReportDataSet(ds, ref head);

            this.isLabel = (bool)head.Rows[0]["isLabel"];
            TzReportInfo info = new TzReportInfo();
            info.Import(head, head.Rows[0]);

            this.dataMember = info["dataMember"].StringTrimValue;
            this.reportName = info["name"].StringTrimValue;
            this.reportType = (TzReportType)info["reportType"].IntValue;

            this.reportID = info.ID.GuidValue;

            // Document fields come from ReportFilter in the original ds, not from sourceDS; the
            // image bytes are kept only for non-linked documents whose image is not DBNull.
            if (this.reportType == TzReportType.OLEObject || this.reportType == TzReportType.BMP)
            {
                DataTable filter = ds.Tables["ReportFilter"];

                this.documentIsLink = (bool)filter.Rows[0]["isLink"];
                this.documentFileName = Convert.ToString(filter.Rows[0]["filePath"]);

                if (!documentIsLink && !Convert.IsDBNull(filter.Rows[0]["image"]))
                    this.documentImage = (byte[])filter.Rows[0]["image"];
            }

            if (!Convert.IsDBNull(head.Rows[0]["reportBody"]))
            {
                try
                {
                    return Convert.ToString(head.Rows[0]["reportBody"]);
                }
                catch
                {
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Document fields filled by LoadDS for BMP and OLE reports and read by the designer object
        /// and the save query.
        /// </summary>
        internal Guid reportID = Guid.Empty;

        internal bool documentIsLink = false;
        internal string documentFileName = "";
        internal byte[] documentImage = null;

        /// <summary>
        /// Missing or empty tables are left in sourceDS. For example, table A with rows a1 and a2,
        /// then table B with row b1, give level 0 = {A.x: a1, B.y: b1} and level 1 = {A.x: a2, B.y:
        /// b1}. A new level copies the one before, a first row is added to every level, and later
        /// rows overwrite only their own level.
        /// </summary>
        private void SetDataTable(string tableName)
        {
            DataTable currentClient = this.sourceDS.Tables[tableName];
            if (currentClient != null && currentClient.Rows.Count > 0)
            {
                int rowIndex = 0;

                foreach (DataRow row in currentClient.Rows)
                {
                    rowIndex++;

                    if (this.listVariables.Count < rowIndex)
                    {
                        Dictionary<string, object> levelVars = new Dictionary<string, object>();
                        listVariables.Add(levelVars);

                        if (rowIndex > 1)
                        {
                            Dictionary<string, object> varsBefore = this.listVariables[rowIndex - 2];

                            foreach (string key in varsBefore.Keys)
                            {
                                levelVars.Add(key, varsBefore[key]);
                            }
                        }
                    }

                    // Dictionary.Add needs new keys; the table-name prefix keeps them apart, and a
                    // processed table is removed, so it cannot be read twice.
                    if (rowIndex == 1)
                    {
                        foreach (DataColumn column in currentClient.Columns)
                        {
                            foreach (Dictionary<string, object> vars in listVariables)
                            {
                                vars.Add(tableName + "." + column.ColumnName, row[column]);
                            }
                        }
                        continue;
                    }

                    Dictionary<string, object> currentVars = this.listVariables[rowIndex - 1];
                    foreach (DataColumn column in currentClient.Columns)
                    {
                        currentVars[tableName + "." + column.ColumnName] = row[column];
                    }
                }
                this.sourceDS.Tables.Remove(tableName);
            }
        }

        /// <summary>
        /// Preselects PDF as the save format and asks for the save dialog to be shown.
        /// </summary>
        private void ll_DefinePrintOptions(object sender, EventArgs e)
        {
            ll.ProjectParameters["SaveAs.Format"].Value = "PDF";
            ll.ProjectParameters["SaveAs.ShowDialog"].Value = "1";
        }

        /// <summary>
        /// Only level 0 is used, which holds the first row of each helper table.
        /// </summary>
        private void ll_AutoDefineNewPage(object sender, AutoDefineNewPageEventArgs e)
        {
            combit.Reporting.ListLabel ll = (combit.Reporting.ListLabel)sender;
            if (ll == null)
            {
                return;
            }

            Dictionary<string, object> vars = listVariables[0];
            foreach (string key in vars.Keys)
            {
                ll.Variables.Add(key, vars[key]);
            }
        }

        /// <summary>
        /// Only the after-paint call of each page is counted, and only for GetPageCount.
        /// </summary>
        private void ll_DrawPage(object sender, DrawPageEventArgs e)
        {
            if (this.action == Action.GetPageCount && !e.IsBeforePaint)
            {
                this.pageCount++;
            }
        }

        /// <summary>
        /// zoom 0 gives page width and 1 or less gives the whole page; 2 gives 50 %, 3 gives 100 %,
        /// 4 gives 150 %, and anything above 4 gives 300 %.
        /// </summary>
        private void ll_DrawPage2(object sender, DrawPageEventArgs e)
        {
            if (!this.isSizeChanged)
            {
                if (this.zoom > 1)
                {
                    int zoomInPercent = (this.zoom == 2) ? 50 : 
                        ((this.zoom == 3) ? 100 : (this.zoom == 4) ? 150 : 300);
                    this.control.SetZoom(LlZoomMode.CustomZoom, zoomInPercent);
                }
                else
                {
                    LlZoomPredefined zoomPredefined = (this.zoom == 0) ? 
                        LlZoomPredefined.PageWidth : LlZoomPredefined.WholePage;

                    this.control.SetZoom(zoomPredefined);
                }
                this.isSizeChanged = true;
            }
        }

        /// <summary>
        /// Button 114 closes the window; the close is queued rather than called, so it runs after
        /// the click has been handled.
        /// </summary>
        private void control_ButtonPress(object sender, ListLabelPreviewControl.ButtonPressEventArgs e)
        {
            if (e.ButtonID == 114)
            {
                // ohne user32 (Mono unter Linux) dasselbe über WinForms: nach dem Klick schliessen
                if (TzTypesSettings.IsLinux)
                    this.BeginInvoke(new MethodInvoker(this.Close));
                else
                    TzReportSeparateWindow.PostMessage(this.Handle, 0x0010, 0, 0);
            }
        }

        /// <summary>
        /// Event-handler variant of the designer-object drawing: it takes the divisor from ll.Unit
        /// and draws linked documents straight onto the graphics with DrawOleObgectFromFile.
        /// </summary>
        private void obj_DrawDesignerObject(object sender, DrawDesignerObjectEventArgs e)
        {
            Image picture = null;
            try
            {
                if (this.documentIsLink || this.documentImage == null)
                {
                    if (!File.Exists(this.documentFileName))
                    {
                        MessageBox.Show(TzLocalization.CreateText(91013, "Document not found {0}", this.documentFileName),
                            TzLocalization.CreateText(500010, "Error"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    Rectangle bounds = e.ClipRectangle;
                    TzOleDialog.DrawOleObgectFromFile(e.Graphics, bounds.X, bounds.Y,
                        bounds.Width, bounds.Height, this.documentFileName);
                }
                else
                {
                    using (MemoryStream imageStream = new MemoryStream(this.documentImage))
                    {
                        picture = new Bitmap(imageStream);

                        int divisor = 1;
                        switch (this.ll.Unit)
                        {
                            case LlUnits.Millimeter_1_10:
                                divisor = 1;
                                break;
                            case LlUnits.Millimeter_1_100:
                                divisor = 10;
                                break;
                            case LlUnits.Millimeter_1_1000:
                                divisor = 100;
                                break;
                            case LlUnits.Inch_1_100:
                                divisor = 10;
                                break;
                            case LlUnits.Inch_1_1000:
                                divisor = 100;
                                break;
                        }

                        int targetWidth = e.ClipRectangle.Width / divisor;
                        int targetHeight = e.ClipRectangle.Height / divisor;

                        // Re-renders and saves only when the size differs and the document file
                        // exists.
                        if ((picture.Height != targetHeight || picture.Width != targetWidth) && File.Exists(this.documentFileName))
                        {
                            picture = TzOleDialog.GetOleBitmapFromFile(targetWidth, targetHeight, this.documentFileName);

                            // Speichern über OnNeedSaveImage (TzReportManager), sonst direkt
                            if (!this.RaiseNeedSaveImage(picture))
                            using (TzQuery saveQuery = new TzQuery(TzCommand.ReportActionSaveAs))
                            {
                                DataTable imageTable = saveQuery.DS.Tables.Add("ReportFilter");
                                imageTable.Columns.Add("isLink", typeof(bool));
                                imageTable.Columns.Add("image", typeof(byte[]));
                                imageTable.Columns.Add("filePath", typeof(string));

                                DataRow imageRow = imageTable.NewRow();
                                imageRow["isLink"] = false;
                                imageRow["filePath"] = this.documentFileName;
                                using (MemoryStream bitmapStream = new MemoryStream())
                                {
                                    picture.Save(bitmapStream, ImageFormat.Bmp);
                                    imageRow["image"] = bitmapStream.ToArray();
                                }
                                imageTable.Rows.Add(imageRow);

                                DataTable reportTable = saveQuery.DS.Tables.Add("Report");
                                reportTable.Columns.Add("reportID", typeof(Guid));
                                DataRow reportRow = reportTable.NewRow();
                                reportRow["reportID"] = this.reportID;
                                reportTable.Rows.Add(reportRow);

                                TzClient.Manager.ProcessQuery(saveQuery, false);
                            }
                        }
                    }

                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    e.Graphics.DrawImage(picture, e.ClipRectangle);
                }
            }
            finally
            {
                if (picture != null)
                {
                    picture.Dispose();
                    picture = null;
                }
            }
        }
        /// <summary>
        /// The navigation keys are consumed here. Ctrl+Home and Ctrl+End match only with no further
        /// modifier, and every other key goes to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData;
            switch (key)
            {
                case Keys.PageDown:
                    this.control.GotoNext();
                    return true;

                case Keys.PageUp:
                    this.control.GotoPrevious();
                    return true;

                case Keys.Home | Keys.Control:
                    this.control.GotoFirst();
                    return true;

                case Keys.End | Keys.Control:
                    this.control.GotoLast();
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Activate brings the window to the front when it first appears.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.Activate();
        }

        /// <summary>
        /// base.Dispose runs before Done, and Done runs only on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                Done();
            }
        }

        /// <summary>
        /// For Print, a running print thread is cancelled, and the close then pumps messages until
        /// the thread sets runEvent, so its files are free before Done.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.action == Action.Print)
            {
                bool nowPrinting = !this.runEvent.WaitOne(100, false);
                if (nowPrinting)
                {
                    this.CancelPrinting();
                }

                while (!this.runEvent.WaitOne(100, false))
                {
                    Application.DoEvents();
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Always false for this window.
        /// </summary>
        public override bool IsConfigActive
        {
            get { return false; }
        }
    }
}
