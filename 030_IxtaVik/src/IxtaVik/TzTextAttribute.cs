using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzTextAttribute.
	/// </summary>
	public class TzTextAttribute : Attribute
	{
		private string m_text = string.Empty;

		public TzTextAttribute (string text)
		{
			m_text = text;
		}

		public string Text { get { return m_text; } }
	}
}
