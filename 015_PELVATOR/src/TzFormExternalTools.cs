/*
 * Edits the list of external tools held in TzTypesSettings.ExternalTools. InitForm builds the
 * controls and, if loading succeeds, fills the list box with the TzTool objects themselves, so the
 * text-box handlers change the selected tool in place. When the selection changes, the handler
 * copies that tool's fields into the text boxes while the locker is held, so the TextChanged
 * handlers do not write those values back. Apply and OK rebuild the settings list in list-box
 * order, save it, raise OnApplyHandler and reload. Cancel closes the form, and double-clicking an
 * entry starts that tool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;


namespace PelvaTor
{
  public class TzFormExternalTools : TzForm
  {
    private TzLabel lbl_ToolName;
    private TzTextBox tb_ToolName;
    private TzTextBox tb_ToolPath;
    private TzLabel lbl_ToolPath;
    private TzButton btn_FilePath;
    private TzLabel lbl_WorkDir;
    private TzTextBox tb_ToolWorkDir;
    private TzButton btn_WorkDir;
    private TzButton btn_OK;
    private TzButton btn_Cancel;
    private ListBox lb_Tools;
    private TzButton btn_AddTool;
    private TzButton btn_DeleteTool;
    private TzButton btn_MoveDown;
    private TzButton btn_MoveUp;
    private Line line1;
    private TzButton btn_Apply;
    private Line line2;
    private FolderBrowserDialog workDirDialog;
    private OpenFileDialog toolDialog;
    private TzTextBox tb_ToolArg;
    private TzLabel lbl_ToolArg;

    /// <summary>
    /// Raised after each save, once SaveExternalTools has run and before the list box is reloaded.
    /// </summary>
    public NullEventHandler OnApplyHandler;
    /// <summary>
    /// Held while the selection handler fills the text boxes; the text handlers and nested
    /// selection changes return at once while it is held.
    /// </summary>
    private TzEventLocker locker = new TzEventLocker(true, (string) null);

    public TzFormExternalTools()
    {
    }

    protected override void InitForm()
    {
      base.InitForm();
      this.InitializeComponent();
      // If loading fails, the list stays empty and the edit buttons keep their disabled designer
      // state.
      if (TzTypesSettings.LoadExternalTools())
        this.LoadTools();
    }

    protected override void Localization()
    {
      base.Localization();
      this.TextID = 286101;
      this.btn_AddTool.TextID = 286102;
      this.btn_DeleteTool.TextID = 286103;
      this.btn_MoveUp.TextID = 286104;
      this.btn_MoveDown.TextID = 286105;
      this.lbl_ToolName.TextID = 286106;
      this.lbl_ToolPath.TextID = 286107;
      this.lbl_ToolArg.TextID = 286108;
      this.lbl_WorkDir.TextID = 286109;
      this.btn_Apply.TextID = 520006;
      this.btn_OK.TextID = 520000;
      this.btn_Cancel.TextID = 520001;
    }

    private void LoadTools()
    {
      this.lb_Tools.Items.Clear();
      foreach (TzTool externalTool in TzTypesSettings.ExternalTools)
        this.lb_Tools.Items.Add((object) externalTool);
      // Setting SelectedIndex to 0 raises SelectedIndexChanged, which fills the text boxes and
      // sets which buttons are enabled.
      if (this.lb_Tools.Items.Count <= 0)
        return;
      this.lb_Tools.SelectedIndex = 0;
    }

    private void SaveTools()
    {
      // Settings are rebuilt from list-box order, so Move Up and Move Down take effect only here.
      TzTypesSettings.ExternalTools.Clear();
      foreach (TzTool tool in this.lb_Tools.Items)
        TzTypesSettings.ExternalTools.Add(tool);
      TzTypesSettings.SaveExternalTools();
      NullEventHandler onApplyHandler = this.OnApplyHandler;
      if (onApplyHandler != null)
        onApplyHandler();
      // Reloading selects the first entry again, so the current selection is lost after each
      // Apply.
      this.LoadTools();
    }

    private void lb_Tools_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.locker.Locked)
        return;
      this.locker.Lock();
      try
      {
        if (this.lb_Tools.SelectedIndex != -1)
        {
          this.btn_DeleteTool.Enabled = true;
          // Move Up is enabled unless the entry is first, and Move Down unless it is last. With
          // three entries and index 2 selected, Up is enabled and Down is disabled.
          this.btn_MoveUp.Enabled = this.lb_Tools.Items.IndexOf(this.lb_Tools.SelectedItem) > 0;
          this.btn_MoveDown.Enabled = this.lb_Tools.Items.IndexOf(this.lb_Tools.SelectedItem) < this.lb_Tools.Items.Count - 1;
          this.btn_FilePath.Enabled = true;
          this.btn_WorkDir.Enabled = true;
          TzTool selectedItem = this.lb_Tools.SelectedItem as TzTool;
          this.tb_ToolName.Text = selectedItem.Name;
          this.tb_ToolPath.Text = selectedItem.Path;
          this.tb_ToolWorkDir.Text = selectedItem.WDir;
          this.tb_ToolArg.Text = selectedItem.Args;
        }
        else
        {
          this.btn_DeleteTool.Enabled = false;
          this.btn_MoveUp.Enabled = false;
          this.btn_MoveDown.Enabled = false;
          this.btn_FilePath.Enabled = false;
          this.btn_WorkDir.Enabled = false;
          this.tb_ToolName.Text = string.Empty;
          this.tb_ToolPath.Text = string.Empty;
          this.tb_ToolWorkDir.Text = string.Empty;
          this.tb_ToolArg.Text = string.Empty;
        }
      }
      finally
      {
        this.locker.Unlock();
      }
    }

    private void btn_AddTool_Click(object sender, EventArgs e)
    {
      // Selecting the new entry fills the text boxes through the selection handler before the name
      // box gets focus.
      TzTool externalTool = new TzTool(TzLocalization.CreateText(286111, "New Tool"), string.Empty);
      this.lb_Tools.Items.Add((object) externalTool);
      this.lb_Tools.SelectedItem = (object) externalTool;
      this.tb_ToolName.Focus();
    }

    private void btn_DeleteTool_Click(object sender, EventArgs e)
    {
      if (this.lb_Tools.SelectedItem == null)
        return;
      // After removal the old index is clamped to the new count. Deleting index 2 of 3 leaves 2
      // entries, so index 1 is selected. Deleting index 0 selects the entry that moved into index
      // 0.
      int index = this.lb_Tools.Items.IndexOf(this.lb_Tools.SelectedItem);
      this.lb_Tools.Items.RemoveAt(index);
      int num = this.lb_Tools.Items.Count;
      if (num <= 0)
        return;
      if (index > num - 1)
        index = num - 1;
      this.lb_Tools.SelectedIndex = index;
    }

    private void tb_ToolName_TextChanged(object sender, EventArgs e)
    {
      if (this.locker.Locked || this.lb_Tools.SelectedItem == null)
        return;
      (this.lb_Tools.SelectedItem as TzTool).Name = this.tb_ToolName.Text.Trim();
    }

    private void tb_ToolPath_TextChanged(object sender, EventArgs e)
    {
      if (this.locker.Locked || this.lb_Tools.SelectedItem == null)
        return;
      (this.lb_Tools.SelectedItem as TzTool).Path = this.tb_ToolPath.Text.Trim();
    }

    private void tb_ToolWorkDir_TextChanged(object sender, EventArgs e)
    {
      if (this.locker.Locked || this.lb_Tools.SelectedItem == null)
        return;
      (this.lb_Tools.SelectedItem as TzTool).WDir = this.tb_ToolWorkDir.Text.Trim();
    }

    private void tb_Arguments_TextChanged(object sender, EventArgs e)
    {
      if (this.locker.Locked || this.lb_Tools.SelectedItem == null)
        return;
      (this.lb_Tools.SelectedItem as TzTool).Args = this.tb_ToolArg.Text.Trim();
    }

    private void btn_MoveUp_Click(object sender, EventArgs e)
    {
      if (this.lb_Tools.SelectedItem == null)
        return;
      // The entry is removed and reinserted one place higher, then reselected so the selection
      // handler recomputes the button states. For example, index 2 goes to 1.
      int index = this.lb_Tools.Items.IndexOf(this.lb_Tools.SelectedItem);
      if (index <= 0)
        return;
      object selectedItem = this.lb_Tools.SelectedItem;
      this.lb_Tools.Items.RemoveAt(index);
      this.lb_Tools.Items.Insert(index - 1, selectedItem);
      this.lb_Tools.SelectedItem = selectedItem;
    }

    private void btn_MoveDown_Click(object sender, EventArgs e)
    {
      if (this.lb_Tools.SelectedItem == null)
        return;
      // Mirrors Move Up: index 1 of 3 goes to 2, and the last entry does not move.
      int index = this.lb_Tools.Items.IndexOf(this.lb_Tools.SelectedItem);
      if (index >= this.lb_Tools.Items.Count - 1)
        return;
      object selectedItem = this.lb_Tools.SelectedItem;
      this.lb_Tools.Items.RemoveAt(index);
      this.lb_Tools.Items.Insert(index + 1, selectedItem);
      this.lb_Tools.SelectedItem = selectedItem;
    }

    private void btn_FilePath_Click(object sender, EventArgs e)
    {
      // An empty path opens the dialog in the system directory; otherwise the current path is
      // filled in. A chosen file is stored in the selected tool through tb_ToolPath's TextChanged
      // handler.
      this.toolDialog.Filter = TzLocalization.CreateText(286110, "Executable files (*.exe)|*.exe|All files (*.*)|*.*");
      string str = this.tb_ToolPath.Text.Trim();
      if (string.IsNullOrEmpty(str))
        this.toolDialog.InitialDirectory = Environment.SystemDirectory;
      else
        this.toolDialog.FileName = str;
      if (this.toolDialog.ShowDialog() != DialogResult.OK)
        return;
      this.tb_ToolPath.Text = this.toolDialog.FileName;
    }

    private void btn_WorkDir_Click(object sender, EventArgs e)
    {
      // The folder dialog starts at the current text only when it is non-empty. A chosen folder
      // reaches the tool through the TextChanged handler.
      string path = this.tb_ToolWorkDir.Text.Trim();
      if (!string.IsNullOrEmpty(path))
        this.workDirDialog.SelectedPath = path;
      if (this.workDirDialog.ShowDialog() != DialogResult.OK)
        return;
      this.tb_ToolWorkDir.Text = this.workDirDialog.SelectedPath;
    }

    private void btn_Cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btn_Apply_Click(object sender, EventArgs e)
    {
      this.SaveTools();
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
      // OK is also the AcceptButton, so pressing Enter saves and closes in the same way.
      this.SaveTools();
      this.Close();
    }

    private void lb_Tools_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (this.lb_Tools.SelectedItem == null)
        return;
      // Starts the entry under the current selection, including fields that have been edited but
      // not yet saved.
      TzTypesSettings.StartTool(this.lb_Tools.SelectedItem as TzTool);
    }

    /// <summary>
    /// Delete, Move Up and Move Down start disabled until a selection enables them. Cancel is the
    /// form's CancelButton.
    /// </summary>
    private void InitializeComponent()
    {
      this.lbl_ToolName = new TzLabel();
      this.tb_ToolName = new TzTextBox();
      this.tb_ToolPath = new TzTextBox();
      this.lbl_ToolPath = new TzLabel();
      this.btn_FilePath = new TzButton();
      this.lbl_WorkDir = new TzLabel();
      this.tb_ToolWorkDir = new TzTextBox();
      this.btn_WorkDir = new TzButton();
      this.btn_OK = new TzButton();
      this.btn_Cancel = new TzButton();
      this.btn_Apply = new TzButton();
      this.lb_Tools = new ListBox();
      this.btn_AddTool = new TzButton();
      this.btn_DeleteTool = new TzButton();
      this.btn_MoveDown = new TzButton();
      this.btn_MoveUp = new TzButton();
      this.line1 = new Line();
      this.line2 = new Line();
      this.workDirDialog = new FolderBrowserDialog();
      this.toolDialog = new OpenFileDialog();
      this.tb_ToolArg = new TzTextBox();
      this.lbl_ToolArg = new TzLabel();
      this.SuspendLayout();
      this.lbl_ToolName.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.lbl_ToolName.AutoEllipsis = false;
      this.lbl_ToolName.Location = new System.Drawing.Point(12, 193);
      this.lbl_ToolName.Name = "lbl_ToolName";
      this.lbl_ToolName.Size = new System.Drawing.Size(130, 20);
      this.lbl_ToolName.TabIndex = 5;
      this.lbl_ToolName.Text = "Tool Name";
      this.lbl_ToolName.TextAlign = ContentAlignment.MiddleLeft;
      this.lbl_ToolName.TextID = 0;
      this.lbl_ToolName.TooltipText = "";
      this.tb_ToolName.AllowPaste = true;
      this.tb_ToolName.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
      this.tb_ToolName.Location = new System.Drawing.Point(148, 193);
      this.tb_ToolName.Name = "tb_ToolName";
      this.tb_ToolName.Size = new System.Drawing.Size(219, 20);
      this.tb_ToolName.TabIndex = 6;
      this.tb_ToolName.TextChanged += new EventHandler(this.tb_ToolName_TextChanged);
      this.tb_ToolPath.AllowPaste = true;
      this.tb_ToolPath.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
      this.tb_ToolPath.Location = new System.Drawing.Point(148, 219);
      this.tb_ToolPath.Name = "tb_ToolPath";
      this.tb_ToolPath.Size = new System.Drawing.Size(219, 20);
      this.tb_ToolPath.TabIndex = 8;
      this.tb_ToolPath.TextChanged += new EventHandler(this.tb_ToolPath_TextChanged);
      this.lbl_ToolPath.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.lbl_ToolPath.AutoEllipsis = false;
      this.lbl_ToolPath.Location = new System.Drawing.Point(12, 219);
      this.lbl_ToolPath.Name = "lbl_ToolPath";
      this.lbl_ToolPath.Size = new System.Drawing.Size(130, 20);
      this.lbl_ToolPath.TabIndex = 7;
      this.lbl_ToolPath.Text = "Executable File Path";
      this.lbl_ToolPath.TextAlign = ContentAlignment.MiddleLeft;
      this.lbl_ToolPath.TextID = 0;
      this.lbl_ToolPath.TooltipText = "";
      this.btn_FilePath.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btn_FilePath.BackColor = System.Drawing.SystemColors.Control;
      this.btn_FilePath.Location = new System.Drawing.Point(373, 216);
      this.btn_FilePath.Name = "btn_FilePath";
      this.btn_FilePath.Size = new System.Drawing.Size(25, 23);
      this.btn_FilePath.TabIndex = 9;
      this.btn_FilePath.Text = "...";
      this.btn_FilePath.TextID = 0;
      this.btn_FilePath.TooltipText = "";
      this.btn_FilePath.UseVisualStyleBackColor = true;
      this.btn_FilePath.Click += new EventHandler(this.btn_FilePath_Click);
      this.lbl_WorkDir.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.lbl_WorkDir.AutoEllipsis = false;
      this.lbl_WorkDir.Location = new System.Drawing.Point(12, 270);
      this.lbl_WorkDir.Name = "lbl_WorkDir";
      this.lbl_WorkDir.Size = new System.Drawing.Size(130, 20);
      this.lbl_WorkDir.TabIndex = 10;
      this.lbl_WorkDir.Text = "Work Directory";
      this.lbl_WorkDir.TextAlign = ContentAlignment.MiddleLeft;
      this.lbl_WorkDir.TextID = 0;
      this.lbl_WorkDir.TooltipText = "";
      this.tb_ToolWorkDir.AllowPaste = true;
      this.tb_ToolWorkDir.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
      this.tb_ToolWorkDir.Location = new System.Drawing.Point(148, 271);
      this.tb_ToolWorkDir.Name = "tb_ToolWorkDir";
      this.tb_ToolWorkDir.Size = new System.Drawing.Size(219, 20);
      this.tb_ToolWorkDir.TabIndex = 11;
      this.tb_ToolWorkDir.TextChanged += new EventHandler(this.tb_ToolWorkDir_TextChanged);
      this.btn_WorkDir.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btn_WorkDir.BackColor = System.Drawing.SystemColors.Control;
      this.btn_WorkDir.Location = new System.Drawing.Point(373, 267);
      this.btn_WorkDir.Name = "btn_WorkDir";
      this.btn_WorkDir.Size = new System.Drawing.Size(25, 23);
      this.btn_WorkDir.TabIndex = 12;
      this.btn_WorkDir.Text = "...";
      this.btn_WorkDir.TextID = 0;
      this.btn_WorkDir.TooltipText = "";
      this.btn_WorkDir.UseVisualStyleBackColor = true;
      this.btn_WorkDir.Click += new EventHandler(this.btn_WorkDir_Click);
      this.btn_OK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.Location = new System.Drawing.Point(195, 338);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(97, 23);
      this.btn_OK.TabIndex = 15;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = true;
      this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
      this.btn_Cancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(298, 338);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
      this.btn_Cancel.TabIndex = 16;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
      this.btn_Apply.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.btn_Apply.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Apply.Location = new System.Drawing.Point(12, 338);
      this.btn_Apply.Name = "btn_Apply";
      this.btn_Apply.Size = new System.Drawing.Size(97, 23);
      this.btn_Apply.TabIndex = 14;
      this.btn_Apply.Text = "Apply";
      this.btn_Apply.TextID = 0;
      this.btn_Apply.TooltipText = "";
      this.btn_Apply.UseVisualStyleBackColor = true;
      this.btn_Apply.Click += new EventHandler(this.btn_Apply_Click);
      this.lb_Tools.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
      this.lb_Tools.FormattingEnabled = true;
      this.lb_Tools.Location = new System.Drawing.Point(15, 19);
      this.lb_Tools.Name = "lb_Tools";
      this.lb_Tools.Size = new System.Drawing.Size(277, 147);
      this.lb_Tools.TabIndex = 0;
      this.lb_Tools.SelectedIndexChanged += new EventHandler(this.lb_Tools_SelectedIndexChanged);
      this.lb_Tools.MouseDoubleClick += new MouseEventHandler(this.lb_Tools_MouseDoubleClick);
      this.btn_AddTool.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      this.btn_AddTool.BackColor = System.Drawing.SystemColors.Control;
      this.btn_AddTool.Location = new System.Drawing.Point(310, 19);
      this.btn_AddTool.Name = "btn_AddTool";
      this.btn_AddTool.Size = new System.Drawing.Size(88, 23);
      this.btn_AddTool.TabIndex = 1;
      this.btn_AddTool.Text = "Add";
      this.btn_AddTool.TextID = 0;
      this.btn_AddTool.TooltipText = "";
      this.btn_AddTool.UseVisualStyleBackColor = true;
      this.btn_AddTool.Click += new EventHandler(this.btn_AddTool_Click);
      this.btn_DeleteTool.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      this.btn_DeleteTool.BackColor = System.Drawing.SystemColors.Control;
      this.btn_DeleteTool.Enabled = false;
      this.btn_DeleteTool.Location = new System.Drawing.Point(310, 48);
      this.btn_DeleteTool.Name = "btn_DeleteTool";
      this.btn_DeleteTool.Size = new System.Drawing.Size(88, 23);
      this.btn_DeleteTool.TabIndex = 2;
      this.btn_DeleteTool.Text = "Delete";
      this.btn_DeleteTool.TextID = 0;
      this.btn_DeleteTool.TooltipText = "";
      this.btn_DeleteTool.UseVisualStyleBackColor = true;
      this.btn_DeleteTool.Click += new EventHandler(this.btn_DeleteTool_Click);
      this.btn_MoveDown.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      this.btn_MoveDown.BackColor = System.Drawing.SystemColors.Control;
      this.btn_MoveDown.Enabled = false;
      this.btn_MoveDown.Location = new System.Drawing.Point(310, 140);
      this.btn_MoveDown.Name = "btn_MoveDown";
      this.btn_MoveDown.Size = new System.Drawing.Size(88, 23);
      this.btn_MoveDown.TabIndex = 4;
      this.btn_MoveDown.Text = "Move Down";
      this.btn_MoveDown.TextID = 0;
      this.btn_MoveDown.TooltipText = "";
      this.btn_MoveDown.UseVisualStyleBackColor = true;
      this.btn_MoveDown.Click += new EventHandler(this.btn_MoveDown_Click);
      this.btn_MoveUp.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      this.btn_MoveUp.BackColor = System.Drawing.SystemColors.Control;
      this.btn_MoveUp.Enabled = false;
      this.btn_MoveUp.Location = new System.Drawing.Point(310, 111);
      this.btn_MoveUp.Name = "btn_MoveUp";
      this.btn_MoveUp.Size = new System.Drawing.Size(88, 23);
      this.btn_MoveUp.TabIndex = 3;
      this.btn_MoveUp.Text = "Move Up";
      this.btn_MoveUp.TextID = 0;
      this.btn_MoveUp.TooltipText = "";
      this.btn_MoveUp.UseVisualStyleBackColor = true;
      this.btn_MoveUp.Click += new EventHandler(this.btn_MoveUp_Click);
      this.line1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
      this.line1.Caption = "";
      this.line1.LineColor = System.Drawing.Color.Black;
      this.line1.LineOrientation = LineOrientation.Horizontal;
      this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line1.LineWidth = 1;
      this.line1.Location = new System.Drawing.Point(12, 321);
      this.line1.Name = "line1";
      this.line1.Size = new System.Drawing.Size(386, 10);
      this.line1.TabIndex = 13;
      this.line1.TextID = 0;
      this.line2.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      this.line2.Caption = "";
      this.line2.LineColor = System.Drawing.Color.Black;
      this.line2.LineOrientation = LineOrientation.Horizontal;
      this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
      this.line2.LineWidth = 1;
      this.line2.Location = new System.Drawing.Point(332, 86);
      this.line2.Name = "line2";
      this.line2.Size = new System.Drawing.Size(45, 10);
      this.line2.TabIndex = 17;
      this.line2.TextID = 0;
      this.tb_ToolArg.AllowPaste = true;
      this.tb_ToolArg.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
      this.tb_ToolArg.Location = new System.Drawing.Point(148, 245);
      this.tb_ToolArg.Name = "tb_ToolArg";
      this.tb_ToolArg.Size = new System.Drawing.Size(219, 20);
      this.tb_ToolArg.TabIndex = 19;
      this.tb_ToolArg.TextChanged += new EventHandler(this.tb_Arguments_TextChanged);
      this.lbl_ToolArg.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
      this.lbl_ToolArg.AutoEllipsis = false;
      this.lbl_ToolArg.Location = new System.Drawing.Point(12, 245);
      this.lbl_ToolArg.Name = "lbl_ToolArg";
      this.lbl_ToolArg.Size = new System.Drawing.Size(130, 20);
      this.lbl_ToolArg.TabIndex = 18;
      this.lbl_ToolArg.Text = "Arguments";
      this.lbl_ToolArg.TextAlign = ContentAlignment.MiddleLeft;
      this.lbl_ToolArg.TextID = 0;
      this.lbl_ToolArg.TooltipText = "";
      this.AcceptButton = (IButtonControl) this.btn_OK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = (IButtonControl) this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(412, 374);
      this.Controls.Add((Control) this.tb_ToolArg);
      this.Controls.Add((Control) this.lbl_ToolArg);
      this.Controls.Add((Control) this.line2);
      this.Controls.Add((Control) this.line1);
      this.Controls.Add((Control) this.btn_MoveDown);
      this.Controls.Add((Control) this.btn_MoveUp);
      this.Controls.Add((Control) this.btn_DeleteTool);
      this.Controls.Add((Control) this.btn_AddTool);
      this.Controls.Add((Control) this.lb_Tools);
      this.Controls.Add((Control) this.btn_Apply);
      this.Controls.Add((Control) this.btn_Cancel);
      this.Controls.Add((Control) this.btn_OK);
      this.Controls.Add((Control) this.btn_WorkDir);
      this.Controls.Add((Control) this.tb_ToolWorkDir);
      this.Controls.Add((Control) this.lbl_WorkDir);
      this.Controls.Add((Control) this.btn_FilePath);
      this.Controls.Add((Control) this.tb_ToolPath);
      this.Controls.Add((Control) this.lbl_ToolPath);
      this.Controls.Add((Control) this.tb_ToolName);
      this.Controls.Add((Control) this.lbl_ToolName);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.MinimumSize = new System.Drawing.Size(420, 400);
      this.Name = "TzFormExternalTools";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "External Tools";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
