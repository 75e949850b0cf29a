/*
 * A flat button serves as the caption for a drop-down list combo box, and the two are combined
 * into one user control. The button sits in a panel docked to the left, and the panel's width
 * follows the button's width. The combo box fills the rest of the control. Clicking the caption
 * focuses the list and opens it. Hovering over the control shows the button's TooltipText. A
 * selection change is raised again as this control's own SelectedIndexChanged event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	public class LabelComboBox : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private ToolTip tooltip;

		/// <summary>
		/// This property is write-only and forwards to the caption button's TextID.
		/// </summary>
		public int TextID
		{
			set { Label.TextID = value; }
		}

		public LabelComboBox()
		{
			InitializeComponent();
			tooltip = new ToolTip();

			this.SetStyle(ControlStyles.StandardClick|ControlStyles.SupportsTransparentBackColor, true);
			this.UpdateStyles();
		}

		public void SetTooltip(string text)
		{
			tooltip.SetToolTip(this, text);
		}
		public void DelTooltip()
		{
			tooltip.RemoveAll();
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);

			// The tooltip text is read on every entry, so a change to Label.TooltipText shows on
			// the next hover.
			SetTooltip(Label.TooltipText);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			DelTooltip();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			Label.Height = this.Height;
			ComboBox.Height = this.Height;
		}
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);

			// Border, pressed and hover colors all take the parent's background, so the flat
			// caption shows no frame or highlight.
			Label.BackColor = this.Parent.BackColor;
			Label.FlatAppearance.BorderColor = this.Parent.BackColor;
			Label.FlatAppearance.BorderSize = 0;
			Label.FlatAppearance.MouseDownBackColor = this.Parent.BackColor;
			Label.FlatAppearance.MouseOverBackColor = this.Parent.BackColor;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		protected override void OnBackColorChanged(System.EventArgs e)
		{
			base.OnBackColorChanged(e);

			// Whichever color change runs last decides the caption's BackColor: the parent's or
			// this control's.
			Label.BackColor = this.BackColor;
		}

		#region Component Designer generated code
		private System.Windows.Forms.Panel panel;
		public TzButton Label;
		public TzComboBox ComboBox;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel = new System.Windows.Forms.Panel();
            this.Label = new PelriDor.TzButton();
            this.ComboBox = new PelriDor.TzComboBox();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Controls.Add(this.Label);
            this.panel.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(42, 21);
            this.panel.TabIndex = 2;
            // 
            // Label
            // 
            this.Label.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Label.FlatAppearance.BorderSize = 0;
            this.Label.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.Label.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.Label.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Label.AutoEllipsis = true;
            this.Label.AutoSize = true;
            this.Label.Location = new System.Drawing.Point(0, 4);
            this.Label.Name = "Label";
            this.Label.Size = new System.Drawing.Size(0, 18);
            this.Label.TabIndex = 0;
            this.Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Label.TextID = 0;
            this.Label.TooltipText = "";
            this.Label.TextChanged += new System.EventHandler(this.Label_TextChanged);
            this.Label.SizeChanged += new System.EventHandler(this.Label_SizeChanged);
            this.Label.Click += this.Label_Click;
            // 
            // ComboBox
            // 
            this.ComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox.IsLocalizableItems = true;
            this.ComboBox.Location = new System.Drawing.Point(42, 0);
            this.ComboBox.Name = "ComboBox";
            this.ComboBox.Size = new System.Drawing.Size(140, 21);
            this.ComboBox.TabIndex = 1;
            this.ComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // LabelComboBox
            // 
            this.Controls.Add(this.ComboBox);
            this.Controls.Add(this.panel);
            this.Name = "LabelComboBox";
            this.Size = new System.Drawing.Size(182, 21);
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		#region Events

		private void Label_Click(object sender, EventArgs e)
		{
			ComboBox.Focus();
			ComboBox.DroppedDown = true;
		}

		private void Label_TextChanged(object sender, EventArgs e)
		{
			// This centres the caption vertically in the panel. For example, panel height 21 and
			// label height 18 give y = 3/2 = 1 with integer division.
			this.Label.Location = new Point(0, (panel.Height-Label.Height)/2);
		}

		private void Label_SizeChanged(object sender, EventArgs e)
		{
			// The panel tracks the button's auto-sized width, so a longer caption pushes the left
			// edge of the fill-docked combo box to the right.
			this.panel.Width = Label.Width;
		}

		private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The event is null when nobody has subscribed, so it is checked first.
			if(SelectedIndexChanged != null)
				SelectedIndexChanged(this, EventArgs.Empty);
		}

		public event EventHandler SelectedIndexChanged;

		#endregion Events
	}
}
