/*
 * Starting balance report using the base chart behaviour with RespectToBalanceCF on, plus a filter
 * preset to the client's balance account area.
 */
using System.Data;
using IxtaVik;

namespace JalraRex
{
	internal class TzGLStartingBalanceReport : TzGLCOABaseReport
	{
		internal override TzReportType Type => TzReportType.StartingBalanceReport;

		protected override bool RespectToBalanceCF => true;


		internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
		{
			TzCommandError tccRes = base.GetFilter(TZ_CI, dtFilter);
			if (tccRes != TzCommandError.OK)
				return tccRes;

			TzDBManager Sel = new TzDBManager(TZ_CI, false);
			TzDataTable dtAccAreas = null;
			
			//Get Default BalanceSheet
			Sel.Table = TzTable.AccAreas;
			Sel.SelFlt = Sel.SelFlt.Empty | TzAccountAreaFilter.AccAreaID;
			// ein Kennzeichen der Eröffnungsbilanz hat der Kontenbereich in diesem Schema nicht: der Bereich der Bilanz
			Sel.Criteria.Add(TzAccountAreaFilter.balanceOrNominal, TzSQLOperator.Equal, true);
			Sel.Criteria.Add(TzAccountAreaFilter.COAFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			tccRes = Sel.dbSelect(out dtAccAreas);
			if (tccRes != TzCommandError.OK)
				return tccRes;
			
			// Only the first matching area's key is stored; when none is found, accAreaFID keeps
			// the value from the base filter.
			if(dtAccAreas.Rows.Count > 0)
				FilterRow["accAreaFID"] = dtAccAreas.Rows[0].PKey.IntValue;
			return TzCommandError.OK;
		}
	}
}
