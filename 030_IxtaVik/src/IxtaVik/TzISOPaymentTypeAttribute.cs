/*
 * Attribute holding one text value, returned through Text; a null argument replaces the empty
 * default.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzISOPaymentTypeAttribute.
	/// </summary>
	public class TzISOPaymentTypeAttribute : Attribute
	{
		private string m_text = string.Empty;

		public TzISOPaymentTypeAttribute (string text)
		{
			m_text = text;
		}

		public string Text { get { return m_text; } }
	}
}
