/*
 * Describes a localizable element with an ID, text, tooltip and bounds rectangle. Its previous and
 * next links point at other ITzLocalization instances, and it offers Localize, Bind and Unbind.
 */
using System.Drawing;

namespace IxtaVik
{
	/// <summary>
	/// Interface ITzLocalization description.
	/// </summary>
	public interface ITzLocalization
	{
		int LocalizationID { get; set; }
		string Text { get; set; }
		string ToolTipText { get; set; }
		Rectangle LocalizationBounds { get; }
		ITzLocalization LinkPrev { get; set; }
		ITzLocalization LinkNext { get; set; }

		void Localize(string Text, string ToolTipText);
		void Bind();
		void Unbind();
	}
}
