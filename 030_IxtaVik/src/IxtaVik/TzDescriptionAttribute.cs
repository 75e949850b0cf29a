/*
 * Attribute carrying a description text and a required state, both read-only after construction;
 * the text-only constructor uses TzRequieredState.none.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzDescriptionAttribute.
	/// </summary>
	public class TzDescriptionAttribute : Attribute
	{
		private TzRequieredState m_state;
		/// <summary>
		/// The empty-string initializer is always overwritten by the constructors, so a null text
		/// argument leaves Text null.
		/// </summary>
		private string m_text = string.Empty;

		public TzDescriptionAttribute (string text, TzRequieredState state)
		{
			m_text = text;
			m_state = state;
		}

		public TzDescriptionAttribute (string text)
		{
			m_text = text;
			m_state = TzRequieredState.none;
		}

		public string Text { get { return m_text; } }
		public TzRequieredState RequieredState { get { return m_state; } }
	}
}
