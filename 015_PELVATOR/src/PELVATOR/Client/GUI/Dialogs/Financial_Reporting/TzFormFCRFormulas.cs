/*
 * Edits a formula's name, description, value type and, for cash flow, debit or credit, and shows a
 * live evaluation of the formula text. Each edit to the formula starts a BackgroundWorker run, or
 * asks a running one to cancel. DoWork runs the script manager, keeps the error text in a shared
 * field and records the text it ran. The completion handler shows the formatted result and errors,
 * then starts another run if the text changed meanwhile. Changing the type re-runs the formula at
 * once on the UI thread and reuses the same completion handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using PelvaTor.Controls;
using IxtaVik;
using System.ComponentModel;

namespace PelvaTor
{
  public partial class TzFormFCRFormulas : TzForm
  {
    #region Properties
    public string StrName
    {
      get{return this.tb_Name.Text.Trim();}
      set{this.tb_Name.Text = value;}
    }

    public string StrDescription
    {
      get{return this.tb_Description.Text.Trim();}
      set{this.tb_Description.Text = value;}
    }

    public string StrFormula
    {
      get { return this.tb_Formula.Text.Trim(); }
      set { this.tb_Formula.Text = value; }
    }

    public TzFRFormulaType FormulaType
    {
      get
      {
        // The combo index is zero-based and is shifted by one to get the enum value, so index 0
        // maps to value 1 and index 2 maps to value 3.
        return (TzFRFormulaType)this.cmb_FormulaType.SelectedIndex + 1;
      }
      set
      {
        int i = (int)value - 1;
        // Raising the lock stops cmb_FormulaType_SelectedIndexChanged from re-running the formula
        // while the type is set from code.
        lockFormulaType = true;
        this.cmb_FormulaType.SelectedIndex = i;
        lockFormulaType = false;
      }
    }

    public bool IsDebit
    {
      get { return rb_Debit.Checked; }
      set
      {
        // The two buttons share a panel, so checking one clears the other, and false has to check
        // Credit.
        if (value)
          rb_Debit.Checked = true;
        else
          rb_Credit.Checked = true;
      }
    }

    #endregion

    private IScriptManager m_scriptManager = new TzScriptManagerPolish();
    /// <summary>
    /// Written by DoWork on the worker thread through an out parameter, then read by the completion
    /// handler on the UI thread.
    /// </summary>
    private string error = string.Empty;
    /// <summary>
    /// Holds the text of the last run; DoWork skips execution when it gets the same text again.
    /// </summary>
    private String str_lastText = String.Empty;
    private bool lockFormulaType = false;

    public TzFormFCRFormulas(bool isCashFlow, IMethodsProvider methodsProvider)
    {
      InitializeComponent();
      m_scriptManager.MethodsProvider = methodsProvider;
      Init();
      // Minimum and maximum are set equal, which locks the height: 330 leaves room for the Type
      // row, and 290 is used with that row hidden.
      if (isCashFlow)
      {
        this.MaximumSize = new System.Drawing.Size(657, 330);
        this.MinimumSize = new System.Drawing.Size(657, 330);
      }
      else
      {
        line_Type.Visible = rb_Credit.Visible = rb_Debit.Visible = false;
        this.MinimumSize = new System.Drawing.Size(657, 290);
        this.MaximumSize = new System.Drawing.Size(657, 290);
      }
    }
    protected override void Localization()
    {
      base.Localization();
      this.btn_Cancel.TextID = 520001;
      this.btn_OK.TextID = 520000;
      this.TextID = 283011;
      this.lbl_Name.TextID = 283009;
      this.lbl_Description.TextID = 283010;
      this.lbl_FormulaType.TextID = 283015;
      this.lbl_FCRFormula.TextID = 283017;
      this.line_Detail.TextID = 283012;
      this.line_Errors.TextID = 283014;
      this.line_Formula.TextID = 283016;
      this.line_Type.TextID = 284020;
      this.rb_Debit.TextID = 284021;
      this.rb_Credit.TextID = 284022;

    }
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // Completion items, the method names, are filled here rather than in the constructor and
      // only when a provider was given.
      if (this.m_scriptManager.MethodsProvider != null)
      {
        IMethod[] methods = this.m_scriptManager.MethodsProvider.GetMethods();
        List<object> variablesList = new List<object>();
        foreach (var m in methods)
        {
          variablesList.Add(m.Name);
        }
        this.tb_Formula.Items = variablesList;
        this.tb_Formula.Variables = this.m_scriptManager.MethodsProvider.Variables;
      }
    }

    private void Init()
    {
      foreach (TzFRFormulaType et in Enum.GetValues(typeof(TzFRFormulaType)))
        this.cmb_FormulaType.Items.Add(TzLocalization.GetEnumText(et, false));
      // Selects the first type; the formula box is still empty, so the change handler does not run
      // the formula.
      this.cmb_FormulaType.SelectedIndex = 0;
      this.backWorker = new BackgroundWorker();
      this.backWorker.WorkerReportsProgress = false;
      this.backWorker.WorkerSupportsCancellation = true;
      this.backWorker.DoWork += backWorker_DoWork;
      this.backWorker.RunWorkerCompleted += backWorker_RunWorkerCompleted;
    }

    private void tb_Formula_TextChanged(object sender, EventArgs e)
    {
      // Text changes made while the completion combo is open do not start a run.
      if (tb_Formula.IsComboActive) 
        return;
      string text = tb_Formula.Text.Trim();
      if (text == string.Empty)
        return;
      // Only one run may be active, so a busy worker is asked to cancel instead of being started
      // again.
      if (backWorker.IsBusy)
      {
        backWorker.CancelAsync();
      }
      else
      {
        backWorker.RunWorkerAsync(text);
      }
    }

    private void backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (!e.Cancelled)
      {
        string text;
        if (e.Result != null)
        {
          decimal result = Convert.ToDecimal(e.Result);
          var selectedFormularType = (TzFRFormulaType)this.cmb_FormulaType.SelectedIndex + 1;
          string resultToShow = "";
          switch (selectedFormularType)
          {
            case TzFRFormulaType.Integer:
              // decimal.Round uses banker's rounding here, so 2.5 shows as 2 and 3.5 shows as 4.
              resultToShow = Convert.ToInt32(decimal.Round(result, 0)).ToString();
              break;
            case TzFRFormulaType.Decimal:
              // The "n" format follows the current culture, with group separators and its default
              // count of decimals.
              resultToShow = result.ToString("n");
              break;
            case TzFRFormulaType.Percent:
              resultToShow = result.ToString("n") + " %";
              break;
          }


          this.lbl_Result.Text = TzLocalization.CreateText(520054, "Result") + " = " + resultToShow;
        }
        else
        {
          this.lbl_Result.Text = string.Empty;
        }
        // The error text from the last execution is split on '\n' so each message gets its own
        // line.
        this.tb_FormulaErrors.Lines = error.Split('\n');
        text = tb_Formula.Text;
        // This catches edits made while the worker was busy, which only requested a cancel.
        if (text != str_lastText && !backWorker.IsBusy)
          backWorker.RunWorkerAsync(text);

      }
    }

    private void backWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      // When cancellation was requested before the work starts, Result is null, so the label is
      // cleared.
      if (backWorker.CancellationPending)
      {
        e.Result = null;
        return;
      }

      string text = (string)e.Argument;
      if (text != str_lastText)
      {
        e.Result = m_scriptManager.Execute(text, out this.error);
      }
      str_lastText = text;
    }

    private void cmb_FormulaType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (lockFormulaType)
        return;
      string text = tb_Formula.Text.Trim();
      if (text != string.Empty)
      {
        // Runs synchronously and passes cancelled as false, so the result is re-formatted for the
        // new type right away.
        RunWorkerCompletedEventArgs args = new RunWorkerCompletedEventArgs(m_scriptManager.Execute(text, out this.error), null, false);
        backWorker_RunWorkerCompleted(null, args);
      }
    }
  }
}
