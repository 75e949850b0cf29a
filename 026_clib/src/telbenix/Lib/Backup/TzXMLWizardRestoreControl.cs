/*
 * Defines a restore wizard control named at construction, and a folder entry holding a path and
 * date whose display text depends on two flags.
 */
using System;
using System.Windows.Forms;
using System.IO;
using IxtaVik;
using PelriDor;

namespace TelbeNix
{
    public class TzXMLWizardRestoreControl : TzXMLWizardControl
    {
        public TzXMLWizardRestoreControl() : base()
        {
            Name = "xml_Restore";
        }
    }

    public class TzDateFolder
    {
        private string m_name;
        private DateTime m_date;
        private bool m_showDate;
        private bool m_isDate;

        public TzDateFolder(string name, DateTime date, bool showDate, bool isDate)
        {
            m_name = name;
            m_date = date;
            m_showDate = showDate;
            m_isDate = isDate;
        }

        /// <summary>
        /// Any time-of-day part of the stored value is dropped.
        /// </summary>
        public DateTime Date { get { return m_date.Date; } }

        public override string ToString()
        {
            // Both flags must be true to show the short date; otherwise only the last path segment
            // is shown.
            if (!m_showDate || !m_isDate) return Path.GetFileName(m_name);
            return m_date.ToShortDateString();
        }

        public string Name { get { return m_name; } }
    }
}
