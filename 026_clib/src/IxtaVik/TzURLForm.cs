/*
 * Lets the user edit a list of download URLs that is kept as one semicolon-joined string,
 * UrlLinksVersion8. InitForm builds the controls, fills the string from the list box's designer
 * entries, and only then calls the configuration load, so the defaults are set before anything is
 * loaded. Every time the form becomes visible, the list box is rebuilt from that string. Add, move
 * and remove act only on the list box. Save joins the list back into the string and stores it.
 * Cancel leaves the string alone, so the next showing discards the edits.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;

namespace IxtaVik
{
    [TzCustomConfigClass]
    public class TzURLForm : TzForm
    {
        private TzPanel panel1;
        private TzButton btn_OK;
        private TzPanel panel2;
        private TzButton btn_Cancel;
        private ListBox chlb_URL;
        private TzPanel tzPanel1;
        private TzButton btn_Add;
        private TzTextBox tb_addURL;
        private System.ComponentModel.IContainer components;
        private TzContextMenuStrip contextMenu;
        private TzMenuItem moveUpTzMenuItem;
        private TzMenuItem moveDownTzMenuItem;
        private TzMenuItem removeTzMenuItem;

        /// <summary>
        /// Used both to join the items and to split them again in Links.
        /// </summary>
        private const string        urlSeparator    = ";";
        /// <summary>
        /// This string is the only state that lasts between showings; list box edits reach it only
        /// through FillUrlString.
        /// </summary>
        public string               UrlLinksVersion8 = string.Empty;

        public TzURLForm()
        {
        }

        protected override void InitForm()
		{
			base.InitForm();

			InitializeComponent();

            // Must run after InitializeComponent, because the list box items it joins are created
            // there.
            FillUrlString();

            TzConfigManager.Instance.LoadItem(this);
        }

        protected override void Localization()
        {
            base.Localization();
            TextID = 282103;
            btn_Add.TextID = 282104;
            btn_OK.TextID = 520005;
            btn_Cancel.TextID = 520001;
            moveUpTzMenuItem.TextID = 282105;
            moveDownTzMenuItem.TextID = 282106;
            removeTzMenuItem.TextID = 282107;
        }

        protected override void DoneForm()
		{
			base.DoneForm ();
		}

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
                FillUrlListBox();
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FillUrlString()
        {
            UrlLinksVersion8    = string.Empty;       
            
            foreach (string item in chlb_URL.Items)
            {
                // A separator goes in front of every item except the first, so ["a", "b"] becomes
                // "a;b".
                UrlLinksVersion8 += UrlLinksVersion8 == string.Empty ? string.Empty : urlSeparator;
                UrlLinksVersion8 += item;
            }
        }

        private void FillUrlListBox()
        {
            chlb_URL.Items.Clear();
            foreach (var item in Links)
            {
                chlb_URL.Items.Add(item);
            }
        }

        public string[] Links
        {
            // Empty entries are dropped, so "a;;b;" gives ["a", "b"], and an empty string gives an
            // empty array.
            get { return UrlLinksVersion8.Split(new [] {urlSeparator}, StringSplitOptions.RemoveEmptyEntries); }
        }

        private void MoveDown()
        {
            // Does nothing when no item is selected or the selected item is already last.
            if ( chlb_URL.SelectedIndex != -1 && chlb_URL.SelectedIndex != (chlb_URL.Items.Count - 1) )
            {
                // The target index is taken before removal: in [a, b, c] with a selected, removing
                // gives [b, c], and inserting at 1 gives [b, a, c].
                int pos = chlb_URL.SelectedIndex + 1;
                var item = (chlb_URL.SelectedItem as string);
                chlb_URL.Items.Remove(chlb_URL.SelectedItem);
                chlb_URL.Items.Insert(pos, item);
                // Reselects the moved item so the user can keep moving it.
                chlb_URL.SelectedIndex = pos;
            }
        }

        private void MoveUp()
        {
            // Does nothing when no item is selected or the selected item is already first.
            if (chlb_URL.SelectedIndex != -1 && chlb_URL.SelectedIndex != 0)
            {
                int pos = chlb_URL.SelectedIndex - 1;
                var item = (chlb_URL.SelectedItem as string);
                chlb_URL.Items.Remove(chlb_URL.SelectedItem);
                chlb_URL.Items.Insert(pos, item);
                chlb_URL.SelectedIndex = pos;
            }
        }

        private void Remove()
        {
            if (chlb_URL.SelectedItem != null)
                chlb_URL.Items.Remove(chlb_URL.SelectedItem);
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            // Rejects empty text and exact duplicates, and puts new URLs at the top of the list.
            if (tb_addURL.Text != string.Empty && !chlb_URL.Items.Contains(tb_addURL.Text))
            {
                chlb_URL.Items.Insert(0, tb_addURL.Text);
            }

            // Clearing the box fires TextChanged, which disables Add again.
            tb_addURL.Text = string.Empty;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Copies the list into the string before saving, so the save sees the current order.
            FillUrlString();
            TzConfigManager.Instance.SaveItem(this);
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region InitializeComponents

        /// <summary>
        /// The four preset URLs become the starting string through FillUrlString.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new PelriDor.TzPanel();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.panel2 = new PelriDor.TzPanel();
            this.chlb_URL = new System.Windows.Forms.ListBox();
            this.contextMenu = new PelriDor.TzContextMenuStrip();
            this.moveUpTzMenuItem = new PelriDor.TzMenuItem();
            this.moveDownTzMenuItem = new PelriDor.TzMenuItem();
            this.removeTzMenuItem = new PelriDor.TzMenuItem();
            this.tzPanel1 = new PelriDor.TzPanel();
            this.btn_Add = new PelriDor.TzButton();
            this.tb_addURL = new PelriDor.TzTextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.tzPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.btn_OK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 228);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 49);
            this.panel1.TabIndex = 0;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.Location = new System.Drawing.Point(472, 14);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.Location = new System.Drawing.Point(366, 14);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(100, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "Save";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chlb_URL);
            this.panel2.Controls.Add(this.tzPanel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(584, 228);
            this.panel2.TabIndex = 1;
            // 
            // chlb_URL
            // 
            this.chlb_URL.ContextMenuStrip = this.contextMenu;
            this.chlb_URL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chlb_URL.FormattingEnabled = true;
            this.chlb_URL.Items.AddRange(new object[] {
            "https://www.six-group.com/dam/download/banking-services/interbank-clearing/bc-bank-" +
                "master/bcbankenstamm.zip",
            "https://www.six-group.com/dam/download/banking-services/interbank-clearing/bc-bank-" +
                "master/bcbankenstamm_d.zip",
            "https://www.six-group.com/dam/download/banking-services/interbank-clearing/bc-bank-" +
                "master/bcbankenstamm_f.zip",
            "https://www.six-group.com/dam/download/banking-services/interbank-clearing/bc-bank-" +
                "master/bcbankenstamm_e.zip"});
            this.chlb_URL.Location = new System.Drawing.Point(0, 30);
            this.chlb_URL.Name = "chlb_URL";
            this.chlb_URL.Size = new System.Drawing.Size(584, 198);
            this.chlb_URL.TabIndex = 3;
            this.chlb_URL.SelectedIndexChanged += new System.EventHandler(this.chlb_URL_SelectedIndexChanged);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveUpTzMenuItem,
            this.moveDownTzMenuItem,
            this.removeTzMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(139, 70);
            // 
            // moveUpTzMenuItem
            // 
            this.moveUpTzMenuItem.Name = "moveUpTzMenuItem";
            this.moveUpTzMenuItem.Size = new System.Drawing.Size(138, 22);
            this.moveUpTzMenuItem.Text = "Move Up";
            this.moveUpTzMenuItem.TextID = -1;
            this.moveUpTzMenuItem.Click += new System.EventHandler(this.moveUpTzMenuItem_Click);
            // 
            // moveDownTzMenuItem
            // 
            this.moveDownTzMenuItem.Name = "moveDownTzMenuItem";
            this.moveDownTzMenuItem.Size = new System.Drawing.Size(138, 22);
            this.moveDownTzMenuItem.Text = "Move Down";
            this.moveDownTzMenuItem.TextID = -1;
            this.moveDownTzMenuItem.Click += new System.EventHandler(this.moveDownTzMenuItem_Click);
            // 
            // removeTzMenuItem
            // 
            this.removeTzMenuItem.Name = "removeTzMenuItem";
            this.removeTzMenuItem.Size = new System.Drawing.Size(138, 22);
            this.removeTzMenuItem.Text = "Remove";
            this.removeTzMenuItem.TextID = -1;
            this.removeTzMenuItem.Click += new System.EventHandler(this.removeTzMenuItem_Click);
            // 
            // tzPanel1
            // 
            this.tzPanel1.Controls.Add(this.btn_Add);
            this.tzPanel1.Controls.Add(this.tb_addURL);
            this.tzPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tzPanel1.Location = new System.Drawing.Point(0, 0);
            this.tzPanel1.Name = "tzPanel1";
            this.tzPanel1.Size = new System.Drawing.Size(584, 30);
            this.tzPanel1.TabIndex = 2;
            // 
            // btn_Add
            // 
            this.btn_Add.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Add.Enabled = false;
            this.btn_Add.Location = new System.Drawing.Point(500, 5);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(80, 23);
            this.btn_Add.TabIndex = 1;
            this.btn_Add.Text = "Add";
            this.btn_Add.TextID = 0;
            this.btn_Add.TooltipText = "";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // tb_addURL
            // 
            this.tb_addURL.AllowPaste = true;
            this.tb_addURL.Location = new System.Drawing.Point(3, 7);
            this.tb_addURL.Name = "tb_addURL";
            this.tb_addURL.Size = new System.Drawing.Size(491, 20);
            this.tb_addURL.TabIndex = 0;
            this.tb_addURL.TextChanged += new System.EventHandler(this.tb_addURL_TextChanged);
            // 
            // TzURLForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 277);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(600, 315);
            this.Name = "TzURLForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add/Remove URL for Bank Synchronization";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.tzPanel1.ResumeLayout(false);
            this.tzPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
       
        #endregion

        private void tb_addURL_TextChanged(object sender, EventArgs e)
        {
            // Text made only of spaces keeps Add disabled.
            btn_Add.Enabled = tb_addURL.Text.Trim() != string.Empty;
        }

        private void moveUpTzMenuItem_Click(object sender, EventArgs e)
        {
            MoveUp();
        }

        private void moveDownTzMenuItem_Click(object sender, EventArgs e)
        {
            MoveDown();
        }

        private void removeTzMenuItem_Click(object sender, EventArgs e)
        {
            Remove();
        }

        private void chlb_URL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the whole menu is off; with three items and index 2 selected, only
            // Move Down is disabled.
            contextMenu.Enabled = (chlb_URL.SelectedIndex != -1);
            moveUpTzMenuItem.Enabled = chlb_URL.SelectedIndex != 0;
            moveDownTzMenuItem.Enabled = (chlb_URL.SelectedIndex != chlb_URL.Items.Count - 1);
        }
    }
}
