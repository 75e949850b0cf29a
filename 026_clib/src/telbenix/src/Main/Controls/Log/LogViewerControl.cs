/*
 * Shows a log and its archives in a read-only rich text box, fetching all content through an
 * ILogRetreiver. ShowLog resets the view, loads the log's sorted archive list and shows the main
 * log as page 0. Each time the user scrolls to the top, one more archive page is inserted above
 * the text already shown. The shared scrollLock keeps the control's own scrolling from loading
 * pages by accident.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using PelriDor;
using System.IO;

namespace IxtaVik
{
    public partial class LogViewerControl : UserControl
    {
        ILogRetreiver _logRetreiver;
        /// <summary>
        /// While locked, tb_Content_ScrolledToTop returns at once, so scrolling done by the code
        /// does not load another page.
        /// </summary>
        TzEventLocker scrollLock = new TzEventLocker();
        List<LogInfo> _archives;
        LogInfo _currentLog;
        /// <summary>
        /// Page 0 is _currentLog; page n is _archives[n - 1].
        /// </summary>
        int _currentPage = 0;

        public LogViewerControl()
            : this(new LocalLogRetreiver(TzTypesSettings.LogDirectory))
        {
        }
        public LogViewerControl(ILogRetreiver logRetreiver)
        {
            _logRetreiver = logRetreiver;
            this.InitializeComponent();
            this.chb_WordWrap.Checked = this.tb_Content.WordWrap;

            this.chb_WordWrap.TextID = 308012; // Wordwrap
            this.btn_Clear.TextID = 308013; // Clear Log
            this.btn_SaveAs.TextID = 308014; // Save as
        }

        public LogInfo[] GetLogInfos()
        {
            return _logRetreiver.GetExistingLogs().Where(l => l.Visible).ToArray();
        }

        public void ShowLog(LogInfo logInfo)
        {
            // Moving the caret to the top would raise ScrolledToTop; the lock makes that event do
            // nothing here.
            scrollLock.Lock();
            this.tb_Content.SelectionStart = 0;
            this.tb_Content.ScrollToCaret();
            scrollLock.Unlock();

            _currentPage = 0;
            _currentLog = logInfo;
            if (_currentLog != null)
            {
                _archives = new List<LogInfo>(_logRetreiver.GetLogArchives(logInfo));
                // The sort decides which archive appears first as the user scrolls up.
                _archives.Sort();
            }
            AddPage(0);
        }

        private void AddPage(int pageNum)
        {
            LogInfo logToShow;
            if (pageNum > 0)
            {
                if (_archives == null || _archives.Count == 0 || pageNum > _archives.Count)
                {
                    return;
                }
                _currentPage = pageNum;
                logToShow = _archives[_currentPage - 1];
            }
            else
            {
                _currentPage = 0;
                logToShow = _currentLog;
                // Only page 0 starts from an empty box; archive pages keep the text already shown.
                this.tb_Content.Text = string.Empty;
            }
            string content = logToShow == null ? string.Empty : _logRetreiver.GetLogContent(logToShow);
            int oldPos = this.tb_Content.SelectionStart;
            int oldScroll = this.tb_Content.ScrollPosition;

            this.tb_Content.SelectionStart = 0;
            this.tb_Content.SelectionLength = 0;
            if (string.IsNullOrEmpty(content))
            {
                this.tb_Content.Clear();
            }
            else
            {
                // The selection is at position 0, so the page is prepended above the older text.
                this.tb_Content.SelectedText = content;
            }
            // For a 500-character page the caret lands at 500, leaving the view at the seam
            // between the new page and the text below it.
            this.tb_Content.SelectionStart = content.Length;
            this.tb_Content.ScrollToCaret();
        }

        private void btn_Clear_Click(object sender, EventArgs e)
        {
            if (_currentLog != null)
            {
                _logRetreiver.ClearLog(_currentLog);
                // Reloads from page 0 so the box shows the cleared log.
                this.ShowLog(_currentLog);
            }
        }

        private void btn_SaveAs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                if (_currentLog != null)
                    sfd.FileName = Path.GetFileName(_currentLog.FileName);
                sfd.Filter = "log|*.log";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    using (StreamWriter sw = new StreamWriter(sfd.FileName, false, Encoding.UTF8))
                    {
                        // Writes every loaded page as shown, in UTF-8, overwriting the chosen
                        // file.
                        sw.Write(this.tb_Content.Text);
                    }
                }
            }
        }

        private void chb_WordWrap_CheckedChanged(object sender, EventArgs e)
        {
            this.tb_Content.WordWrap = this.chb_WordWrap.Checked;
        }

        private void tb_Content_ScrolledToTop(object sender, EventArgs e)
        {
            if (scrollLock.Locked)
                return;
            scrollLock.Lock();
            // The pre-increment moves _currentPage forward first, so each scroll to the top asks
            // for the next archive.
            this.AddPage(++this._currentPage);
            scrollLock.Unlock();
        }
    }
}
