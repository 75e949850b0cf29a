/*
 * Attribute holding a localization ID, text, tooltip, optional prefix and string ID, and a sort
 * category defaulting to NoCategory.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzLocalizationAttribute.
	/// </summary>
	public class TzLocalizationAttribute : Attribute
	{
		public readonly int LocalizationID;

		public readonly string Prefix;
		public readonly string ID;

		public readonly string Text = string.Empty;
		public readonly string ToolTip = string.Empty;
		public readonly TzSortCategory SortCategory = TzSortCategory.NoCategory;

		public TzLocalizationAttribute(string text = null, string toolTip = null, string prefix = null, string id = null)
		{
			this.LocalizationID = 0;
			this.Text = text;
			// A prefix gets an underscore appended, e.g. "Inv" becomes "Inv_"; a null or empty
			// prefix gives a null Prefix.
			this.Prefix = string.IsNullOrEmpty(prefix) ? null : (prefix + "_");

			if (!string.IsNullOrEmpty(id))
			{
				this.ID = id;
				// A string ID replaces the given text with its localized text.
				Text = TzLocalization.Localize(id);
			}

			// Runs after the localization step, so a missing tooltip falls back to the localized
			// text rather than the raw argument.
			this.ToolTip = toolTip ?? Text;
		}

		public TzLocalizationAttribute(int stringID, string text, string toolTip = null)
		{
			// No prefix or string ID here; both stay null.
			LocalizationID = stringID;

			Text = text;
			ToolTip = toolTip ?? Text;
		}

		public TzLocalizationAttribute(int stringID, string text, TzSortCategory sortCategory)
			: this(stringID, text)
		{
			SortCategory = sortCategory;
		}
	}
}
