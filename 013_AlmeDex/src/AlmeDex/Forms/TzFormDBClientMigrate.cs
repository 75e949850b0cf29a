using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using TelbeNix.Controls;
using IxtaVik;

//---------------------------------------------------------------------------
namespace AlmeDex
{
/// <summary>
/// Zieldatenbank der Mandantenmigration wählen (TzFormDBClientMigration: Mandanten hinzufügen, Ziel ändern).
/// Geschrieben aus dem Aufrufer: ein Dialog um ein DBManagementControl, mehrfach gezeigt; Cancelled sagt,
/// ob er ohne OK geschlossen wurde.
/// </summary>
public class TzFormDBClientMigrate : TzForm
{
    private DBManagementControl dbManagementControl;
    private TzButton btn_OK;
    private TzButton btn_Cancel;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel statusLabel;
    private ToolStripProgressBar progressBar;

    public TzFormDBClientMigrate() : base(false, true)
    {
        InitForm();
    }

    //---------------------------------------------------------------------------
    /// <summary>Die Auswahl von Instanz, Anmeldung und Datenbank</summary>
    public DBManagementControl DBManagementControl
    {
        get { return dbManagementControl; }
    }

    /// <summary>Zuletzt ohne OK geschlossen?</summary>
    public bool Cancelled { get; private set; } = true;

    //---------------------------------------------------------------------------
    protected override void InitForm()
    {
        base.InitForm();

        InitializeComponent();
    }

    protected override void Localization()
    {
        base.Localization();

        Text = TzLocalization.CreateText(284316, "Client Database Migration");
    }

    protected override void OnShown(EventArgs e)
    {
        Cancelled = true;
        base.OnShown(e);
    }

    private void btn_OK_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(dbManagementControl.SqlInstance))
            return;

        Cancelled = false;
        DialogResult = DialogResult.OK;
        Close();
    }

    //---------------------------------------------------------------------------
    private void InitializeComponent()
    {
        dbManagementControl = new DBManagementControl();
        btn_OK = new TzButton();
        btn_Cancel = new TzButton();
        statusStrip = new StatusStrip();
        statusLabel = new ToolStripStatusLabel();
        progressBar = new ToolStripProgressBar();
        SuspendLayout();
        // 
        // dbManagementControl
        // 
        dbManagementControl.Dock = DockStyle.Top;
        dbManagementControl.Name = "dbManagementControl";
        dbManagementControl.label = statusLabel;
        dbManagementControl.progressBar = progressBar;
        // 
        // btn_OK
        // 
        btn_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btn_OK.Location = new Point(312, 206);
        btn_OK.Name = "btn_OK";
        btn_OK.Size = new Size(75, 23);
        btn_OK.Text = "OK";
        btn_OK.TextID = 520000;
        btn_OK.Click += btn_OK_Click;
        // 
        // btn_Cancel
        // 
        btn_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btn_Cancel.DialogResult = DialogResult.Cancel;
        btn_Cancel.Location = new Point(393, 206);
        btn_Cancel.Name = "btn_Cancel";
        btn_Cancel.Size = new Size(75, 23);
        btn_Cancel.Text = "Cancel";
        btn_Cancel.TextID = 520001;
        // 
        // statusStrip
        // 
        progressBar.Visible = false;
        statusStrip.Items.Add(statusLabel);
        statusStrip.Items.Add(progressBar);
        statusStrip.Name = "statusStrip";
        // 
        // TzFormDBClientMigrate
        // 
        AcceptButton = btn_OK;
        CancelButton = btn_Cancel;
        ClientSize = new Size(480, 260);
        Controls.Add(btn_OK);
        Controls.Add(btn_Cancel);
        Controls.Add(dbManagementControl);
        Controls.Add(statusStrip);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
        PerformLayout();
    }
}
}
