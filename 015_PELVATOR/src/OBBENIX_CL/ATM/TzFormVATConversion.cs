/*
 * Collects one conversion pair: a source value typed in tb_From and a target picked or typed in
 * cmb_To. In Convert mode the target list comes from the code list given to the constructor; in
 * Import or Export mode the list view and target list are filled from the converter's existing
 * pairs, and the new pair is written back to the converter. Add, or Return while Add is enabled,
 * records the pair, keeps the target in LastValue and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

using IxtaVik;
using System.Data.SqlClient;
using PelriDor;
using System.Text;

namespace ATM
{
    public partial class TzFormVATConversion : PelriDor.TzForm
    {
        /// <summary>
        /// Trimmed target of the pair added last; set just before the dialog closes with OK.
        /// </summary>
        public string LastValue;

        private TzFileConverter m_converter;
        private List<string> codes;
        /// <summary>
        /// Defaults to true, which limits cmb_To to its listed items; false allows free text.
        /// </summary>
        private bool isVAT = true;
        private TzConversionType conversionType = TzConversionType.Convert;
        private TzLocalizationString locConvertsFrom;
        private TzLocalizationString locConvertsTo;

        public TzFormVATConversion(List<string> codes) : base(false, true)
        {
            this.codes = codes;
            InitForm();
        }

        public TzFormVATConversion(TzFileConverter converter, bool isVAT, TzConversionType conversionType) : base(false, true)
        {
            this.isVAT = isVAT;
            this.conversionType = conversionType;
            m_converter = converter;
            InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
            this.cmb_To.Items.Clear();
            this.listView.Items.Clear();
            // Set after InitializeComponent so it overrides the designer's style.
            this.cmb_To.DropDownStyle = isVAT ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (conversionType == TzConversionType.Convert)
            {
                foreach (string code in codes)
                {
                    // Duplicates are skipped, so codes A, B, A give two items.
                    if (!this.cmb_To.Items.Contains(code))
                    {
                        this.cmb_To.Items.Add(code);
                    }
                }
            }
            else
            {
             	// The flag chooses the import or export side of the converter's values; each one
             	// is shown beside its converted result.
             	foreach (string from in m_converter.GetValues(conversionType == TzConversionType.Import))
                {
                    var to = (conversionType == TzConversionType.Import) ? m_converter.Import(from, DateTime.MinValue) : m_converter.Export(from, DateTime.MinValue);
                    this.listView.Items.Add(from).SubItems.Add(to);

                    // Several sources may map to the same target, which is listed once.
                    if (!this.cmb_To.Items.Contains(to))
                    {
                        this.cmb_To.Items.Add(to);
                    }
                }
            }
            // These strings report localized text through their events, which set the two list
            // view column headers.
            locConvertsFrom = new TzLocalizationString(155103, "Convert From");
            locConvertsFrom.LocalizeString += locConvertsFrom_LocalizeString;
            locConvertsTo = new TzLocalizationString(155105, "Convert To");
            locConvertsTo.LocalizeString += locConvertsTo_LocalizeString;
		}

        protected override void DoneForm()
		{
			base.DoneForm();
			// The null checks and resets keep a second call from disposing the same objects again.
			if(this.locConvertsFrom != null) 
			{
				locConvertsFrom.Dispose();
				locConvertsFrom = null;
			}
			if(this.locConvertsTo != null) 
			{
				locConvertsTo.Dispose();
				locConvertsTo = null;
			}
		}

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Add is enabled only when both fields hold text, so Return cannot add a blank pair;
            // the key still goes on to the base handler.
            if ((keyData == Keys.Return) && this.btn_Add.Enabled)
            {
                btn_Add_Click(null, EventArgs.Empty);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
			base.OnVisibleChanged(e);
			if(Visible)
			{
                this.cmb_To.Focus();
			}
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = isVAT ? 155100 : 155106;
            lbl_VATFrom.TextID = isVAT ? 155101 : 155107;
            lbl_VATTo.TextID = 155102;
            btn_Add.TextID = 155104;
        }

        private void CheckEnabledAdd()
        {
            // Trimming makes text of only spaces count as empty.
            if (tb_From.Text.Trim() != string.Empty &&
                cmb_To.Text.Trim() != string.Empty)
            {
                btn_Add.Enabled = true;
            }
            else
            {
                btn_Add.Enabled = false;
            }
        }

        private void btn_Add_Click(object sender, System.EventArgs e)
        {
            // Disabled first, so a second Return cannot add the pair again before the dialog
            // closes.
            btn_Add.Enabled = false;
            LastValue = this.cmb_To.Text.Trim();
            if (conversionType != TzConversionType.Convert)
            {
                if (conversionType == TzConversionType.Import)
                {
                    m_converter.AddImportValue(tb_From.Text.Trim(), cmb_To.Text.Trim(), DateTime.MinValue);
                }
                else
                {
                    m_converter.AddExportValue(tb_From.Text.Trim(), cmb_To.Text.Trim(), DateTime.MinValue);
                }
            }
            // The list view gets the pair in every mode, but the converter only in Import or
            // Export.
            this.listView.Items.Add(tb_From.Text.Trim()).SubItems.Add(cmb_To.Text.Trim());
            this.DialogResult = DialogResult.OK;
        }

        private void cmb_To_TextChanged(object sender, System.EventArgs e)
        {
            CheckEnabledAdd();
        }

        private void tb_From_TextChanged(object sender, System.EventArgs e)
        {
            CheckEnabledAdd();
            if (!isVAT)
            {
                // Outside VAT the source is copied into the target as a default, so typing a
                // source alone enables Add.
                this.cmb_To.Text = this.tb_From.Text;
            }
            this.cmb_To.Focus();
        }

        private void cmb_To_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Picking an item changes the text, so the same enable check runs.
            this.cmb_To_TextChanged(sender, e);
        }

        private void tb_From_Enter(object sender, System.EventArgs e)
        {
            this.cmb_To.Focus();
        }

        private void locConvertsFrom_LocalizeString(object sender, IxtaVik.TzLocalizeEventArgs args)
        {
            this.columnHeader1.Text = args.Text;
        }

        private void locConvertsTo_LocalizeString(object sender, IxtaVik.TzLocalizeEventArgs args)
        {
            this.columnHeader2.Text = args.Text;
        }
    }
}
