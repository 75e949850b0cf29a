/*
 * Binds the four columns of the ReportType table to enum members 0 to 3. repLanguageFID and
 * clientFID are joined to the language and client filters under TzRemoveConstraint.Auto.
 */
using System;

namespace IxtaVik
{
    [TzSetupTable( TzTable.ReportType )]
    public enum TzReportTypeFilter
    {
        [TzField( "reportTypeID", TzFieldType.Integer0 )]                                                   reportTypeID,
        [TzField( "footerText", TzFieldType.String )]				   		                                footerText,
        [TzField( "repLanguageFID", TzFieldType.Integer1m )]
        [TzJoin( TzRepLanguageFilter.repLanguageID, TzRemoveConstraint.Auto )]          repLanguageFID,
        [TzField( "clientFID", TzFieldType.Integer1m )]
        [TzJoin( TzClientFilter.clientID, TzRemoveConstraint.Auto )]                    clientFID,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ClientFID = clientFID,
		RepLanguageFID = repLanguageFID,
		/// <summary>
		/// ReportType and ReportTypeFID both equal reportTypeID (0), so converting 0 back to a name
		/// can give any of three spellings.
		/// </summary>
		ReportType = reportTypeID,
		FooterText = footerText,
		ReportTypeFID = reportTypeID,
		#endregion
    }
}
