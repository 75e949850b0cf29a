/*
 * Shows a grid of DMS documents beside a preview pane, with an optional filter panel and an
 * additional-text box. Fetching, configuration, grid columns and extra toolbar items all come from
 * the DocumentRetreiver passed in. InitForm builds the controls, loads the retriever's
 * configuration and wires every event. Once the form is shown, GetDocuments loads the filter
 * fields the first time they are needed and then asks the retriever for documents, which reports
 * status back through HandleMessage. Selecting a row previews its file, downloading it first if
 * needed. On teardown the configuration is saved, the retriever disposed and the row files
 * deleted.
 */
#region using...
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using TelbeNix;
using TelbeNix.Controls;
using PelvaTor.Classes.DMSDocuments;
using PelriDor;
using IxtaVik;

#endregion
// ReSharper disable AsyncVoidLambda
namespace PelvaTor
{
    public class FormDMSDocuments : TzForm
    {
        /// <summary>
        /// Assigned in the constructor and disposed and nulled in DoneForm. Almost every handler
        /// wired in InitForm calls into it.
        /// </summary>
        private DocumentRetreiver                         _documentRetreiver;
        /// <summary>
        /// Null until GetDMSFieldsAsync stores the retriever's filter fields. GetDocuments and the
        /// filter menu item fetch the fields only while this is null, so a null result from the
        /// retriever leads to another fetch next time.
        /// </summary>
        private List<FieldValue>                          _fields;
        private System.ComponentModel.IContainer          components;

        #region Controls...

        private TzGrid                                 dmsGrid;
        private SplitContainer                         splitContainer;
        private DMSFilterControl                       dmsFilterControl;
        private PdfImageViewer                         imageViewer;
        private TzToolStrip                            toolStrip;
        private TzStatusStrip                          statusStrip;
        private TzToolStripProgressBar                 progressBar;
        private TzToolStripLabel                       tsl_Info;
        private TzToolStripButton                      btn_Refresh;
        private TzToolStripButton                      btn_Link;
        private TzGroupBox                             gb_AdditionalText;
        private TzButton                               btn_AddJoker;
        private TzTextBox                              tb_AdditionalText;
        private TzMenuItem                             mi_DMSFilter;

        #endregion

        /// <summary>
        /// Reads and writes the text box directly. After InitForm, setting it also fires the
        /// TextChanged handler, which passes the trimmed text on to the retriever.
        /// </summary>
        [TzConfigItem]
        public string AdditionalText
        {
            get => tb_AdditionalText.Text;
            set => tb_AdditionalText.Text = value;
        }

        /// <summary>
        /// The value is kept only on the retriever; the form holds no copy.
        /// </summary>
        public bool AutoClose
        {
            get => _documentRetreiver.AutoClose;
            set => _documentRetreiver.AutoClose = value;
        }

        public override TzHelpTopic HelpTopic => TzHelpTopic.DMSDocuments;

        /// <summary>
        /// The retriever gets its owner before InitForm, which at once calls its config, grid and
        /// toolbar setup.
        /// </summary>
        public FormDMSDocuments(DocumentRetreiver retreiver) : base(false, true)
        {
            _documentRetreiver = retreiver;
            _documentRetreiver.Owner = this;

            InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();
            SuspendLayout();
            InitializeComponent();
            ResumeLayout();
            // Must run after InitializeComponent and before the next lines, which read the loaded
            // Cfg flags.
            _documentRetreiver.LoadCfgProperties();
            dmsFilterControl.Visible = _documentRetreiver.CfgShowFilter;
            // Both conditions are needed: the retriever must support additional text and the saved
            // configuration must ask for it.
            gb_AdditionalText.Visible = _documentRetreiver.ShowAdditionalText && _documentRetreiver.CfgShowAdditionalText;
            btn_AddJoker.Visible = _documentRetreiver.JokerType != null;
            //
            //btn_Refresh
            //
            btn_Refresh         = new TzToolStripButton("Refresh");
            btn_Refresh.TextID  = 305021;
            btn_Refresh.Click  += (sender, e) => GetDocuments();
            
            //
            //mi_AdditionalText
            //
            TzMenuItem mi_AdditionalText = new TzMenuItem();
            TzLocalization.Localize(mi_AdditionalText, "ID_SHOW_ADDITIONAL_TEXT");
            mi_AdditionalText.CheckOnClick = true;
            mi_AdditionalText.Checked = _documentRetreiver.ShowAdditionalText && _documentRetreiver.CfgShowAdditionalText;
            // One value goes both to the saved flag and to the group box visibility. If the
            // retriever does not support additional text, the box stays hidden even when the item
            // is checked.
            mi_AdditionalText.Click += (s, e) => { _documentRetreiver.CfgShowAdditionalText = gb_AdditionalText.Visible = _documentRetreiver.ShowAdditionalText && mi_AdditionalText.Checked; };
            //
            //mi_DMSFilter
            //
            mi_DMSFilter = new TzMenuItem();
            TzLocalization.Localize(mi_DMSFilter, "ID_SHOW_DMS_FILTER");
            mi_DMSFilter.CheckOnClick = true;
            // Starts unchecked; GetDocuments checks it once filter fields have loaded with the
            // filter turned on.
            mi_DMSFilter.Checked = false;
            mi_DMSFilter.Click += async (s, e) => 
            {
                if (mi_DMSFilter.Checked)
                {
                    // GetDMSFieldsAsync sets the visibility and CfgShowFilter itself, so the
                    // return skips the save at the end of this handler.
                    if (_fields == null)
                    {
                        await GetDMSFieldsAsync();
                        return;
                    }
                    dmsFilterControl.Visible = true;
                }
                else
                    dmsFilterControl.Visible = false;

                _documentRetreiver.CfgShowFilter = dmsFilterControl.Visible;
            };
            //
            //b
            //
            TzToolStripDropDownButton b = new TzToolStripDropDownButton("Options");
            b.TextID = 305005;
            
            if (_documentRetreiver.ShowAdditionalText)
                b.DropDownItems.Add(mi_AdditionalText);
            b.DropDownItems.Add(mi_DMSFilter);

            //
            //tsl_Info
            //
            tsl_Info = new TzToolStripLabel();
            tsl_Info.Text = "";
            //
            //progressBar
            //
            progressBar                 = new TzToolStripProgressBar();
            progressBar.Width           = 160;
            progressBar.Style           = ProgressBarStyle.Marquee;
            progressBar.Visible         = false;
            progressBar.Maximum         = 100;
            statusStrip.Items.Add(tsl_Info);
            statusStrip.Items.Add(progressBar);

            dmsGrid.BeginUpdate();

            // The name differs per retriever and per mode. For example, Name "Inv" in link mode
            // gives "gridInvLink". It is set before InitGrid and LoadConfig run.
            dmsGrid.Name = $"grid{_documentRetreiver.Name}{(_documentRetreiver.IsLinkMode ? "Link" : "")}";
            _documentRetreiver.InitGrid(dmsGrid);
            dmsGrid.LoadConfig();
            dmsGrid.EndUpdate();

            // The preview is cleared first. btn_Link exists only in link mode and is created later
            // in this method, hence the null check when the event fires.
            dmsGrid.SelectedIndexChanged += (row) =>
            {
                imageViewer.LoadFile(null);
                Document doc = row?.Tag is Document ? row.Tag as Document : null;
                if (btn_Link != null)
                    btn_Link.Enabled = doc != null;

                if (doc == null)
                    return;

                // A file already on disk is shown at once. Otherwise the download is queued on the
                // retriever. After the await, the form may be disposed or another row selected, so
                // the file is shown only if this row is still selected.
                if (!string.IsNullOrEmpty(doc.FilePath) && System.IO.File.Exists(doc.FilePath))
                    imageViewer.LoadFile(doc.FilePath);
                else
                    _documentRetreiver.AddMainAction(async () =>
                                                    {
                                                        if (IsDisposed)
                                                            return;
                                                        if (!await doc.GetDocumentAsync(_documentRetreiver))
                                                            return;

                                                        if (IsDisposed || dmsGrid.SelectedRow != row)
                                                            return;

                                                        imageViewer.LoadFile(doc.FilePath);
                                                    });
            };
            //
            //dmsFilterControl
            //
            dmsFilterControl.Search += (sender, e) => GetDocuments();
            //
            //btn_AddJoker
            //
            btn_AddJoker.Click += (sender, e) =>
                                  {
                                      using (TzFormSelectJoker form = new TzFormSelectJoker(_documentRetreiver.JokerType))
                                      {
                                          if (form.ShowDialog() != DialogResult.OK) return;

                                          // Blank jokers are ignored; for example, the joker "X"
                                          // appends "[X]" to the current text.
                                          if (!string.IsNullOrWhiteSpace(form.Joker))
                                              tb_AdditionalText.Text = tb_AdditionalText.Text +  $"[{form.Joker}]";
                                      }
                                  };
            //
            //tb_AdditionalText
            //
            tb_AdditionalText.TextChanged += (sender, e) => _documentRetreiver.AdditionalText = tb_AdditionalText.Text.Trim();

            // Before each retrieval, the filter rows are added to the request, but only while the
            // filter panel is visible.
            _documentRetreiver.OnBeforeGetDocuments += fields =>
                                                      {
                                                          if (dmsFilterControl.Visible)
                                                              fields.AddRange(dmsFilterControl.GetFilterFields());
                                                      };
            // With withProgress true the bar runs as a marquee. With false it shows as a full bar
            // at 100. Empty text hides the bar. The IsDisposed check covers messages that arrive
            // after the form has gone.
            _documentRetreiver.HandleMessage = (text, withProgress) =>
                                               {
                                                   if (IsDisposed)
                                                       return;
                                                   tsl_Info.Text = text;

                                                   progressBar.Value = withProgress ? 0 : 100;
                                                   progressBar.Visible = !string.IsNullOrEmpty(text);
                                                   progressBar.Style = withProgress ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
                                               };
            if (_documentRetreiver.IsLinkMode)
            {
                Name = "FormLinkDMSDocuments";
                Text = "Link DMS Document";
                TextID = 29913;

                StartPosition = FormStartPosition.CenterScreen;
                Size = new Size(1200, 800);

                //
                //btn_Link
                //
                btn_Link = new TzToolStripButton("Link");
                btn_Link.Enabled = false;
                // The Link button and a double-click on a grid row both lead to LinkDMSDocument.
                btn_Link.Click += (s, e) => LinkDMSDocument();
                //
                //toolStrip
                //
                toolStrip.Items.Add(btn_Link);
                toolStrip.Items.Add(new ToolStripSeparator());
                //
                //dmsGrid
                //
                dmsGrid.MouseDoubleClicked += (s, e) => LinkDMSDocument();
            }
            else
            {
                Name = "FormDMSDocuments";
                Text = _documentRetreiver.FormCaption;
                // Outside link mode the form fills the primary screen's working area, placed at
                // point 0,0.
                Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                
                StartPosition = FormStartPosition.Manual;
                Location = new Point(0, 0);
                Size = new Size(r.Width, r.Height);
            }

            //
            //toolStrip
            //
            toolStrip.Items.Add(btn_Refresh);
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(b);
            
            // The retriever gets both the strip and the Options dropdown so it can add its own
            // items to either.
            _documentRetreiver.InitToolBar(toolStrip, b);
            SetOrientation(Orientation.Vertical);
        }
        
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Skipped while minimized, when the client size does not reflect the real layout.
            if (WindowState != FormWindowState.Minimized)
                ResizeSplitContainer();
        }
        
        protected override void DoneForm()
        {
            if (_documentRetreiver != null)
            {
                // The configuration is saved before Dispose, while the retriever can still read
                // it.
                _documentRetreiver.SaveCfgProperties();
                _documentRetreiver.Dispose();
                _documentRetreiver = null;
            }
            if (imageViewer != null)
            {
                imageViewer.Dispose();
                imageViewer = null;

                //Es dürfen keine Dateien mehr gelocked werden, es macht aber nichts, wenn man sie nicht löschen kann.
                foreach (TzRow row in dmsGrid.Rows)
                    (row.Tag as Document).FilePath.DeleteFile(false);
            }
            base.DoneForm();
        }
        
        protected override void Localization()
        {
            base.Localization();
            //
            //gb_AdditionalText
            //
            gb_AdditionalText.TextID = 312082;
        }

        /// <summary>
        /// Documents load only once the form is visible, so the status strip can show progress.
        /// </summary>
        protected override void OnShowed(EventArgs e)
        {
            base.OnShowed(e);
            GetDocuments();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The viewer is removed and disposed here, so the check in DoneForm finds it null
            // afterwards.
            if (imageViewer != null)
            {
                Controls.Remove(imageViewer);
                imageViewer.Dispose();
                imageViewer = null;
            }

            base.OnClosed(e);
        }

        private void ResizeSplitContainer()
        {
            // Splits the usable width equally. For example, width 1224 and splitter 4 give (1224 -
            // 4) / 2 = 610. The guard avoids a zero or negative distance.
            if (splitContainer != null && splitContainer.Width > splitContainer.SplitterWidth)
                splitContainer.SplitterDistance = (splitContainer.Width - splitContainer.SplitterWidth) / 2;
        }

        /// <summary>
        /// async void because it is called from event handlers and OnShowed, so its exceptions are
        /// not returned to a caller.
        /// </summary>
        private async void GetDocuments()
        {
            //die Felder werden nur beim ersten Mal geholt
            if (_documentRetreiver.CfgShowFilter && _fields == null)
            {
                await GetDMSFieldsAsync();
                // Checked only if the filter is still wanted and fields were actually returned.
                mi_DMSFilter.Checked = _documentRetreiver.CfgShowFilter && _fields != null;
            }

            await _documentRetreiver.GetDocumentsAsync();
        }

        /// <summary>
        /// Returns the task from AddMainAction, so callers can await the whole update. A null
        /// result hides the filter and unchecks the menu item. Otherwise the control gets an
        /// initial filter row and is shown. Either way CfgShowFilter ends up equal to the
        /// visibility.
        /// </summary>
        private Task GetDMSFieldsAsync()
        {
            return _documentRetreiver.AddMainAction(() =>
                                                    {
                                                        _fields = _documentRetreiver.GetFilterFields();
                                                        dmsFilterControl.Fields = _fields;
                                                    
                                                        if (_fields == null)
                                                        {   //der nachträgliche Filter soll nicht angezeigt werden.
                                                            dmsFilterControl.Visible = false;
                                                            mi_DMSFilter.Checked = false;
                                                        }
                                                        else
                                                        {
                                                            dmsFilterControl.AddFilter();
                                                            dmsFilterControl.Visible = true;
                                                        }
                                                        _documentRetreiver.CfgShowFilter = dmsFilterControl.Visible;
                                                    });
        }

        /// <summary>
        /// Vertical places the grid and preview side by side. The user config is written only when
        /// the value changes. The splitter then goes to half the width or height.
        /// </summary>
        private void SetOrientation(Orientation orientation)
        {
            splitContainer.Orientation = orientation;

            if (TzClient.UserConfig.OCRScanPreviewOrientation != orientation)
                TzClient.UserConfig.OCRScanPreviewOrientation = orientation;

            if (orientation == Orientation.Vertical)
                splitContainer.SplitterDistance = splitContainer.Width / 2;
            else
                splitContainer.SplitterDistance = splitContainer.Height / 2;
        }

        private void LinkDMSDocument()
        {
            // Needs both a current document from the retriever and an owner that is a
            // TzTransactionForm; otherwise nothing happens.
            var doc = _documentRetreiver.GetDocument();
            if (doc == null)
                return;

            if (!(Owner is TzTransactionForm form))
                return;

            // The form closes first. The link call is then queued on the current synchronization
            // context, so it runs on the UI thread after this handler returns.
            Close();

            Task.Factory.StartNew(() => form.LinkDMSDocument(doc.Settings), new System.Threading.CancellationToken(), TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #region Windows Form Designer generated code...

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent() {
            this.dmsGrid = new PelriDor.TzGrid();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.dmsFilterControl = new PelvaTor.Classes.DMSDocuments.DMSFilterControl();
            this.gb_AdditionalText = new PelriDor.TzGroupBox();
            this.btn_AddJoker = new PelriDor.TzButton();
            this.tb_AdditionalText = new PelriDor.TzTextBox();
            this.imageViewer = new TelbeNix.Controls.PdfImageViewer();
            this.toolStrip = new PelriDor.TzToolStrip();
            this.statusStrip = new PelriDor.TzStatusStrip();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.gb_AdditionalText.SuspendLayout();
            this.SuspendLayout();
            // 
            // dmsGrid
            // 
            this.dmsGrid.ActivateFirstCellOnEnter = true;
            this.dmsGrid.AllowDelete = true;
            this.dmsGrid.AllowDrop = true;
            this.dmsGrid.AllowFiltering = false;
            this.dmsGrid.AllowMultiSelect = true;
            this.dmsGrid.BackColor = System.Drawing.Color.White;
            this.dmsGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dmsGrid.CanAddNewRow = false;
            this.dmsGrid.CanSearch = false;
            this.dmsGrid.ColumnBackColor = System.Drawing.Color.LightGray;
            this.dmsGrid.ConfigActive = false;
            this.dmsGrid.ConfirmDelete = true;
            this.dmsGrid.CopyCellVisibleWhenCreateNewRow = false;
            this.dmsGrid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.dmsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dmsGrid.DoNotShowCaptionCreateNewRow = false;
            this.dmsGrid.FirstVisibleRowNumber = 0;
            this.dmsGrid.LineColor = System.Drawing.Color.LightGray;
            this.dmsGrid.Location = new System.Drawing.Point(4, 89);
            this.dmsGrid.Name = "dmsGrid";
            this.dmsGrid.ReadOnly = false;
            this.dmsGrid.RowsCount = 0;
            this.dmsGrid.RowsCountToSendRequest = 5;
            this.dmsGrid.ShowExportExcel = true;
            this.dmsGrid.Size = new System.Drawing.Size(608, 621);
            this.dmsGrid.Sortable = true;
            this.dmsGrid.TabIndex = 11;
            this.dmsGrid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.dmsGrid.VirtualSorting = false;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 25);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.dmsGrid);
            this.splitContainer.Panel1.Controls.Add(this.dmsFilterControl);
            this.splitContainer.Panel1.Controls.Add(this.gb_AdditionalText);
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.splitContainer.Panel1MinSize = 600;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.imageViewer);
            this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(0, 4, 4, 4);
            this.splitContainer.Panel2MinSize = 600;
            this.splitContainer.Size = new System.Drawing.Size(1224, 714);
            this.splitContainer.SplitterDistance = 612;
            this.splitContainer.TabIndex = 7;
            // 
            // dmsFilterControl
            // 
            this.dmsFilterControl.AutoSize = true;
            this.dmsFilterControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.dmsFilterControl.Fields = null;
            this.dmsFilterControl.Location = new System.Drawing.Point(4, 46);
            this.dmsFilterControl.MinimumSize = new System.Drawing.Size(400, 32);
            this.dmsFilterControl.Name = "dmsFilterControl";
            this.dmsFilterControl.Size = new System.Drawing.Size(608, 43);
            this.dmsFilterControl.TabIndex = 8;
            // 
            // gb_AdditionalText
            // 
            this.gb_AdditionalText.Controls.Add(this.btn_AddJoker);
            this.gb_AdditionalText.Controls.Add(this.tb_AdditionalText);
            this.gb_AdditionalText.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_AdditionalText.Location = new System.Drawing.Point(4, 4);
            this.gb_AdditionalText.Name = "gb_AdditionalText";
            this.gb_AdditionalText.Size = new System.Drawing.Size(608, 42);
            this.gb_AdditionalText.TabIndex = 13;
            this.gb_AdditionalText.TabStop = false;
            this.gb_AdditionalText.Text = "Additional Text";
            this.gb_AdditionalText.TextID = 0;
            // 
            // btn_AddJoker
            // 
            this.btn_AddJoker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AddJoker.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AddJoker.Location = new System.Drawing.Point(504, 16);
            this.btn_AddJoker.Name = "btn_AddJoker";
            this.btn_AddJoker.Size = new System.Drawing.Size(100, 24);
            this.btn_AddJoker.TabIndex = 2;
            this.btn_AddJoker.Text = "Add Joker";
            this.btn_AddJoker.TextID = 0;
            this.btn_AddJoker.TooltipText = "";
            this.btn_AddJoker.UseVisualStyleBackColor = false;
            // 
            // tb_AdditionalText
            // 
            this.tb_AdditionalText.AllowPaste = true;
            this.tb_AdditionalText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_AdditionalText.Location = new System.Drawing.Point(20, 18);
            this.tb_AdditionalText.Name = "tb_AdditionalText";
            this.tb_AdditionalText.Size = new System.Drawing.Size(483, 20);
            this.tb_AdditionalText.TabIndex = 0;
            // 
            // imageViewer
            // 
            this.imageViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageViewer.Location = new System.Drawing.Point(0, 4);
            this.imageViewer.Margin = new System.Windows.Forms.Padding(0);
            this.imageViewer.Name = "imageViewer";
            this.imageViewer.Size = new System.Drawing.Size(604, 706);
            this.imageViewer.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.ConfigActive = true;
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1224, 25);
            this.toolStrip.TabIndex = 11;
            this.toolStrip.Text = "tzToolStrip1";
            this.toolStrip.TextID = -1;
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 739);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1224, 22);
            this.statusStrip.TabIndex = 12;
            this.statusStrip.Text = "tzStatusStrip1";
            this.statusStrip.TextID = -1;
            // 
            // FormDMSDocuments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1224, 761);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.MinimumSize = new System.Drawing.Size(1240, 800);
            this.Name = "FormDMSDocuments";
            this.Text = "DMS Documents";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.gb_AdditionalText.ResumeLayout(false);
            this.gb_AdditionalText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
