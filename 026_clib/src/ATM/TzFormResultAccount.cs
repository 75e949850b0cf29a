/*
 * Lets the user pick one account from a table of accounts. SelectAccount creates the form, and
 * Fill loads each data row's code and name into the button-edit list and keeps the source row in
 * the item's Tag. The dialog is then shown, and on OK the Tag of the chosen item is returned. OK
 * stays disabled until an item is selected. InitForm sets up two columns, code and name, with
 * searching on code.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace ATM
{
	public class TzFormResultAccount : TzForm
	{
		#region Private Members

		private Container components = null;
        private TzButton btn_OK;
        private TzButton btn_Cancel;
        private TzLabel lbl_Caption;
        private PelriDor.TzButtonEdit be_Accounts;
		#endregion

		#region Constructors

        public TzFormResultAccount()
        {
           
        }

        #region To implement on abstract class

        protected override void InitForm()
        {
            base.InitForm();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
           
            // Code is added as the search column and as the default column at index 0.
            TzColumn columnField = new TzColumn("code", "Code");
            columnField.AllowEdit = true;
            columnField.AllowResize = true;
            columnField.AllowSort = true;
            columnField.TextAlign = HorizontalAlignment.Center;
            columnField.Visible = true;
            columnField.Width = 50;
            columnField.CaptionID = 101207;
            be_Accounts.Columns.Add(columnField, -1);
            be_Accounts.AddSearchColumn(columnField);
            be_Accounts.DefaultColumnIndex = 0;

            columnField = new TzColumn("name", "Name");
            columnField.AllowEdit = true;
            columnField.AllowResize = true;
            columnField.AllowSort = true;
            columnField.TextAlign = HorizontalAlignment.Left;
            columnField.Visible = true;
            columnField.Width = 200;
            columnField.CaptionID = 101208;
            be_Accounts.Columns.Add(columnField, -1);
        }

        protected override void Localization()
        {
            base.Localization();

            this.TextID = 158200;
            this.lbl_Caption.TextID = 158201;
            this.be_Accounts.ButtonTextID = 158202;
            this.btn_OK.TextID = 520000;
            this.btn_Cancel.TextID = 520001;
        }

        #endregion

        #endregion

        #region Metods
        /// <summary>
        /// Items are collected first and added in one AddRange between BeginUpdate and EndUpdate.
        /// If several rows match defaultCode, the last one is preselected; if none matches, nothing
        /// is preselected.
        /// </summary>
        private void Fill(TzDataTable dtAccounts, string defaultCode) 
        {
            ArrayList items = new ArrayList();

            be_Accounts.BeginUpdate();

            TzRow defaultRow = null;
            foreach (TzDataRow row in dtAccounts.Rows)
            {
                TzRow newRow = be_Accounts.NewItem();

                newRow["code"].Value = row["code"].StringValue;
                newRow["name"].Value = row["name"].StringValue;

                if (row["code"].StringValue == defaultCode)
                {
                    defaultRow = newRow;
                }

                // The Tag carries the source row back to SelectedRow.
                newRow.Tag = row;
                items.Add(newRow);
            }

            be_Accounts.Items.AddRange(items);

            if (defaultRow != null)
            {
                be_Accounts.SelectedItem = defaultRow;
            }

            be_Accounts.EndUpdate();
        }

        /// <summary>
        /// Null when nothing is selected or when the Tag is not a TzDataRow.
        /// </summary>
        private TzDataRow SelectedRow
        {
            get
            {
                if (be_Accounts.SelectedItem != null)
                {
                    return be_Accounts.SelectedItem.Tag as TzDataRow; 
                }

                return null;
            }
        }

        /// <summary>
        /// Returns null on Cancel or on any result other than OK. The selected row is read before
        /// the using block disposes the form.
        /// </summary>
        public static TzDataRow SelectAccount(TzDataTable dtAccount, string defaultCode)
        {
            using (TzFormResultAccount formResultAccount = new TzFormResultAccount())
            {
                formResultAccount.Fill(dtAccount, defaultCode);

                if (formResultAccount.ShowDialog() == DialogResult.OK)
                {
                    return formResultAccount.SelectedRow;
                }
            }

            return null;
        }

       #endregion

        #region Designer generated code

        private void be_Accounts_SelectedItemChanged(object sender, EventArgs e)
        {
            // OK can be pressed only while an item is selected.
            this.btn_OK.Enabled = this.be_Accounts.SelectedItem != null;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the component container only on an explicit dispose, then lets the base
			// form release its own resources.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.be_Accounts = new PelriDor.TzButtonEdit();
            this.lbl_Caption = new PelriDor.TzLabel();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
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
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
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
            this.be_Accounts.EditStyle = PelriDor.TzButtonEditStyle.ButtonLeft;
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

        #endregion

    }
}
