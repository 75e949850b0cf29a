/*
 * Shows a dialog that maps each code in the given dictionary to a target code chosen from a fixed
 * list. The constructor builds a three-column grid: the original code and its name are read-only,
 * and the converted code is picked from a drop-down filled from convertionValues. Entries whose
 * value is null are shown in red and keep OK disabled. After each row edit the handler writes the
 * choice back into the dictionary and enables OK only when no value is still null. ConverionValues
 * returns the very dictionary passed in, so the caller's dictionary holds the edits too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;

namespace IxtaVik
{
  public class TzFormISOConvertion : TzForm
  {
    #region Public constructor

    /// <summary>
    /// Erzeuge ein neues Formular.
    /// </summary>
    public TzFormISOConvertion(Dictionary<String, String> originalConverionValues, List<String> convertionValues, Dictionary<String, String> codeNames)
    {
      // Must run first, because btn_OK is created here and is disabled further down for unmapped
      // codes.
      InitializeComponent();

      // Keeps a reference, not a copy; row edits change the caller's dictionary directly.
      m_originalConverionValues = originalConverionValues;

      // The grid comes from the field initializer, which has already run by this point.
      pn_Grid.Controls.Add(convertionGrid);
      convertionGrid.Dock = DockStyle.Fill;

      TzGridComboBox convertionCodeEditControl = new TzGridComboBox();      
      // DropDownList allows only entries from convertionValues, so no free text can be typed in as
      // a converted code.
      convertionCodeEditControl.DropDownStyle = ComboBoxStyle.DropDownList;
      convertionCodeEditControl.Items.AddRange(convertionValues.ToArray());

      TzColumn col = new TzColumn("oringinalCode", "Original Code");
      col.Width = 100;
      col.CaptionID = 301000;
      col.AllowEdit = false;
      convertionGrid.Columns.Add(col);

      col = new TzColumn("oringinalName", "Original Name");
      col.Width = 180;
      col.CaptionID = 301001;
      col.AllowEdit = false;
      convertionGrid.Columns.Add(col);

      col = new TzColumn("convertedCode", "Converted Code");
      col.Width = 100;
      col.CaptionID = 301002;
      col.EditControl = convertionCodeEditControl;
      convertionGrid.Columns.Add(col);
       

      foreach (String oringinalCode in m_originalConverionValues.Keys)
      {
        TzRow row = convertionGrid.NewRow();
        row["oringinalCode"].Value = oringinalCode;

        // A null value means the code has no mapping yet.
        if (m_originalConverionValues[oringinalCode] != null)
        {
          row["convertedCode"].Value = m_originalConverionValues[oringinalCode];
        }
        else
        {
          // Red marks the unmapped code until an edit sets it.
          row["oringinalCode"].ForeColor = Color.Red;  
          btn_OK.Enabled = false;
        }

        if(codeNames[oringinalCode] != null)
        {
          row["oringinalName"].Value = codeNames[oringinalCode];
        }

        convertionGrid.Rows.Add(row);   
      }

      convertionGrid.AfterRowEdited += new RowAfterEditedEventHandler(convertionGrid_AfterRowEdited);

      
    }

    #endregion

    #region Public properties

    public Dictionary<String, String> ConverionValues
    {
      get
      {
        return m_originalConverionValues;
      }
    }

    #endregion

    #region Localization

    protected override void Localization()
    {
      this.TextID = 301005;

      btn_OK.TextID = 520000;
      btn_Cancel.TextID = 520001;

      base.Localization();
    }

    #endregion

    #region Private methods

    private void convertionGrid_AfterRowEdited(TzRow row, String columnName)
    {
      // The key is read from the read-only original code cell, so it always matches an existing
      // dictionary entry.
      m_originalConverionValues[row["oringinalCode"].Value.ToString()] = row["convertedCode"].Value.ToString();
      // Copies the converted cell's colour onto the original code cell, which replaces the red
      // marking.
      row["oringinalCode"].ForeColor = row["convertedCode"].ForeColor;

      convertionGrid.Invalidate();

      // Rechecks every entry because other rows may still be unmapped; for example, with three
      // codes where only two are set, OK stays disabled.
      foreach (String code in m_originalConverionValues.Keys)
      {
        if (m_originalConverionValues[code] == null)
        {
          btn_OK.Enabled = false;
          return;
        }
      }

      this.btn_OK.Enabled = true;
    }
    

    #endregion

    #region Dispose

    /// <summary>
    /// Alle verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung - Der Inhalt der Methode
    /// darf nicht mit dem Codeeditor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.pn_Grid = new System.Windows.Forms.Panel();
      this.pn_bottm = new System.Windows.Forms.Panel();
      this.btn_Cancel = new PelriDor.TzButton();
      this.btn_OK = new PelriDor.TzButton();
      this.pn_bottm.SuspendLayout();
      this.SuspendLayout();
      // 
      // pn_Grid
      // 
      this.pn_Grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pn_Grid.Location = new System.Drawing.Point(0, 0);
      this.pn_Grid.Name = "pn_Grid";
      this.pn_Grid.Size = new System.Drawing.Size(464, 238);
      this.pn_Grid.TabIndex = 0;
      // 
      // pn_bottm
      // 
      this.pn_bottm.Controls.Add(this.btn_Cancel);
      this.pn_bottm.Controls.Add(this.btn_OK);
      this.pn_bottm.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pn_bottm.Location = new System.Drawing.Point(0, 238);
      this.pn_bottm.Name = "pn_bottm";
      this.pn_bottm.Size = new System.Drawing.Size(464, 44);
      this.pn_bottm.TabIndex = 1;
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(367, 9);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
      this.btn_Cancel.TabIndex = 1;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = false;
      // 
      // btn_OK
      // 
      this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btn_OK.Location = new System.Drawing.Point(273, 9);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(88, 23);
      this.btn_OK.TabIndex = 0;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = false;
      // 
      // TzFormISOConvertion
      // 
      this.AcceptButton = this.btn_OK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(464, 282);
      this.Controls.Add(this.pn_Grid);
      this.Controls.Add(this.pn_bottm);
      this.MinimumSize = new System.Drawing.Size(400, 300);
      this.Name = "TzFormISOConvertion";
      this.Text = "Convert ISO Codes";
      this.pn_bottm.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    #region Private fields

    private TzGrid convertionGrid = new TzGrid();
    /// <summary>
    /// Shared by the constructor, the edit handler and ConverionValues.
    /// </summary>
    private Dictionary<String, String> m_originalConverionValues;

    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Panel pn_Grid;
    private System.Windows.Forms.Panel pn_bottm;
    private PelriDor.TzButton btn_Cancel;
    private PelriDor.TzButton btn_OK;

    #endregion
  }
}
