using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;
using DradaVel;

namespace PelvaTor
{
	/// <summary>
	/// Listen des Mandanten als eigene Kopie (der REST-Server IxvaLia gibt sie weiter, ohne den Zwischenspeicher des
	/// Managers zu teilen) und die Rechte einer Benutzergruppe.
	/// </summary>
	public partial class TzClientManager
	{
		#region Listen als Kopie

		/// <summary>
		/// Lädt die MWST-Codes (wie LoadVATCodes) und gibt sie als eigene Liste zurück
		/// </summary>
		public TzCommandError LoadVATCodes(out List<VAT> vatList)
		{
			TzCommandError result = LoadVATCodes();
			lock (((System.Collections.ICollection)this.vatList).SyncRoot)
				vatList = new List<VAT>(this.vatList);
			return result;
		}

		/// <summary>
		/// Lädt die Nummernkreise (wie LoadNumRanges) und gibt sie als eigene Liste zurück
		/// </summary>
		public TzCommandError LoadNumRanges(out List<NumRange> numRangeList)
		{
			TzCommandError result = LoadNumRanges();
			lock (((System.Collections.ICollection)this.numRangeList).SyncRoot)
				numRangeList = new List<NumRange>(this.numRangeList);
			return result;
		}

		/// <summary>
		/// Lädt die Währungen mit ihren Tageskursen (wie LoadCurrencies) und gibt sie als eigene Liste zurück
		/// </summary>
		public TzCommandError LoadCurrencies(out List<Currency> currencyList)
		{
			TzCommandError result = LoadCurrencies();
			lock (((System.Collections.ICollection)this.currencyList).SyncRoot)
				currencyList = new List<Currency>(this.currencyList);
			return result;
		}

		/// <summary>
		/// Lädt die Kostenstellen und Projekte (wie LoadCostCenters) und gibt sie als eigene Liste zurück
		/// </summary>
		public TzCommandError LoadCostCenters(out List<CostCenter> costCenterList)
		{
			TzCommandError result = LoadCostCenters();
			lock (((System.Collections.ICollection)this.costCenterList).SyncRoot)
				costCenterList = new List<CostCenter>(this.costCenterList);
			return result;
		}

		#endregion

		#region Benutzergruppe

		/// <summary>
		/// Rechte der Benutzergruppe mit diesem Namen (aus ihrem Feld sar); lädt Benutzer und Gruppen neu
		/// </summary>
		public TzCommandError GetUserGroup(string name, out SaR sars)
		{
			sars = null;
			TzCommandError result = LoadUserAccounts();
			if (result != TzCommandError.OK)
				return result;

			UserGroup group = this.userGroupList.FirstOrDefault(g => string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
			if (group == null)
				return TzCommandError.SAR_USER_GROUP_NOT_EXIST;

			sars = new SaR(group[TzUserGroupFilter.sar].StringValue);
			return TzCommandError.OK;
		}

		#endregion
	}
}
