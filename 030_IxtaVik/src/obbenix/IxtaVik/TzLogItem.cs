/*
 * Builds one log entry, either from a TzCommandError, whose message, caption and icon come from
 * TzErrorProvider, or from plain message and caption text shown with the information icon. Every
 * constructor goes through Init, which stamps the current local time. ToString formats the entry
 * as text for a log, and ShowMessage displays it in a modal message box.
 */
using System;
using System.Windows.Forms;

namespace IxtaVik
{
    public class TzLogItem
    {
        #region Public Interface
        // --------------------------------------------------------------------
        public TzLogItem(string errorMessage, string logCaption)
        {
            this.Init(null, errorMessage, logCaption);
        }

        /// <summary>
        /// The only constructor that can turn off the timestamp prefix; every other one keeps
        /// m_withDate true.
        /// </summary>
        public TzLogItem(string logMessage, string logCaption, bool withDate)
        {
            this.Init(null, logMessage, logCaption);
            m_withDate = withDate;
        }

        public TzLogItem(string logMessage)
        {
            this.Init(null, logMessage, null);
        }

        public TzLogItem(TzCommandError err)
        {
            // The empty strings are ignored, because Init takes both message and caption from the
            // error.
            this.Init(err, string.Empty, string.Empty);
        }

        private void Init(TzCommandError? err, string logMessage, string logCaption)
        {
            m_date = DateTime.Now;

            //Error
            m_err = err;
            if (err != null)
            {
                m_logMessage = TzErrorProvider.ErrorMessage(m_err.Value);
                // Error entries reuse the error message text as their caption.
                m_logCaption = m_logMessage;
                m_icon = TzErrorProvider.Icon(m_err.Value);
            }
            else
            {
                m_logMessage = logMessage;
                m_logCaption = logCaption;
                m_icon = MessageBoxIcon.Information;
            }

            // A null caption, as passed by the single-string constructor, falls back to the
            // localized Information level text. An empty caption is kept as it is.
            if (m_logCaption == null)
            {
                m_logCaption = TzLocalization.GetEnumText(TzErrorLevel.Information, false);
            }
        }

        // --------------------------------------------------------------------
        public override string ToString()
        {
            // With the date on, this produces "<time>: Caption", a line break, then the message.
            // Without it, the caption starts the string.
            return ((m_withDate ? (m_date.ToString() + ": ") : string.Empty) + m_logCaption
                + Environment.NewLine + m_logMessage);
        }
        // --------------------------------------------------------------------
        public void ShowMessage(Form ownerForm)
        {
            MessageBox.Show(ownerForm, m_logMessage, m_logCaption, MessageBoxButtons.OK, m_icon);
        }

        // --------------------------------------------------------------------
        #endregion

        #region Private Part
        // --------------------------------------------------------------------
        private DateTime m_date;

        // --------------------------------------------------------------------
        private string m_logMessage;
        private string m_logCaption;
        private TzCommandError? m_err;
        private MessageBoxIcon m_icon;

        /// <summary>
        /// Defaults to true, so entries carry a timestamp unless the three-argument constructor
        /// says otherwise.
        /// </summary>
        private bool m_withDate = true;
        // --------------------------------------------------------------------
        #endregion
    }
}
