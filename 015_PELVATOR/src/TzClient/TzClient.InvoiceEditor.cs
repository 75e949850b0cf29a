#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Rechnungsmaske (TzInvoiceTransactionEditor): die Zahlungswege einer Partei für die Auswahl der Zahlungsverbindung.
	/// </summary>
	public partial class TzClient
	{
		#region Pay methods

		/// <summary>
		/// Liest die Zahlungswege der Partei partyID in der Rolle personRole (Debitor/Kreditor) vom Server
		/// (CMD_PAYMETHODS_GET, Tabelle PayMethod mit partyFID, personRoleFID, withAddons und dem Belegdatum docDate).
		/// payMethodFID: der gewünschte Zahlungsweg; gibt es ihn nicht, der Vorgabe-Zahlungsweg (isDefault), sonst der
		/// erste. false: Fehler des Servers (Fehlerdialog) oder die Partei partyName hat keinen Zahlungsweg (Meldung).
		/// </summary>
		public bool GetPayMethods(DateTime date, int partyID, TzPersonRole personRole, string partyName,
			out DataTable payMethods, ref int payMethodFID)
		{
			payMethods = null;
			if (partyID <= 0)
				return false;

			using (TzQuery query = new TzQuery(this, TzCommand.CMD_PAYMETHODS_GET))
			{
				DataTable table = query.DS.Tables.Add("PayMethod");
				table.Columns.Add("partyFID", typeof(int));
				table.Columns.Add("personRoleFID", typeof(int));
				table.Columns.Add("withAddons", typeof(bool));
				table.Columns.Add("docDate", typeof(DateTime));
				table.Rows.Add(partyID, (int)personRole, false, date.Date);
				using (TzQuery result = ProcessQuery(query))
				{
					if (result.Result != TzCommandError.OK)
					{
						ShowQueryMessage(result);
						return false;
					}
					DataTable answer = result.DS.Tables["PayMethod"];
					if (answer != null)
						payMethods = answer.Copy();
				}
			}

			if (payMethods == null || payMethods.Rows.Count == 0 || !payMethods.Columns.Contains("payMethodID"))
			{
				string text = "ID_PARTY_HAS_NO_PAYMETHOD".LocalizeDef("The party {0} has no transaction method.");
				MessageBox.Show(string.Format(text, partyName), TzLocalization.CreateText(29300, "Transaction Methods"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// gewünschter Zahlungsweg, sonst der Vorgabe-Zahlungsweg, sonst der erste
			int defaultID = -1;
			foreach (DataRow row in payMethods.Rows)
			{
				int id = Convert.ToInt32(row["payMethodID"]);
				if (id == payMethodFID)
					return true;
				if (defaultID == -1 && payMethods.Columns.Contains("isDefault") && !row.IsNull("isDefault") && Convert.ToBoolean(row["isDefault"]))
					defaultID = id;
			}
			payMethodFID = defaultID != -1 ? defaultID : Convert.ToInt32(payMethods.Rows[0]["payMethodID"]);
			return true;
		}

		#endregion
	}
}
