/*
 * A label keeps its localized text and tooltip text in one localization string object. The
 * constructor calls the virtual InitControl, which turns off AutoSize, turns on AutoEllipsis and
 * hooks the localization events. LocalizeString assigns the delivered text straight to Text.
 * UpdateBoundsRequired reports the whole label in screen coordinates. The tooltip is set from
 * ToolTipText on mouse enter and cleared on leave, and disposal unhooks the events and frees
 * everything.
 */
using System;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	public class TzLabel : System.Windows.Forms.Label
	{
        private System.ComponentModel.Container components = null;
        protected ToolTip tooltip;
        protected TzLocalizationString m_Text;

        /// <summary>
        /// These two properties proxy to m_Text, so they can be used only until DoneControl sets it
        /// to null.
        /// </summary>
        public string TooltipText
        {
            get { return m_Text.ToolTipText; }
            set { m_Text.ToolTipText = value; }
        }
        public int TextID
        {
            get { return m_Text.LocalizationID; }
            set { m_Text.LocalizationID = value; }
        }
        public TzLabel()
        {
            // Overrides of InitControl or Text_LocalizeString in a subclass run here, before the
            // subclass constructor body.
            InitControl();
        }
        protected virtual void InitControl()
        {
            InitializeComponent();

            tooltip = new ToolTip();

            // With AutoSize off, translations of different lengths keep the label's size, and
            // AutoEllipsis cuts any overflow with "...".
            this.AutoSize = false;
            this.AutoEllipsis = true;

            m_Text = new TzLocalizationString(0, this.Text, this);
            m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
            m_Text.UpdateBoundsRequired += new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
        }
        protected virtual void DoneControl()
        {
            if (tooltip != null)
            {
                tooltip.Dispose();
                tooltip = null;
            }

            if (m_Text != null)
            {
                m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
                m_Text.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);

                m_Text.Dispose();
                m_Text = null;
            }

            if (components != null)
            {
                components.Dispose();
                // Setting the field to null lets a repeated DoneControl skip this block.
                components = null;
            }
        }
        public void SetTooltip(string text)
        {
            tooltip.SetToolTip(this, text);
        }
        public void DelTooltip()
        {
            // RemoveAll drops every tooltip held by this ToolTip instance, and here that is only
            // the label's own.
            tooltip.RemoveAll();
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            SetTooltip(m_Text.ToolTipText);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            DelTooltip();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DoneControl();
            }
        
            base.Dispose( disposing );
        }

        #region Text localization

        protected virtual void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
        {
            // This is virtual so subclasses can change how the localized text is shown.
            this.Text = args.Text;
        }
        void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
        {
            // Unlike the group box, the label reports its full size.
            args.Bounds = new System.Drawing.Rectangle(this.PointToScreen(System.Drawing.Point.Empty), this.Size);
        }

        #endregion Text localization

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // 
            // TzLabel
            // 

        }
        #endregion
    }
}
