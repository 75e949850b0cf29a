/*
 * Shows a dialog that either creates a new Zendesk support request or displays an existing one
 * with its comment thread. The constructors prefill text, and OnShown calls FillRequest, which
 * sets up the layout and starts the single BackgroundWorker. The workType field drives each run:
 * it is set before RunWorkerAsync, read in worker_DoWork to pick the API call, and read again in
 * worker_RunWorkerCompleted, which can chain a second run and then resets it to None. While
 * workType is not None the form is busy, and the handlers return early. API is a lazily built
 * client taken from ZendeskSettings, and it is discarded whenever the e-mail changes.
 */
namespace SelteVo
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.IO;
  using System.Windows.Forms;

  using PelvaTor;

  using PelriDor;

  using IxtaVik;
  using ZendeskApi_v2;
  using ZendeskApi_v2.Models.Requests;
  using ZendeskApi_v2.Models.Shared;
  using ZendeskApi_v2.Models.Tickets;
  using ZendeskApi_v2.Requests;

  public class TzForm_ZendeskRequest : TzForm
  {
    #region doctor
    public TzForm_ZendeskRequest()
    {
      InitializeComponent();

      if (ZendeskSettings.User != string.Empty)
      {
        string nUser = ZendeskSettings.User.Trim();
        if (nUser.EndsWith("/token"))
        {
          nUser = nUser.Remove(nUser.Length - "/token".Length);
        }
        tb_eMail.Text = nUser;
      }
      else if (TzLicenseManager.LicenseInstance.Email != String.Empty)
      {
        tb_eMail.Text = TzLicenseManager.LicenseInstance.Email;
      }
    }

    /// <summary>
    /// A null request means a new one, and FillRequest later replaces it with an empty Request; a
    /// non-null request is shown for editing.
    /// </summary>
    public TzForm_ZendeskRequest(Request request) : this()
    {
      _request = request;

      this.Text = request == null
        ? TzLocalization.CreateText(304200, "Create request")
        : TzLocalization.CreateText(304201, "Edit request");
    }

    /// <summary>
    /// Prefills a new request from an exception: the subject is the message, and the comment is the
    /// message followed by the stack trace.
    /// </summary>
    public TzForm_ZendeskRequest(Exception e) : this()
    {
      if (e != null)
      {
        tb_Subject.Text = e.Message;
        tb_Comment.Text = e.Message + Environment.NewLine + e.StackTrace;
      }

      this.Text = TzLocalization.CreateText(304200, "Create request");
    }
    #endregion

    #region Methods
    /// <summary>
    /// An empty e-mail leaves ZendeskSettings.User untouched, so the previous user stays in effect.
    /// Clearing _api makes the API getter build a fresh client with the new user on its next
    /// access.
    /// </summary>
    private void ReCreateSettings()
    {
      string nEmail = tb_eMail.Text.Trim();
      if (nEmail == string.Empty)
      {
        return;
      }

      ZendeskSettings.User = nEmail + "/token";
      _api = null;
    }

    /// <summary>
    /// Opens the exception-based dialog modally over the application's main form.
    /// </summary>
    public static void CreateRequest(Exception e)
    {
      TzForm_ZendeskRequest form = new TzForm_ZendeskRequest(e);
      form.ShowDialog(TzClient.Instance.FormMain);
    }
    #endregion

    #region Base Form

    /// <summary>
    /// Loading is deferred until the form is visible, so the progress bar and any message box
    /// appear over a shown form.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      FillRequest();
    }

    protected override void Localization()
    {
      base.Localization();

      btn_OK.TextID = 520000;
      btn_Cancel.TextID = 520001;

      lbl_eMail.TextID = 304203;
      lbl_LicenseCode.TextID = 304204;
      lbl_Source.TextID = 304205;
      lbl_ObbenixVersion.TextID = 304206;
      lbl_SQLVersion.TextID = 304207;
      lbl_OSVersion.TextID = 304208;
      lbl_Subject.TextID = 304209;
      lbl_comment.TextID = 304210;

      btn_AttachFile.TextID = 304211;

      lbl_AllComments.TextID = 304212;
      btn_AddComments.TextID = 304213;
    }

    #endregion

    #region Fill Data
    /// <summary>
    /// Returns while a worker run is in progress; starting the worker twice would throw.
    /// </summary>
    private void FillRequest()
    {
      if (workType != TzWorkType.None)
      {
        return;
      }

      if (_request == null)
      {
        _request = new Request();
      }

      // An existing request (Id set) only shows its subject and comment list: the new-comment
      // panel and the system fields are hidden, and the top panel shrinks by 40 pixels to close
      // the gap.
      if (_request.Id != null)
      {
        //comments
        pnl_Comment.Visible = false;

        //fill data
        tb_Subject.Text = _request.Subject;

        lbl_LicenseCode.Visible = false;
        lbl_OSVersion.Visible = false;
        lbl_SQLVersion.Visible = false;
        lbl_ObbenixVersion.Visible = false;
        tb_LicenseCode.Visible = false;
        tb_OSVersion.Visible = false;
        tb_SQLVersion.Visible = false;
        tb_Version.Visible = false;
        pnl_Top.Height -= 40;
      }
      else
      {
        // A new request has no thread to show, so the comment editor fills the space and the
        // system fields are filled from the environment and the license.
        pnl_AllComments.Visible = false;
        pnl_Comment.Dock = DockStyle.Fill;

        //fill data
        cmb_Source.SelectedItem = "betatest";
        tb_Version.Text = "-";
        tb_OSVersion.Text = Environment.OSVersion.VersionString;
        tb_SQLVersion.Text = TzLicenseManager.LicenseInstance.SqlServerVersion;
        tb_LicenseCode.Text = TzLicenseManager.LicenseInstance.LicenseCode;
      }

      // When the request carries custom fields, they overwrite the values just set. The field ids
      // match the ones CreateNewRequest writes, and a field that is absent becomes an empty
      // string.
      if (_request.CustomFields != null)
      {
        //fill data
        string nSource = null, nObbenixVersion = null, nOSVersion = null, nSQLVersion = null, nLicense = null;
        foreach (CustomField field in _request.CustomFields)
        {
          if (field.Id == 21118662)//source
          {
            nSource = field.Value;
          }
          else if (field.Id == 21968048)//Obbenix version
          {
            nObbenixVersion = field.Value;
          }
          else if (field.Id == 22544072)//OS version
          {
            nOSVersion = field.Value;
          }
          else if (field.Id == 22557771)//SQL version
          {
            nSQLVersion = field.Value;
          }
          else if (field.Id == 22557691)//license code
          {
            nLicense = field.Value;
          }
        }

        cmb_Source.SelectedItem = nSource ?? string.Empty;
        tb_Version.Text = nObbenixVersion ?? string.Empty;
        tb_OSVersion.Text = nOSVersion ?? string.Empty;
        tb_SQLVersion.Text = nSQLVersion ?? string.Empty;
        tb_LicenseCode.Text = nLicense ?? string.Empty;
      }

      // Only an existing request needs the API here, to load its comments. A new request still
      // starts a FillData run, which does nothing in DoWork and simply ends with workType back at
      // None.
      if (_request.Id != null && API == null)
      {
        MessageBox.Show(TzLocalization.CreateText(304202, "Please set your e-mail"));
        return;
      }
      progress.Visible = true;
      workType = TzWorkType.FillData;
      worker.RunWorkerAsync();
    }

    /// <summary>
    /// Runs on a worker thread and uses the workType set just before RunWorkerAsync. An exception
    /// thrown here reaches the completion handler as e.Error.
    /// </summary>
    private void worker_DoWork(object sender, DoWorkEventArgs e)
    {
      switch (workType)
      {
        case TzWorkType.FillData:
          if (_request.Id != null)
          {
            var resultComments = API.Requests.GetRequestCommentsById(_request.Id.Value);
            _comments = resultComments.Comments;
          }
          break;
        case TzWorkType.AddComment:
          if (_newComment != null)
          {
            // After posting the comment the thread is fetched again, so the list shown on
            // completion includes it; _newComment is cleared so it is not sent twice.
            API.Requests.UpdateRequest(_request.Id.Value, _newComment);

            var resultupdateComment = API.Requests.GetRequestCommentsById(_request.Id.Value);
            _comments = resultupdateComment.Comments;
            _newComment = null;
          }
          break;
        case TzWorkType.CreateNewRequest:
          {
            API.Requests.CreateRequest(_request);
          }
          break;
        case TzWorkType.AttachFile:
          {
            if (lbl_AttachedFileNames.Text.Trim().Length > 0)
            {
              // The label holds the paths as a ';'-separated list built by
              // btn_AttachFile_LinkClicked. The upload tokens go onto _request.Comment, which
              // CreateNewRequest created before starting this run.
              string[] fileNames = lbl_AttachedFileNames.Text.Split(';');
              List<Upload> uploads = UploadFiles(fileNames);
              if (uploads.Count > 0)
              {
                _request.Comment.Uploads = new List<string>();
                foreach (Upload upload in uploads)
                {
                  _request.Comment.Uploads.Add(upload.Token);
                }
              }
            }
          }
          break;
        default:
          break;
      }

    }

    /// <summary>
    /// For a new request with attachments, the upload run is followed here by the create run, so
    /// the request is sent with its upload tokens. A successful create closes the dialog with OK. A
    /// failed create resets workType so the user can press OK again.
    /// </summary>
    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {

      if (workType == TzWorkType.AttachFile && _request.Id == null)
      {
        progress.Visible = true;
        workType = TzWorkType.CreateNewRequest;
        worker.RunWorkerAsync();
        return;
      }

      if (workType == TzWorkType.CreateNewRequest)
      {
        if (e.Error != null)
        {
          progress.Visible = false;
          workType = TzWorkType.None;
          MessageBox.Show(e.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        DialogResult = DialogResult.OK;
        return;
      }

      // FillData and AddComment end here: for an existing request the list is rebuilt from
      // _comments, and each item's Tag keeps its Comment for double-click viewing.
      progress.Visible = false;
      if (_request.Id != null)
      {
        lw_AllComments.Items.Clear();
        foreach (var comment in _comments)
        {
          var item = new ListViewItem(comment.Body);
          item.Tag = comment;
          lw_AllComments.Items.Add(item);
        }
      }

      workType = TzWorkType.None;
    }

    /// <summary>
    /// Builds one attachment client from the current settings and uploads each readable file under
    /// its bare file name. A file that cannot be read is reported in a message box and skipped, so
    /// the returned list can be shorter than fileNames or empty.
    /// </summary>
    public static List<Upload> UploadFiles(string[] fileNames)
    {
      List<Upload> uploads = new List<Upload>();
      Attachments attachments = new Attachments(ZendeskSettings.Url, ZendeskSettings.User, ZendeskSettings.Password);

      foreach (string fileName in fileNames)
      {
        byte[] fileData = null;
        try
        {
          fileData = File.ReadAllBytes(fileName);
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message, TzLocalization.CreateText(304214, "Error reading file {0}", fileName), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        if (fileData != null)
        {
          ZenFile file = new ZenFile();
          file.FileName = Path.GetFileName(fileName);
          file.FileData = fileData;
          Upload upload = attachments.UploadAttachment(file, "");
          uploads.Add(upload);
        }
      }

      return uploads;
    }

    #endregion Fill Data

    /// <summary>
    /// Copies the form into _request using the same custom-field ids FillRequest reads. With no
    /// source selected, the first list item is used. When files are listed, the upload run goes
    /// first and the completion handler then starts the create run.
    /// </summary>
    private void CreateNewRequest()
    {
      _request.Subject = tb_Subject.Text;

      _request.CustomFields = new List<CustomField>()
      {
        new CustomField() { Id = 21118662, Value = cmb_Source.SelectedItem == null ? cmb_Source.Items[0].ToString() : cmb_Source.SelectedItem.ToString() },
        new CustomField() { Id = 21968048, Value = tb_Version.Text },
        new CustomField() { Id = 22544072, Value = tb_OSVersion.Text },
        new CustomField() { Id = 22557691, Value = tb_LicenseCode.Text },
        new CustomField() { Id = 22557771, Value = tb_SQLVersion.Text }
      };
      _request.Comment = new Comment() { Body = tb_Comment.Text };

      progress.Visible = true;
      if (lbl_AttachedFileNames.Text.Trim().Length == 0)
      {
        workType = TzWorkType.CreateNewRequest;
      }
      else
      {
        workType = TzWorkType.AttachFile;
      }
      worker.RunWorkerAsync();
    }

    /// <summary>
    /// A null comment means a new comment is being written. An existing comment is only viewed, so
    /// the dialog's result is ignored for it. A confirmed new comment is posted by an AddComment
    /// run.
    /// </summary>
    private void ViewComment(Comment comment)
    {
      bool newComment = comment == null;
      using (TzForm_ZendeskComment form = new TzForm_ZendeskComment(comment))
      {
        if (form.ShowDialog(this) == DialogResult.OK)
        {
          if (newComment)
          {
            _newComment = form.Comment;
            workType = TzWorkType.AddComment;
            worker.RunWorkerAsync();
          }
        }
      }
    }

    #region Events

    private void btn_AddComments_Click(object sender, EventArgs e)
    {
      if (workType != TzWorkType.None)
      {
        return;
      }
      ViewComment(null);
    }

    /// <summary>
    /// API is null while no user is set. An existing request has nothing to save, so OK just closes
    /// the dialog.
    /// </summary>
    private void btn_OK_Click(object sender, EventArgs e)
    {
      if (API == null)
      {
        MessageBox.Show(TzLocalization.CreateText(304202, "Please set your e-mail"));
        return;
      }

      if (workType != TzWorkType.None)
      {
        return;
      }

      if (_request.Id == null)//new record
      {
        CreateNewRequest();
      }
      else
      {
        DialogResult = DialogResult.OK;
      }
    }

    #endregion

    private void tb_eMail_TextChanged(object sender, EventArgs e)
    {
      ReCreateSettings();
    }

    /// <summary>
    /// Each chosen file is appended to the label, with ';' between paths, which is the separator
    /// the AttachFile work splits on.
    /// </summary>
    private void btn_AttachFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          if (lbl_AttachedFileNames.Text.Trim().Length == 0)
          {
            lbl_AttachedFileNames.Text = dialog.FileName;
          }
          else
          {
            lbl_AttachedFileNames.Text += ";" + dialog.FileName;
          }
        }
      }

    }

    #region Private Enums

    /// <summary>
    /// None means the worker is idle; every other value names the work of the current or last run.
    /// </summary>
    private enum TzWorkType
    {
      None,
      FillData,
      AddComment,
      CreateNewRequest,
      AttachFile
    }
    #endregion

    /// <summary>
    /// Starts as an empty list, so the completion handler can loop over it before any fetch has
    /// succeeded.
    /// </summary>
    private System.Collections.Generic.IList<Comment> _comments = new List<Comment>();

    private TzWorkType workType;

    /// <summary>
    /// Acts only when exactly one item is selected, and opens that item's comment read-only.
    /// </summary>
    private void lw_AllComments_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (lw_AllComments.SelectedItems.Count != 1)
      {
        return;
      }
      ListViewItem item = lw_AllComments.SelectedItems[0];
      Comment comment = (Comment)item.Tag;
      ViewComment(comment);
    }

    private Request _request;
    private Comment _newComment;
    private ZendeskApi _api;

    /// <summary>
    /// Returns null when ZendeskSettings.User is empty. Otherwise it creates the client once and
    /// reuses it until ReCreateSettings clears _api.
    /// </summary>
    public ZendeskApi API
    {
      get
      {
        if (ZendeskSettings.User == string.Empty)
        {
          return null;
        }
        if (_api == null)
        {
          _api = new ZendeskApi(ZendeskSettings.Url, ZendeskSettings.User, ZendeskSettings.Password);
        }
        return _api;
      }
    }

    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new PelriDor.TzPanel();
      this.pnl_AllComments = new PelriDor.TzPanel();
      this.lw_AllComments = new System.Windows.Forms.ListView();
      this.lbl_AllComments = new PelriDor.TzLabel();
      this.btn_AddComments = new PelriDor.TzButton();
      this.pnl_Comment = new PelriDor.TzPanel();
      this.lbl_AttachedFileNames = new PelriDor.TzLabel();
      this.btn_AttachFile = new PelriDor.TzLinkLabel();
      this.tb_Comment = new PelriDor.TzTextBox();
      this.lbl_comment = new PelriDor.TzLabel();
      this.pnl_Top = new PelriDor.TzPanel();
      this.lbl_SQLVersion = new PelriDor.TzLabel();
      this.tb_SQLVersion = new PelriDor.TzTextBox();
      this.lbl_LicenseCode = new PelriDor.TzLabel();
      this.tb_LicenseCode = new PelriDor.TzTextBox();
      this.lbl_OSVersion = new PelriDor.TzLabel();
      this.tb_OSVersion = new PelriDor.TzTextBox();
      this.tb_Subject = new PelriDor.TzTextBox();
      this.lbl_Source = new PelriDor.TzLabel();
      this.lbl_Subject = new PelriDor.TzLabel();
      this.lbl_eMail = new PelriDor.TzLabel();
      this.tb_Version = new PelriDor.TzTextBox();
      this.tb_eMail = new PelriDor.TzTextBox();
      this.cmb_Source = new System.Windows.Forms.ComboBox();
      this.lbl_ObbenixVersion = new PelriDor.TzLabel();
      this.pnl_Bottom = new PelriDor.TzPanel();
      this.btn_Cancel = new PelriDor.TzButton();
      this.btn_OK = new PelriDor.TzButton();
      this.statusStrip1 = new PelriDor.TzStatusStrip();
      this.progress = new PelriDor.TzToolStripProgressBar();
      this.worker = new System.ComponentModel.BackgroundWorker();
      this.panel1.SuspendLayout();
      this.pnl_AllComments.SuspendLayout();
      this.pnl_Comment.SuspendLayout();
      this.pnl_Top.SuspendLayout();
      this.pnl_Bottom.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.pnl_AllComments);
      this.panel1.Controls.Add(this.pnl_Comment);
      this.panel1.Controls.Add(this.pnl_Top);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(739, 427);
      this.panel1.TabIndex = 0;
      // 
      // pnl_AllComments
      // 
      this.pnl_AllComments.Controls.Add(this.lw_AllComments);
      this.pnl_AllComments.Controls.Add(this.lbl_AllComments);
      this.pnl_AllComments.Controls.Add(this.btn_AddComments);
      this.pnl_AllComments.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnl_AllComments.Location = new System.Drawing.Point(0, 283);
      this.pnl_AllComments.Name = "pnl_AllComments";
      this.pnl_AllComments.Size = new System.Drawing.Size(739, 144);
      this.pnl_AllComments.TabIndex = 16;
      // 
      // lw_AllComments
      // 
      this.lw_AllComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lw_AllComments.FullRowSelect = true;
      this.lw_AllComments.Location = new System.Drawing.Point(13, 38);
      this.lw_AllComments.Name = "lw_AllComments";
      this.lw_AllComments.Size = new System.Drawing.Size(713, 100);
      this.lw_AllComments.TabIndex = 4;
      this.lw_AllComments.UseCompatibleStateImageBehavior = false;
      this.lw_AllComments.View = System.Windows.Forms.View.List;
      this.lw_AllComments.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lw_AllComments_MouseDoubleClick);
      // 
      // lbl_AllComments
      // 
      this.lbl_AllComments.AutoEllipsis = true;
      this.lbl_AllComments.AutoSize = true;
      this.lbl_AllComments.Location = new System.Drawing.Point(10, 14);
      this.lbl_AllComments.Name = "lbl_AllComments";
      this.lbl_AllComments.Size = new System.Drawing.Size(72, 13);
      this.lbl_AllComments.TabIndex = 5;
      this.lbl_AllComments.Text = "All comments:";
      this.lbl_AllComments.TextID = 0;
      this.lbl_AllComments.TooltipText = "";
      // 
      // btn_AddComments
      // 
      this.btn_AddComments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_AddComments.BackColor = System.Drawing.SystemColors.Control;
      this.btn_AddComments.Location = new System.Drawing.Point(618, 9);
      this.btn_AddComments.Name = "btn_AddComments";
      this.btn_AddComments.Size = new System.Drawing.Size(108, 23);
      this.btn_AddComments.TabIndex = 7;
      this.btn_AddComments.Text = "Add Comment";
      this.btn_AddComments.TextID = 0;
      this.btn_AddComments.TooltipText = "";
      this.btn_AddComments.UseVisualStyleBackColor = true;
      this.btn_AddComments.Click += new System.EventHandler(this.btn_AddComments_Click);
      // 
      // pnl_Comment
      // 
      this.pnl_Comment.Controls.Add(this.lbl_AttachedFileNames);
      this.pnl_Comment.Controls.Add(this.btn_AttachFile);
      this.pnl_Comment.Controls.Add(this.tb_Comment);
      this.pnl_Comment.Controls.Add(this.lbl_comment);
      this.pnl_Comment.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnl_Comment.Location = new System.Drawing.Point(0, 133);
      this.pnl_Comment.Name = "pnl_Comment";
      this.pnl_Comment.Size = new System.Drawing.Size(739, 150);
      this.pnl_Comment.TabIndex = 15;
      // 
      // lbl_AttachedFileNames
      // 
      this.lbl_AttachedFileNames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lbl_AttachedFileNames.AutoEllipsis = true;
      this.lbl_AttachedFileNames.AutoSize = true;
      this.lbl_AttachedFileNames.Location = new System.Drawing.Point(92, 128);
      this.lbl_AttachedFileNames.Name = "lbl_AttachedFileNames";
      this.lbl_AttachedFileNames.Size = new System.Drawing.Size(0, 13);
      this.lbl_AttachedFileNames.TabIndex = 15;
      this.lbl_AttachedFileNames.TextID = 0;
      this.lbl_AttachedFileNames.TooltipText = "";
      // 
      // btn_AttachFile
      // 
      this.btn_AttachFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btn_AttachFile.AutoSize = true;
      this.btn_AttachFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btn_AttachFile.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btn_AttachFile.Location = new System.Drawing.Point(17, 128);
      this.btn_AttachFile.Name = "btn_AttachFile";
      this.btn_AttachFile.Size = new System.Drawing.Size(54, 13);
      this.btn_AttachFile.TabIndex = 14;
      this.btn_AttachFile.TabStop = true;
      this.btn_AttachFile.Text = "Attach file";
      this.btn_AttachFile.TextID = 0;
      this.btn_AttachFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btn_AttachFile_LinkClicked);
      // 
      // tb_Comment
      // 
      this.tb_Comment.AllowPaste = true;
      this.tb_Comment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_Comment.Location = new System.Drawing.Point(13, 19);
      this.tb_Comment.Multiline = true;
      this.tb_Comment.Name = "tb_Comment";
      this.tb_Comment.Size = new System.Drawing.Size(713, 99);
      this.tb_Comment.TabIndex = 3;
      // 
      // lbl_comment
      // 
      this.lbl_comment.AutoEllipsis = true;
      this.lbl_comment.AutoSize = true;
      this.lbl_comment.Location = new System.Drawing.Point(10, 3);
      this.lbl_comment.Name = "lbl_comment";
      this.lbl_comment.Size = new System.Drawing.Size(51, 13);
      this.lbl_comment.TabIndex = 2;
      this.lbl_comment.Text = "Comment";
      this.lbl_comment.TextID = 0;
      this.lbl_comment.TooltipText = "";
      // 
      // pnl_Top
      // 
      this.pnl_Top.Controls.Add(this.lbl_SQLVersion);
      this.pnl_Top.Controls.Add(this.tb_SQLVersion);
      this.pnl_Top.Controls.Add(this.lbl_LicenseCode);
      this.pnl_Top.Controls.Add(this.tb_LicenseCode);
      this.pnl_Top.Controls.Add(this.lbl_OSVersion);
      this.pnl_Top.Controls.Add(this.tb_OSVersion);
      this.pnl_Top.Controls.Add(this.tb_Subject);
      this.pnl_Top.Controls.Add(this.lbl_Source);
      this.pnl_Top.Controls.Add(this.lbl_Subject);
      this.pnl_Top.Controls.Add(this.lbl_eMail);
      this.pnl_Top.Controls.Add(this.tb_Version);
      this.pnl_Top.Controls.Add(this.tb_eMail);
      this.pnl_Top.Controls.Add(this.cmb_Source);
      this.pnl_Top.Controls.Add(this.lbl_ObbenixVersion);
      this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnl_Top.Location = new System.Drawing.Point(0, 0);
      this.pnl_Top.Name = "pnl_Top";
      this.pnl_Top.Size = new System.Drawing.Size(739, 133);
      this.pnl_Top.TabIndex = 14;
      // 
      // lbl_SQLVersion
      // 
      this.lbl_SQLVersion.AutoEllipsis = true;
      this.lbl_SQLVersion.AutoSize = true;
      this.lbl_SQLVersion.Location = new System.Drawing.Point(375, 52);
      this.lbl_SQLVersion.Name = "lbl_SQLVersion";
      this.lbl_SQLVersion.Size = new System.Drawing.Size(65, 13);
      this.lbl_SQLVersion.TabIndex = 19;
      this.lbl_SQLVersion.Text = "SQL version";
      this.lbl_SQLVersion.TextID = 0;
      this.lbl_SQLVersion.TooltipText = "";
      // 
      // tb_SQLVersion
      // 
      this.tb_SQLVersion.AllowPaste = true;
      this.tb_SQLVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_SQLVersion.BackColor = System.Drawing.SystemColors.Window;
      this.tb_SQLVersion.Location = new System.Drawing.Point(378, 68);
      this.tb_SQLVersion.Name = "tb_SQLVersion";
      this.tb_SQLVersion.ReadOnly = true;
      this.tb_SQLVersion.Size = new System.Drawing.Size(348, 20);
      this.tb_SQLVersion.TabIndex = 18;
      this.tb_SQLVersion.TabStop = false;
      // 
      // lbl_LicenseCode
      // 
      this.lbl_LicenseCode.AutoEllipsis = true;
      this.lbl_LicenseCode.AutoSize = true;
      this.lbl_LicenseCode.Location = new System.Drawing.Point(259, 52);
      this.lbl_LicenseCode.Name = "lbl_LicenseCode";
      this.lbl_LicenseCode.Size = new System.Drawing.Size(71, 13);
      this.lbl_LicenseCode.TabIndex = 17;
      this.lbl_LicenseCode.Text = "License code";
      this.lbl_LicenseCode.TextID = 0;
      this.lbl_LicenseCode.TooltipText = "";
      // 
      // tb_LicenseCode
      // 
      this.tb_LicenseCode.AllowPaste = true;
      this.tb_LicenseCode.BackColor = System.Drawing.SystemColors.Window;
      this.tb_LicenseCode.Location = new System.Drawing.Point(262, 68);
      this.tb_LicenseCode.Name = "tb_LicenseCode";
      this.tb_LicenseCode.ReadOnly = true;
      this.tb_LicenseCode.Size = new System.Drawing.Size(108, 20);
      this.tb_LicenseCode.TabIndex = 16;
      this.tb_LicenseCode.TabStop = false;
      // 
      // lbl_OSVersion
      // 
      this.lbl_OSVersion.AutoEllipsis = true;
      this.lbl_OSVersion.AutoSize = true;
      this.lbl_OSVersion.Location = new System.Drawing.Point(10, 52);
      this.lbl_OSVersion.Name = "lbl_OSVersion";
      this.lbl_OSVersion.Size = new System.Drawing.Size(59, 13);
      this.lbl_OSVersion.TabIndex = 15;
      this.lbl_OSVersion.Text = "OS version";
      this.lbl_OSVersion.TextID = 0;
      this.lbl_OSVersion.TooltipText = "";
      // 
      // tb_OSVersion
      // 
      this.tb_OSVersion.AllowPaste = true;
      this.tb_OSVersion.BackColor = System.Drawing.SystemColors.Window;
      this.tb_OSVersion.Location = new System.Drawing.Point(13, 68);
      this.tb_OSVersion.Name = "tb_OSVersion";
      this.tb_OSVersion.ReadOnly = true;
      this.tb_OSVersion.Size = new System.Drawing.Size(243, 20);
      this.tb_OSVersion.TabIndex = 14;
      this.tb_OSVersion.TabStop = false;
      // 
      // tb_Subject
      // 
      this.tb_Subject.AllowPaste = true;
      this.tb_Subject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tb_Subject.Location = new System.Drawing.Point(13, 107);
      this.tb_Subject.Name = "tb_Subject";
      this.tb_Subject.Size = new System.Drawing.Size(713, 20);
      this.tb_Subject.TabIndex = 1;
      // 
      // lbl_Source
      // 
      this.lbl_Source.AutoEllipsis = true;
      this.lbl_Source.AutoSize = true;
      this.lbl_Source.Location = new System.Drawing.Point(259, 5);
      this.lbl_Source.Name = "lbl_Source";
      this.lbl_Source.Size = new System.Drawing.Size(41, 13);
      this.lbl_Source.TabIndex = 13;
      this.lbl_Source.Text = "Source";
      this.lbl_Source.TextID = 0;
      this.lbl_Source.TooltipText = "";
      // 
      // lbl_Subject
      // 
      this.lbl_Subject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lbl_Subject.AutoEllipsis = true;
      this.lbl_Subject.AutoSize = true;
      this.lbl_Subject.Location = new System.Drawing.Point(10, 91);
      this.lbl_Subject.Name = "lbl_Subject";
      this.lbl_Subject.Size = new System.Drawing.Size(43, 13);
      this.lbl_Subject.TabIndex = 0;
      this.lbl_Subject.Text = "Subject";
      this.lbl_Subject.TextID = 0;
      this.lbl_Subject.TooltipText = "";
      // 
      // lbl_eMail
      // 
      this.lbl_eMail.AutoEllipsis = true;
      this.lbl_eMail.AutoSize = true;
      this.lbl_eMail.Location = new System.Drawing.Point(10, 5);
      this.lbl_eMail.Name = "lbl_eMail";
      this.lbl_eMail.Size = new System.Drawing.Size(32, 13);
      this.lbl_eMail.TabIndex = 12;
      this.lbl_eMail.Text = "eMail";
      this.lbl_eMail.TextID = 0;
      this.lbl_eMail.TooltipText = "";
      // 
      // tb_Version
      // 
      this.tb_Version.AllowPaste = true;
      this.tb_Version.BackColor = System.Drawing.SystemColors.Window;
      this.tb_Version.Location = new System.Drawing.Point(378, 22);
      this.tb_Version.Name = "tb_Version";
      this.tb_Version.ReadOnly = true;
      this.tb_Version.Size = new System.Drawing.Size(108, 20);
      this.tb_Version.TabIndex = 8;
      this.tb_Version.TabStop = false;
      this.tb_Version.Text = "7.0.17.0";
      // 
      // tb_eMail
      // 
      this.tb_eMail.AllowPaste = true;
      this.tb_eMail.Location = new System.Drawing.Point(13, 21);
      this.tb_eMail.Name = "tb_eMail";
      this.tb_eMail.Size = new System.Drawing.Size(243, 20);
      this.tb_eMail.TabIndex = 11;
      this.tb_eMail.TextChanged += new System.EventHandler(this.tb_eMail_TextChanged);
      // 
      // cmb_Source
      // 
      this.cmb_Source.Enabled = false;
      this.cmb_Source.FormattingEnabled = true;
      this.cmb_Source.Items.AddRange(new object[] {
            "api",
            "betatest",
            "datenimport",
            "installation",
            "lohnbuchhaltung",
            "rechnungswesen"});
      this.cmb_Source.Location = new System.Drawing.Point(262, 21);
      this.cmb_Source.Name = "cmb_Source";
      this.cmb_Source.Size = new System.Drawing.Size(108, 21);
      this.cmb_Source.TabIndex = 9;
      // 
      // lbl_ObbenixVersion
      // 
      this.lbl_ObbenixVersion.AutoEllipsis = true;
      this.lbl_ObbenixVersion.AutoSize = true;
      this.lbl_ObbenixVersion.Location = new System.Drawing.Point(375, 5);
      this.lbl_ObbenixVersion.Name = "lbl_ObbenixVersion";
      this.lbl_ObbenixVersion.Size = new System.Drawing.Size(71, 13);
      this.lbl_ObbenixVersion.TabIndex = 10;
      this.lbl_ObbenixVersion.Text = "Obbenix version";
      this.lbl_ObbenixVersion.TextID = 0;
      this.lbl_ObbenixVersion.TooltipText = "";
      // 
      // pnl_Bottom
      // 
      this.pnl_Bottom.Controls.Add(this.btn_Cancel);
      this.pnl_Bottom.Controls.Add(this.btn_OK);
      this.pnl_Bottom.Controls.Add(this.statusStrip1);
      this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnl_Bottom.Location = new System.Drawing.Point(0, 427);
      this.pnl_Bottom.Name = "pnl_Bottom";
      this.pnl_Bottom.Size = new System.Drawing.Size(739, 55);
      this.pnl_Bottom.TabIndex = 1;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(651, 7);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
      this.btn_Cancel.TabIndex = 12;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      // 
      // btn_OK
      // 
      this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.Location = new System.Drawing.Point(557, 7);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(75, 23);
      this.btn_OK.TabIndex = 11;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = true;
      this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progress});
      this.statusStrip1.Location = new System.Drawing.Point(0, 33);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(739, 22);
      this.statusStrip1.TabIndex = 4;
      this.statusStrip1.Text = "statusStrip1";
      this.statusStrip1.TextID = -1;
      // 
      // progress
      // 
      this.progress.Name = "progress";
      this.progress.Size = new System.Drawing.Size(100, 16);
      this.progress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.progress.Visible = false;
      // 
      // worker
      // 
      this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
      this.worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
      // 
      // TzForm_ZendeskRequest
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(739, 482);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pnl_Bottom);
      this.Name = "TzForm_ZendeskRequest";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "RequestFrom";
      this.panel1.ResumeLayout(false);
      this.pnl_AllComments.ResumeLayout(false);
      this.pnl_AllComments.PerformLayout();
      this.pnl_Comment.ResumeLayout(false);
      this.pnl_Comment.PerformLayout();
      this.pnl_Top.ResumeLayout(false);
      this.pnl_Top.PerformLayout();
      this.pnl_Bottom.ResumeLayout(false);
      this.pnl_Bottom.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);

    }
    

    #endregion

    private TzPanel panel1;
    private TzTextBox tb_Subject;
    private TzLabel lbl_Subject;
    private TzPanel pnl_Bottom;
    private TzTextBox tb_Comment;
    private TzLabel lbl_comment;
    private TzStatusStrip statusStrip1;
    private TzToolStripProgressBar progress;
    /// <summary>
    /// The one worker is shared by every work type. Calling RunWorkerAsync while it is busy throws
    /// InvalidOperationException, which is why each entry point checks workType first.
    /// </summary>
    private BackgroundWorker worker;
    private System.Windows.Forms.ListView lw_AllComments;
    private TzButton btn_AddComments;
    private TzLabel lbl_AllComments;
    private TzButton btn_Cancel;
    private TzButton btn_OK;
    private TzTextBox tb_Version;
    private System.Windows.Forms.ComboBox cmb_Source;
    private TzLabel lbl_ObbenixVersion;
    private TzLabel lbl_eMail;
    private TzTextBox tb_eMail;
    private TzLabel lbl_Source;
    private TzPanel pnl_AllComments;
    private TzPanel pnl_Comment;
    private TzPanel pnl_Top;
    private TzLabel lbl_AttachedFileNames;
    private TzLinkLabel btn_AttachFile;
    private TzLabel lbl_SQLVersion;
    private TzTextBox tb_SQLVersion;
    private TzLabel lbl_LicenseCode;
    private TzTextBox tb_LicenseCode;
    private TzLabel lbl_OSVersion;
    private TzTextBox tb_OSVersion;
  }
}
