/*
 * Records TzLogItem entries by appending them to a text file. ShowError also shows each entry in a
 * message box first, unless silent mode is on. If appending fails, the entry and the file
 * exception are written to the Windows event log under the configured source. If that also fails,
 * the event log exception's message is shown in a message box. Every overload turns its input into
 * a TzLogItem and ends in WriteLog(TzLogItem).
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace IxtaVik
{
    public class TzLogManager
    {
        #region Public Interface
        // --------------------------------------------------------------------
        public TzLogManager(string fileName, string source, Form ownerForm, bool silent)
        {
            // ownerForm is not stored, so dialogs opened by ShowError have no owner window.
            m_logFileName = fileName;
            m_source = source;
            m_silentMode = silent;
        }

        // --------------------------------------------------------------------
        public void WriteLog(TzLogItem item)
        {
            try
            {
                // Each call appends one entry followed by a line break, and AppendAllText creates
                // the file if it does not exist.
                File.AppendAllText(m_logFileName, item.ToString() + Environment.NewLine, Encoding.Default);
            }
            catch (Exception ex)
            {
                try
                {
                    // Writes the entry itself first, then a second entry holding the exception
                    // that stopped the file write.
                    EventLog.WriteEntry(m_source, item.ToString(), EventLogEntryType.Error);
                    EventLog.WriteEntry(m_source,
                        "Can't save log file" + Environment.NewLine +
                        ex.ToString(), EventLogEntryType.Error);
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
        }

        public void WriteLog(TzCommandError err)
        {
            this.WriteLog(new TzLogItem(err));
        }

        // --------------------------------------------------------------------
        public void ShowError(TzLogItem item)
        {
            // The modal dialog comes before the write, so the entry reaches the file only after
            // the user closes the box.
            if (!m_silentMode)
            {
                item.ShowMessage(null);
            }
            this.WriteLog(item);
        }

        public void ShowError(TzCommandError err)
        {
            ShowError(new TzLogItem(err));
        }

        public void ShowError(string errorMessage)
        {
            ShowError(new TzLogItem(errorMessage));
        }

        public void ShowError(string errorMessage, string errorCaption)
        {
            ShowError(new TzLogItem(errorMessage, errorCaption));
        }
        // --------------------------------------------------------------------
        #endregion

        #region Private Part
        // --------------------------------------------------------------------
        private bool m_silentMode;
        private string m_logFileName = string.Empty;
        // --------------------------------------------------------------------
        private string m_source = string.Empty;
        #endregion
    }
}
