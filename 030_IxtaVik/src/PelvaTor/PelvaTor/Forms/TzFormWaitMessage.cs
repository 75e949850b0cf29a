using System;
using System.Windows.Forms;
using PelriDor;
using PelriDor.WaitForm;

namespace PelvaTor
{
  /// <summary>
  /// Wartefenster "Bitte warten": Titel, Meldung, optional OK/Abbrechen; Abbrechen meldet Cancelled mit der ID des Vorgangs.
  /// </summary>
  public class TzFormWaitMessage : TzForm
  {
    #region Fields

    public static event TzFormWaitEventHandler Cancelled;

    private Label lbl_Message;
    private TzButton btn_Button;
    private TzWaitOptionsEnum waitOptions;

    #endregion
    #region Properties

    public TzWaitEnum ID { get; set; }

    public string Caption
    {
      get { return this.Text; }
      set { this.Text = value; }
    }

    public string Message
    {
      get { return lbl_Message.Text; }
      set { lbl_Message.Text = value; }
    }

    public TzWaitOptionsEnum WaitOptions
    {
      get { return waitOptions; }
      set
      {
        waitOptions = value;
        btn_Button.Visible = value != TzWaitOptionsEnum.None;
        btn_Button.Text = value == TzWaitOptionsEnum.WithCancel ? "Cancel" : "OK";
      }
    }

    #endregion
    #region Methods

    protected override void InitForm()
    {
      base.InitForm();

      lbl_Message = new Label();
      lbl_Message.Dock = DockStyle.Fill;
      lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      btn_Button = new TzButton();
      btn_Button.Dock = DockStyle.Bottom;
      btn_Button.Visible = false;
      btn_Button.Click += btn_Button_Click;

      this.Controls.AddRange(new Control[] { lbl_Message, btn_Button });
      this.ClientSize = new System.Drawing.Size(320, 100);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.ControlBox = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
    }

    /// <summary>
    /// Versteckt das Fenster nur, wenn es für diesen Vorgang angezeigt wird.
    /// </summary>
    public void Hide(TzWaitEnum id)
    {
      if (ID != id)
        return;
      if (this.Modal)
        DialogResult = DialogResult.OK;
      else
        Hide();
    }

    private void btn_Button_Click(object sender, EventArgs e)
    {
      if (waitOptions == TzWaitOptionsEnum.WithCancel)
      {
        TzFormWaitEventArgs args = new TzFormWaitEventArgs();
        args.id = ID;
        Cancelled?.Invoke(this, args);
        if (!args.cancel)
          return;
      }
      Hide(ID);
    }

    #endregion
  }
}
