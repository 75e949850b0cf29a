#region Using directives

using System;
using IxtaVik;

#endregion

namespace PelvaTor.Action.GeneralLedger
{
	/// <summary>
	/// Angaben einer Bewertungsbuchung (Tag der Buchung, TzValuationFCAccountsNavPane.GetPostings): zu einer Buchung
	/// mit Rückbuchung die Rückbuchung (am Tag nach der Bewertung), zu einer Rückbuchung die Buchung, die sie aufhebt.
	/// </summary>
	public class TzValuationPostingInfo
	{
		/// <summary>Die Buchung, die diese Rückbuchung aufhebt (null: keine Rückbuchung).</summary>
		public TzPostingDataRow ParentPosting { get; private set; }

		/// <summary>Die Rückbuchung dieser Buchung (null: ohne Rückbuchung).</summary>
		public TzPostingDataRow BackPosting { get; private set; }

		/// <summary>Die Buchung ist eine Rückbuchung.</summary>
		public bool IsBackPosting
		{
			get { return ParentPosting != null; }
		}

		/// <summary>Zur Buchung gehört eine Rückbuchung.</summary>
		public bool HasBackPosting
		{
			get { return BackPosting != null; }
		}

		public TzValuationPostingInfo(TzPostingDataRow parentPosting, TzPostingDataRow backPosting)
		{
			ParentPosting = parentPosting;
			BackPosting = backPosting;
		}
	}
}
