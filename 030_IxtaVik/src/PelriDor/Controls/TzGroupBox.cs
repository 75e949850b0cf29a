/*
 * A group box takes its caption from a localization string object that is created with ID 0 and
 * the current Text. When the LocalizeString event arrives, the delivered text is written to Text,
 * and the write is posted with BeginInvoke when the call comes from a non-UI thread.
 * UpdateBoundsRequired answers with the screen strip at the top of the box. TextID reads and
 * writes the localization ID. Disposal unhooks both handlers and then disposes the localization
 * object, tooltip and components.
 */
using System.ComponentModel;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
    public class TzGroupBox : GroupBox
    {
        private System.ComponentModel.Container components = null;
        private ToolTip tooltip;
        /// <summary>
        /// This holds a value only between InitControl and DoneControl; DoneControl sets it to null
        /// and TextID does not check for that.
        /// </summary>
        TzLocalizationString m_Text;

        public int TextID
        {
            get { return m_Text.LocalizationID; }
            set { m_Text.LocalizationID = value; }
        }
        /// <summary>
        /// This hides the base property, and the setter ignores the value and always stores
        /// Standard.
        /// </summary>
        public new System.Windows.Forms.FlatStyle FlatStyle
        {
            get { return base.FlatStyle; }
            set { base.FlatStyle = System.Windows.Forms.FlatStyle.Standard; }
        }
        public TzGroupBox()
        {
            InitControl();
        }
        private void InitControl()
        {
            InitializeComponent();

            tooltip = new ToolTip();

            m_Text = new TzLocalizationString(0, this.Text, this);
            m_Text.LocalizeString += new TzLocalizeStringEventHandler(Text_LocalizeString);
            m_Text.UpdateBoundsRequired += new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);
        }
        private void DoneControl()
        {
            if (tooltip != null)
            {
                tooltip.Dispose();
                tooltip = null;
            }

            if (m_Text != null)
            {
                // A new delegate with the same target and method compares equal to the subscribed
                // one, so this removal works.
                m_Text.LocalizeString -= new TzLocalizeStringEventHandler(Text_LocalizeString);
                m_Text.UpdateBoundsRequired -= new TzLocalizeStringEventHandler(Text_UpdateBoundsRequired);

                m_Text.Dispose();
                m_Text = null;
            }

            if (components != null)
            {
                components.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DoneControl();
            }

            base.Dispose(disposing);
        }

        #region Text localization

        void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
        {
            // BeginInvoke is asynchronous, so Text is assigned later on the UI thread while this
            // handler returns at once.
            if (this.InvokeRequired)
                this.BeginInvoke((MethodInvoker)delegate()
                {
                    this.Text = args.Text;
                });
            else
                this.Text = args.Text;
        }
        void Text_UpdateBoundsRequired(object sender, TzLocalizeEventArgs args)
        {
            // The bounds start at the box's top-left corner in screen coordinates, span its width
            // and have a fixed height of 10. For example, a box at screen (100,200) that is 300
            // wide gives Rectangle(100,200,300,10).
            args.Bounds = new System.Drawing.Rectangle(this.PointToScreen(System.Drawing.Point.Empty), new System.Drawing.Size(this.Width, 10));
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
            // TzGroupBox
            // 

        }
        #endregion
    }
}
