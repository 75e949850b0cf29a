/*
 * A form whose only control is a PartySearchBox, created with a null argument and placed across
 * the top of an 800×450 client area.
 */
using System.Windows.Forms;
using PelvaTor.Controls.SearchBox;

namespace PelvaTor
{
    public class FormSearchParty : Form
    {
        private System.ComponentModel.IContainer components;

        public FormSearchParty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer component container when one exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.partySearchBox1 = new PelvaTor.Controls.SearchBox.PartySearchBox(null);
            this.SuspendLayout();
            // 
            // partySearchBox1
            // 
            this.partySearchBox1.Location = new System.Drawing.Point(12, 12);
            this.partySearchBox1.Name = "partySearchBox1";
            this.partySearchBox1.Size = new System.Drawing.Size(776, 23);
            this.partySearchBox1.TabIndex = 0;
            // 
            // FormSearchParty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.partySearchBox1);
            this.Name = "FormSearchParty";
            this.Text = "FormSearchParty";
            this.ResumeLayout(false);

        }

        private Controls.SearchBox.PartySearchBox partySearchBox1;
    }
}
