/*
 * Editor dialog for a UIComboBoxItemsCollection. The constructor writes each item's ToString into
 * a multiline text box, one per line, and Ok replaces the collection's contents with the box's
 * lines. Cancel closes the dialog without touching the collection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace PelriDor
{
    /// <summary>
    /// Summary description for frmComboBoxItemCollectionEditor.
    /// </summary>
    public class frmComboBoxItemCollectionEditor : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Panel panel2;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Button btnOk;

        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.TextBox m_tbItems;

        private UIComboBoxItemsCollection m_items;

        public frmComboBoxItemCollectionEditor(UIComboBoxItemsCollection items)
        {
            m_items = items;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            for (int i = 0; i < m_items.Count; i++)
            {
                // The last item gets no trailing line break, so Lines holds no extra empty entry
                // on save. Example: items "a" and "b" give "a\r\nb".
                if (i == m_items.Count - 1)
                {
                    m_tbItems.Text += m_items[i].ToString();
                }
                else
                {
                    m_tbItems.Text += m_items[i].ToString() + "\r\n";
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_tbItems = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 355);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(520, 56);
            this.panel1.TabIndex = 0;
            //
            // btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(432, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // btnOk
            //
            this.btnOk.Location = new System.Drawing.Point(336, 16);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.m_tbItems);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(520, 355);
            this.panel2.TabIndex = 1;
            //
            // m_tbItems
            //
            this.m_tbItems.AutoSize = false;
            this.m_tbItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tbItems.Location = new System.Drawing.Point(0, 0);
            this.m_tbItems.Multiline = true;
            this.m_tbItems.Name = "m_tbItems";
            this.m_tbItems.Size = new System.Drawing.Size(520, 355);
            this.m_tbItems.TabIndex = 2;
            this.m_tbItems.Text = "";
            //
            // label1
            //
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(0, 352);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(520, 3);
            this.label1.TabIndex = 2;
            //
            // frmComboBoxItemCollectionEditor
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(520, 411);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmComboBoxItemCollectionEditor";
            this.Text = "Combobox Items Editor";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The collection is cleared and rebuilt from each line through IList.Add, so the
            // original item objects become strings, and blank lines are added as empty strings.
            m_items.Clear();
            for (int i = 0; i < m_tbItems.Lines.Length; i++)
            {
                ((IList)m_items).Add(m_tbItems.Lines.GetValue(i));
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
