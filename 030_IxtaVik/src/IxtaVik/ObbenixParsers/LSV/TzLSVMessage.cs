/*
 * Holds four message lines; each getter trims its stored text and passes it to
 * TzLSVPlusRecord.GetStrFixLen with length 35 and TzLSVConstants.SPACE, and ToString joins the
 * four results.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Class to add all neccessary for LSV messages
    /// </summary>
    public class TzLSVMessage
    {
        #region Attributes

        private string m_message1;
        private string m_message2;
        private string m_message3;
        private string m_message4;

        #endregion

        #region Constructor

        /// <summary>
        /// Starting each field at string.Empty lets the getters call Trim on unset lines; a line
        /// later set to null makes its getter throw NullReferenceException.
        /// </summary>
        public TzLSVMessage()
        {
            m_message1 = string.Empty;
            m_message2 = string.Empty;
            m_message3 = string.Empty;
            m_message4 = string.Empty;
        }

        #endregion
        #region Properties

        public string Message1
        {
            // The value is stored as set and formatted only on read, so outer spaces never reach
            // GetStrFixLen.
            get { return TzLSVPlusRecord.GetStrFixLen(m_message1.Trim(), 35, TzLSVConstants.SPACE, false); }
            set { m_message1 = value; }
        }

        public string Message2
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_message2.Trim(), 35, TzLSVConstants.SPACE, false); }
            set { m_message2 = value; }
        }

        public string Message3
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_message3.Trim(), 35, TzLSVConstants.SPACE, false); }
            set { m_message3 = value; }
        }

        public string Message4
        {
            get { return TzLSVPlusRecord.GetStrFixLen(m_message4.Trim(), 35, TzLSVConstants.SPACE, false); }
            set { m_message4 = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Exports all messages
        /// </summary>
        /// <returns>Concatenated string</returns>
        public override string ToString()
        {
            // Lines are joined in order 1 to 4 with no separator, so only position marks each
            // line.
            return this.Message1 + this.Message2 + this.Message3 + this.Message4;
        }
        #endregion
    }
}
