using System;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using PelvaTor.Features.Transactions;

namespace PelvaTor
{
	/// <summary>
	/// Sammelbuchung: Einstiegspunkte, die die abgeleiteten Masken (Rechnungsmasken) überschreiben, und die Auswahl
	/// von Konto, MWST-Code und Kostenstelle über ihren Code.
	/// </summary>
	public partial class TzCompoundTransactionEditor
	{
		#region Fields

		/// <summary>true: die erste Buchungszeile (Hauptzeile) darf den Betrag 0 haben.</summary>
		protected bool m_AllowZeroFirstPosting;
		/// <summary>true: nach der ersten Zeile sind nur Konten in Leitwährung oder in der Währung der ersten Zeile wählbar.</summary>
		protected bool m_CurrencyFilter;

		#endregion
		#region Properties

		/// <summary>Die Nummernkreise hängen vom Belegdatum ab (beim Verlassen des Datums neu laden).</summary>
		protected virtual bool IsGetNumRangesByDate
		{
			get { return false; }
		}

		#endregion
		#region Hooks

		/// <summary>Der Beleg wird zur Kopie: Belegkopf und Buchungszeilen verlieren ihre Guid (Speichern legt sie neu an).</summary>
		protected virtual void OnResetGuid()
		{
			TransactionInfo.Guid = Guid.Empty;
			foreach (TzDataRow posting in Postings)
			{
				posting.Guid = Guid.Empty;
				posting[TzPostingFilter.transactionFID].Value = Guid.Empty;
			}
		}

		/// <summary>Die Kopie eines gelöschten Belegs ist nicht gelöscht.</summary>
		protected virtual void Undelete()
		{
			TransactionInfo[TzTransactionFilter.isDeleted].Value = false;
		}

		/// <summary>
		/// Beleg aus einer Auswertung: die erste Zeile (oder eine neue) bekommt das Konto und den Text der
		/// Auswertungszeile.
		/// </summary>
		protected virtual void FillFromReport(DradaVel.Account account, string text)
		{
			if (account == null)
				return;

			TzRow row = null;
			if (dg_Postings.Rows.Count > 0)
			{
				row = dg_Postings.Rows[0];
				dg_Postings.SelectedRow = row;
				SelectedRow(row);
				AddButtonState = TzButtonState.Update;
			}
			else
				AddButtonState = TzButtonState.Add;

			if (account.ID > 0)
				SetAccountCode(account.ID);
			else
				SetAccountCode(account.Code);
			if (!string.IsNullOrEmpty(text))
				tb_Text.Text = text;

			AddUpdatePosting(ref row);
		}

		/// <summary>Eine Buchungszeile der Liste wurde übernommen (neu oder geändert).</summary>
		protected virtual void OnPostingChanged(TzRow row)
		{
			edit_Difference.DecimalValue = CalculateDifferency();
			SaveEnabled = AllowSaveEnabled();
		}

		/// <summary>Zeilen wurden aus der Liste gelöscht.</summary>
		protected virtual void OnPostingsRemoved(TzRow[] rows)
		{
			edit_Difference.DecimalValue = CalculateDifferency();
			SaveEnabled = AllowSaveEnabled();
		}

		/// <summary>Die Liste wurde aus den Buchungszeilen rows neu aufgebaut.</summary>
		protected virtual void OnPostingsRecreated(TzDataRow[] rows)
		{
			edit_Difference.DecimalValue = CalculateDifferency();
		}

		/// <summary>Das Konto der Felder schlägt seinen MWST-Code vor.</summary>
		protected virtual void OnSetVatFromAccountChanged(int vatId)
		{
			SetVATCode(vatId);
		}

		/// <summary>Das Konto der Felder schlägt seine Kostenstelle vor.</summary>
		protected virtual void OnSetCCFromAccountChanged(int ccId)
		{
			SetCostCenter(ccId);
		}

		/// <summary>
		/// Das Konto einer Buchung des Buchungsmodells wurde in der Liste geändert: die Buchung übernimmt Konto,
		/// Vorgaben (MWST, Kostenstelle) und die Zeile der Liste wird neu gefüllt.
		/// </summary>
		protected virtual void dg_Postings_AccountChanged(IPosting posting, string accCode)
		{
			if (posting == null)
				return;
			Posting mainPosting = posting as Posting;
			if (mainPosting != null)
			{
				mainPosting.ChangeAccount(accCode);
				mainPosting.ApplyChanges();
			}

			foreach (TzRow row in dg_Postings.Rows)
			{
				if (row.Tag == posting.DataRow)
				{
					FillGridRow(row, posting.DataRow, false);
					OnPostingChanged(row);
					break;
				}
			}
		}

		/// <summary>
		/// Die Verknüpfung des Belegs (Rückbuchung, automatisch erstellter Beleg) hat sich geändert; onlyGUI: nur die
		/// Anzeige nachführen (beim Laden), sonst gilt der Beleg als geändert.
		/// </summary>
		public virtual void LinkChanged(bool isLinked, bool onlyGUI = false)
		{
			if (onlyGUI || IsDataLoading)
				return;
			AllreadyStarted = true;
			SaveEnabled = AllowSaveEnabled();
		}

		#endregion
		#region Methods

		/// <summary>Wählt das Konto über seinen Code.</summary>
		protected void SetAccountCode(string accountCode)
		{
			SetAccountCode(FindIDByCode(be_Account, accountCode));
		}

		/// <summary>Wählt den MWST-Code über seinen Code.</summary>
		protected void SetVATCode(string vatCode)
		{
			SetVATCode(FindIDByCode(be_VATCode, vatCode));
		}

		/// <summary>Wählt die Kostenstelle über ihren Code.</summary>
		protected void SetCostCenter(string costCenterCode)
		{
			SetCostCenter(FindIDByCode(be_CostCenter, costCenterCode));
		}

		/// <summary>MWST-Betrag der Felder neu rechnen.</summary>
		protected void CalculateVATAmount()
		{
			CalculateVATAmount(false);
		}

		/// <summary>Wechselt die Schaltfläche zwischen Hinzufügen und Ändern der gewählten Zeile.</summary>
		protected void SwapAddUpdate()
		{
			AddButtonState = m_ButtonState == TzButtonState.Add ? TzButtonState.Update : TzButtonState.Add;
			OnUpdateStateSet(m_ButtonState == TzButtonState.Update);
		}

		/// <summary>ID der Zeile mit dem Code code in der Auswahl be (-1: keine).</summary>
		private static int FindIDByCode(TableButtonEdit be, string code)
		{
			if (string.IsNullOrEmpty(code) || be.DataTable == null || string.IsNullOrEmpty(be.IDColumn))
				return -1;
			int index = be.FindIndex("code", code.Trim());
			if (index < 0)
				return -1;
			object id = be.DataTable.Rows[index][be.IDColumn];
			return id == null || id is DBNull ? -1 : Convert.ToInt32(id);
		}

		/// <summary>Die Nummernkreise des Belegdatums vom Server holen und den vorgesehenen wählen.</summary>
		protected void RefreshNumRangesByDate()
		{
			if (client == null)
				return;

			DataTable settings = new DataTable("Settings");
			settings.Columns.Add("docDate", typeof(DateTime));
			settings.Columns.Add("docNum", typeof(int));
			settings.Rows.Add(DocumentDate, TransactionInfo[TzTransactionFilter.docNum].IntValue);

			using (TzQuery query = new TzQuery(client, TzCommand.CMD_MD_NUMRANGES_GET_BY_DATE))
			{
				query.DS.Tables.Add(settings);
				using (TzQuery answer = client.ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						TzClient.ShowQueryMessage(answer);
						return;
					}

					DataTable dtSettings = answer.DS.Tables["Settings"];
					DataTable dtNumRange = null;
					foreach (DataTable dt in answer.DS.Tables)
					{
						if (dt != dtSettings)
							dtNumRange = dt;
					}
					be_NumberRange.ImportFromTable(dtNumRange);

					int numRangeFID = dtSettings == null || dtSettings.Rows.Count == 0 || dtSettings.Rows[0]["numRangeFID"] is DBNull
						? -1 : Convert.ToInt32(dtSettings.Rows[0]["numRangeFID"]);
					foreach (TzRow row in be_NumberRange.Items)
					{
						if ((row.Tag as TzDataRow).ID == numRangeFID)
						{
							be_NumberRange.SelectedItem = row;
							break;
						}
					}
				}
			}
		}

		/// <summary>Das Belegdatum wurde verlassen: hängen die Nummernkreise vom Datum ab, werden sie neu geladen.</summary>
		protected override void OnDocDateLeaved()
		{
			base.OnDocDateLeaved();
			if (IsGetNumRangesByDate && !IsDataLoading)
				RefreshNumRangesByDate();
		}

		#endregion
		#region Events

		/// <summary>Differenz buchen: eine Zeile auf dem Konto der Felder gleicht Soll und Haben aus.</summary>
		private void btn_PostDifference_Click(object sender, EventArgs e)
		{
			decimal dif = CalculateDifferency();
			if (dif == 0 || be_Account.SelectedIndex == -1)
				return;

			controlLocker.Lock();
			try
			{
				// Soll-Überhang wird im Haben ausgeglichen; der Betrag ist brutto (inklusive MWST)
				SetDebitCredit(dif < 0);
				SetInclExcl(true);
				edit_Amount.DecimalValue = Math.Abs(dif);
			}
			finally
			{
				controlLocker.Unlock();
			}
			CalculateVATAmount(false);

			TzRow row = null;
			AddButtonState = TzButtonState.Add;
			AddUpdatePosting(ref row);
		}

		#endregion
	}
}
