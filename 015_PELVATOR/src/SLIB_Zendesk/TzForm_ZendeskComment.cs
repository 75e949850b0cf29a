using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using ZendeskApi_v2.Models.Tickets;

namespace SelteVo
{
    /// <summary>
    /// Ein Kommentar einer Zendesk-Anfrage: ein vorhandener wird nur angezeigt, ein neuer (comment == null)
    /// erfasst und mit OK als <see cref="Comment"/> zurückgegeben.
    /// </summary>
    public class TzForm_ZendeskComment : TzForm
    {
        #region Constructor
        public TzForm_ZendeskComment(Comment comment)
        {
            InitializeComponent();

            _comment = comment;
            if (comment != null)
            {
                tb_Body.Text = comment.Body;
                tb_Body.ReadOnly = true;
                btn_Cancel.Visible = false;
            }
        }
        #endregion

        #region Fields
        private Comment _comment;

        public Comment Comment
        {
            get { return _comment; }
        }
        #endregion

        #region Localization
        protected override void Localization()
        {
            base.Localization();

            this.Text = TzLocalization.CreateText(304210, "Comment");
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
        }
        #endregion

        #region Events
        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (_comment == null)
            {
                if (tb_Body.Text.Trim().Length == 0)
                    return;

                _comment = new Comment() { Body = tb_Body.Text };
            }
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Designer
        private TzTextBox tb_Body;
        private TzPanel pnl_Bottom;
        private TzButton btn_OK;
        private TzButton btn_Cancel;

        private void InitializeComponent()
        {
            this.tb_Body = new PelriDor.TzTextBox();
            this.pnl_Bottom = new PelriDor.TzPanel();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_Body
            // 
            this.tb_Body.AllowPaste = true;
            this.tb_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Body.Multiline = true;
            this.tb_Body.Name = "tb_Body";
            this.tb_Body.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Body.TabIndex = 0;
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(484, 38);
            this.pnl_Bottom.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.Location = new System.Drawing.Point(316, 7);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(397, 7);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            // 
            // TzForm_ZendeskComment
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(484, 261);
            this.Controls.Add(this.tb_Body);
            this.Controls.Add(this.pnl_Bottom);
            this.Name = "TzForm_ZendeskComment";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comment";
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
