/*
 * Abstract attribute carrying a numeric string ID, a code and a default description, with GetValue
 * left to subclasses. Callers may set the public search row, table and date and the Variables
 * list; nothing here initializes them, so Variables stays null until assigned.
 */
using System;
using System.Collections;
using System.Data;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzJokerAttribute.
	/// </summary>
	public abstract class TzJokerAttribute : Attribute
	{
		private int       m_stringID;
		private string    m_code;
		private string    m_description;
		private ArrayList m_alVariables;

		public DataRow SearchDataRow;
		public DataTable SearchDataTable;
		public DateTime SearchDate;

		public TzJokerAttribute(int stringID, string code, string description)
		{
			m_stringID = stringID;
			m_code     = code;
			m_description = description;
		}

		public abstract string GetValue();

		public int StringID			{ get { return m_stringID; } }
		public string Code			{ get { return m_code; } }
		/// <summary>
		/// Built on every read by TzLocalization.CreateText from StringID and the stored
		/// description.
		/// </summary>
		public string Description	{ get { return TzLocalization.CreateText(StringID, m_description);	} }

		public ArrayList Variables
		{
			get { return m_alVariables; }
			set { m_alVariables = value;	}
		}
	}
}
