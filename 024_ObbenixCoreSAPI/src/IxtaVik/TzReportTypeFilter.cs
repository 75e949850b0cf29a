/*
 * Maps ReportType table columns to field names and types; repLanguageFID and clientFID each also
 * carry a TzJoin to the key column they reference.
 */
using System;

using KOR;

namespace IxtaVik
{
	//**********************************************************
	[TzSetupTable(TzTable.ReportType)]
	public enum TzReportTypeFilter
	{
		[TzField("reportTypeID", TzFieldType.Integer0)]
		reportTypeID,

		[TzField("footerText", TzFieldType.String)]
		footerText,

		[TzJoin(TzRepLanguageFilter.repLanguageID, TzRemoveConstraint.Auto)]
		[TzField("repLanguageFID", TzFieldType.Integer1m)]
		repLanguageFID,

		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzField("clientFID", TzFieldType.Integer1m)]
		clientFID
	}
}
