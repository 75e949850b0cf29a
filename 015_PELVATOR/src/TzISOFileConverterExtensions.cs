/*
 * Checks each row's upper-cased ISO code against converter.ISOValues and maps every unknown code
 * to the suggestion from converter.Import. When an owner is given and unknown codes exist, the
 * user may review the mapping in a dialog, and cancelling either prompt returns an empty
 * dictionary. With no owner, the suggested mapping is returned without review.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace IxtaVik
{
	public static class TzISOFileConverterExtensions
	{
		public static Dictionary<string, string> CheckISOTable(this TzISOFileConverter converter, DataTable dtISO, Form owner)
		{
			Dictionary<string, string> wrongISO = new Dictionary<string, string>();
			Dictionary<string, string> checkISO = new Dictionary<string, string>();
			Dictionary<string, string> nameISO = new Dictionary<string, string>();
			List<string> geoNameList = new List<string>();

			foreach (DataRow dr in dtISO.Rows)
			{
				string isoCode = dr[converter.ISOCodeColumnName].ToString().ToUpper();
				string isoName = dr[converter.NameCodeColumnName].ToString();
				// Only the first name seen for a code is kept for the dialog.
				if (!nameISO.ContainsKey(isoCode))
				{
					nameISO.Add(isoCode, isoName);
				}
				if (!converter.ISOValues.Contains(isoCode))
				{
					// A repeated unknown code overwrites the same key, so each code appears once.
					wrongISO[isoCode] = converter.Import(isoCode, DateTime.MinValue);
					checkISO[isoCode] = converter.Import(isoCode, DateTime.MinValue);
				}
				else
				{
					geoNameList.Add(isoCode);
				}
			}
			if (owner != null && wrongISO.Count > 0)
			{
				if (MessageBox.Show(owner, TzLocalization.CreateToolTipText(510150, "There are invalid ISO codes whould you like to convert them to valid?"), TzLocalization.CreateText(510150, "Invalid ISO code"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
				{
					using (TzFormISOConvertion form = new TzFormISOConvertion(checkISO, converter.ISOValues, nameISO))
					{
						if (form.ShowDialog(owner) == DialogResult.OK)
						{
							// The dialog's values replace the automatic suggestions entirely.
							wrongISO = form.ConverionValues;
							return wrongISO;
						}

						wrongISO.Clear();
					}
				}
				else
				{
					wrongISO.Clear();
				}
			}
			return wrongISO;
		}
	}
}
