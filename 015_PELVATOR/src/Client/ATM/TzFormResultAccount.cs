//---------------------------------------------------------------------------
// TzFormResultAccount.cs
//---------------------------------------------------------------------------
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
//---------------------------------------------------------------------------
using IxtaVik;
using PelriDor;

namespace ATM {
	/***********************************************************************
	* Форма для выбора результирующего счёта
	***********************************************************************/
	public class TzFormResultAccount : TzForm {
		
        /// <summary>
        /// Dialog for choosing one account from a data table. InitForm adds code and name columns
        /// to be_Accounts, Fill turns each data row into an item that keeps the source row in its
        /// Tag and preselects the default code, and SelectAccount shows the dialog and returns the
        /// chosen row, or null when it is not closed with OK. OK stays disabled while nothing is
        /// selected.
        /// </summary>
        private TzButton btn_OK;
        private TzButton btn_Cancel;
        private TzLabel lbl_Caption;
        private TzButtonEdit be_Accounts;
        private IContainer components;

		/* Конструктор ********************************************************/
		public TzFormResultAccount()
		{
		}


		/* Методы TzForm ********************************************************************/
		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
			
            #region Код
            // The code column is also the search column and the default column, index 0.
            TzColumn column = new TzColumn("code", "Code");
            column.AllowEdit = true;
            column.AllowResize = true;
            column.AllowSort = true;
            column.TextAlign = HorizontalAlignment.Center;
            column.Visible = true;
            column.Width = 50;
            column.CaptionID = 101207;
            be_Accounts.Columns.Add(column);
            be_Accounts.AddSearchColumn(column);
            be_Accounts.DefaultColumnIndex = 0;
            #endregion

            #region Имя
            column = new TzColumn("name", "Name");
            column.AllowEdit = true;
            column.AllowResize = true;
            column.AllowSort = true;
            column.TextAlign = HorizontalAlignment.Left;
            column.Visible = true;
            column.Width = 200;
            column.CaptionID = 101208;
            be_Accounts.Columns.Add(column);
            #endregion
		}


		protected override void Localization()
		{
			base.Localization();

			TextID = 158200;
            lbl_Caption.TextID = 158201;
            be_Accounts.ButtonTextID = 158202;
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
		}


        /* Вспомогательные методы *************/
        private void Fill(TzDataTable dtAccounts, string defaultCode)
		{
			// Needs be_Accounts and its code and name columns from InitForm. Items are collected
			// first and added with one AddRange between BeginUpdate and EndUpdate.
			ArrayList rows = new ArrayList();

            TzRow autoRow = null;

            #region Заполнение be_Accounts
            be_Accounts.BeginUpdate();

            foreach(TzDataRow dr in dtAccounts.Rows)
			{
                TzRow tr = be_Accounts.NewItem();
                tr["code"].Value = dr["code"].StringValue;
                tr["name"].Value = dr["name"].StringValue;

                // If several rows share defaultCode, the last one is preselected; with no match
                // nothing is selected and OK stays disabled.
                if (dr["code"].StringValue == defaultCode)
                {
                    autoRow = tr;
                }

                // The Tag keeps the source row so SelectedRow can return it without a lookup.
                tr.Tag = dr;
                rows.Add(tr);
			}

			be_Accounts.Items.AddRange(rows);

            // Selection is set only after AddRange, once the item is in Items.
            if (autoRow != null)
            {
                be_Accounts.SelectedItem = autoRow;
            }

			be_Accounts.EndUpdate();
            #endregion
        }


        private TzDataRow SelectedRow
        {
            get
            {
                if(be_Accounts.SelectedItem != null)
                {
                    // Returns the row that Fill stored in the item's Tag, or null when nothing is
                    // selected.
                    return be_Accounts.SelectedItem.Tag as TzDataRow;   
                }
                return null;
            }
        }


		#region Статические методы
        public static TzDataRow SelectAccount(TzDataTable dtAccount, string defaultCode)
        {
            // The using block disposes the form after the result is read, on OK and on cancel
            // alike.
            using (TzFormResultAccount form = new TzFormResultAccount())
            {
                form.Fill(dtAccount, defaultCode);

                DialogResult res = form.ShowDialog();

                if (res == DialogResult.OK)
				{
                    return form.SelectedRow;
				}
                else
                {
                    return null;
                }
            }
        }
		#endregion

        private void be_Accounts_SelectedItemChanged(object sender, EventArgs e)
        {
            bool setEnabled;

            // OK is enabled exactly while an item is selected; the property is written only when
            // that state changes.
            setEnabled = be_Accounts.SelectedItem != null;

            if (setEnabled != btn_OK.Enabled)
                btn_OK.Enabled = setEnabled;
        }

		#region Windows Form Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.be_Accounts = new PelriDor.TzButtonEdit();
            this.lbl_Caption = new PelriDor.TzLabel();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(92, 123);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(173, 123);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // be_Accounts
            // 
            this.be_Accounts.ButtonText = " Accounts";
            this.be_Accounts.ButtonTextID = 0;
            this.be_Accounts.ButtonWidth = 116;
            this.be_Accounts.ButtonWidthPercent = 50;
            this.be_Accounts.Caption = "";
            this.be_Accounts.CaptionID = -1;
            this.be_Accounts.DefaultColumnIndex = -1;
            this.be_Accounts.DefaultValue = null;
            this.be_Accounts.EditStyle = PelriDor.TzButtonEditStyle.SimpleTextBox;
            this.be_Accounts.EditText = "";
            this.be_Accounts.FixedButton = false;
            this.be_Accounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_Accounts.IsBindingGrid = false;
            this.be_Accounts.Location = new System.Drawing.Point(6, 67);
            this.be_Accounts.Name = "be_Accounts";
            this.be_Accounts.ReadOnly = false;
            this.be_Accounts.Selectable = true;
            this.be_Accounts.SelectedItem = null;
            this.be_Accounts.Size = new System.Drawing.Size(233, 22);
            this.be_Accounts.TabIndex = 1;
            this.be_Accounts.UpdateDataHandler = null;
            this.be_Accounts.Value = null;
            this.be_Accounts.SelectedItemChanged += new System.EventHandler(this.be_Accounts_SelectedItemChanged);
            // 
            // lbl_Caption
            // 
            this.lbl_Caption.AutoEllipsis = true;
            this.lbl_Caption.Location = new System.Drawing.Point(-3, 9);
            this.lbl_Caption.Name = "lbl_Caption";
            this.lbl_Caption.Size = new System.Drawing.Size(257, 41);
            this.lbl_Caption.TabIndex = 0;
            this.lbl_Caption.Text = "Please select account to replace it as result in Balance Account Area";
            this.lbl_Caption.TextID = 0;
            this.lbl_Caption.TooltipText = "";
            // 
            // TzFormResultAccount
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(251, 154);
            this.Controls.Add(this.lbl_Caption);
            this.Controls.Add(this.be_Accounts);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormResultAccount";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Result Account";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
