/*
 * Pairs a left-docked link label with a party search box that fills the rest of the 312-pixel-wide
 * control. The label's text ID, text and width pass straight through to the label. SearchBox
 * exposes the inner box, and clicking the label calls its ShowProperties with -1.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;


namespace PelvaTor.Controls.SearchBox.SubControls
{
    public class PartySearchControl : UserControl
    {
        private IContainer components;
        private PelriDor.TzLinkLabel ll_Text;
        private PartySearchBox partySearchBox;

        /// <summary>
        /// Hidden from the designer and its serialization, so the text ID is not written into form
        /// code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int LabelTextID
        {
            get { return this.ll_Text.TextID; }
            set { this.ll_Text.TextID = value; }
        }

        public string LabelText
        {
            get { return this.ll_Text.Text; }
            set { this.ll_Text.Text = value; }
        }

        public int LabelWidth
        {
            get { return this.ll_Text.Width; }
            set { this.ll_Text.Width = value; }
        }

        public PartySearchBox SearchBox
        { get { return partySearchBox; } }

        public PartySearchControl()
        {
            InitializeComponent();
            // This runs after InitializeComponent, which creates the label. Giving every link
            // state the fore color keeps the label one color whether clicked, visited or disabled.
            this.ll_Text.LinkColor = this.ll_Text.ActiveLinkColor = this.ll_Text.DisabledLinkColor = this.ll_Text.VisitedLinkColor = this.ll_Text.ForeColor;
        }

        private void ll_Text_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            partySearchBox.ShowProperties(-1);
        }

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
            this.ll_Text = new PelriDor.TzLinkLabel();
            this.partySearchBox = new PartySearchBox(null);
            this.SuspendLayout();
            // 
            // ll_Text
            // 
            this.ll_Text.Dock = DockStyle.Left;
            this.ll_Text.FlatStyle = FlatStyle.System;
            this.ll_Text.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.ll_Text.Location = new Point(0, 0);
            this.ll_Text.Name = "ll_Text";
            this.ll_Text.Size = new Size(106, 20);
            this.ll_Text.TabIndex = 0;
            this.ll_Text.TabStop = true;
            this.ll_Text.Text = "Link Text";
            this.ll_Text.TextAlign = ContentAlignment.MiddleLeft;
            this.ll_Text.TextID = 0;
            this.ll_Text.LinkClicked += new LinkLabelLinkClickedEventHandler(this.ll_Text_LinkClicked);
            // 
            // partySearchBox
            // 
            this.partySearchBox.Dock = DockStyle.Fill;
            this.partySearchBox.IsActive = false;
            this.partySearchBox.Location = new Point(106, 0);
            this.partySearchBox.Margin = new Padding(0);
            this.partySearchBox.Name = "partySearchBox";
            this.partySearchBox.Size = new Size(206, 20);
            this.partySearchBox.TabIndex = 1;
            // 
            // PartySearchControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.partySearchBox);
            this.Controls.Add(this.ll_Text);
            this.Margin = new Padding(0);
            this.Name = "PartySearchControl";
            this.Size = new Size(312, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
