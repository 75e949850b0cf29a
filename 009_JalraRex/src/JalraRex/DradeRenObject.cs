/*
 * Loads one database's report languages and its reports that have a display name, using the
 * client's SQL helper, and can narrow the language list to one name. Both lists stay null until
 * GetReportData succeeds, so call it before SetRepLanguage. The helper is re-initialised only when
 * its DBID differs from this database's ID, ignoring case. A failure in either of the first two
 * queries returns before the lists are replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxtaVik;

namespace JalraRex
{

	//-----------------------------------------------------------------------------

	public class DradeRenObject
	{
		//------------------------------------

		public	DradeRen DB { get; }

        public List<TzDataRow> reportLanguages { get; private set; }
		public List<TzDataRow> reports { get; private set; }

		/// <summary>
		/// Every TzReportType value except 0 and Int32.MaxValue, as ints, for the report query's
		/// InList criterion.
		/// </summary>
		static readonly int[] _reportTypes = Enum.GetValues(typeof(TzReportType)).Cast<TzReportType>().Except(new TzReportType[] { (TzReportType)Int32.MaxValue, 0 }).Select(e => (int)e).ToArray();

		public	string ID { get { return (DB.ID); } }


		//---

		public DradeRenObject(DradeRen db)
		{
			DB = db;
		}

		public TzCommandError GetReportData(TzNetClient TZ_CI)
		{
			TzCommandError commandErrors;
			TzSQLHelper sqlh = TZ_CI.sqlHelper;

			// If re-initialisation fails, its error is returned before any query runs.
			if (!(sqlh.DBID.EqualNoCase(this.ID)))
			{
				commandErrors = sqlh.InitSQL(DB);
				if (commandErrors != TzCommandError.NoError)
					return (commandErrors);
			}

			TzDBManager dbm = sqlh.DBM;
			dbm.Table	= TzTable.RepLanguage;
			dbm.SelFlt	= dbm.SelFlt.All;
			TzDataTable dtRepLanguages;
			commandErrors = dbm.dbSelect(out dtRepLanguages);
			if (commandErrors != TzCommandError.NoError)
				return (commandErrors);

			dbm.Table	= TzTable.Report;
			dbm.SelFlt	= dbm.SelFlt.Empty
				| TzReportFilter.ID
				| TzReportFilter.ReportType
				;
			dbm.FrnFlt = dbm.FrnFlt.Empty
				| TzReportFrnFilter.DefaultRepLanguage
				| TzReportFrnFilter.DisplayName
				| TzReportFrnFilter.Last
				;
			dbm.Criteria		.Add(TzReportFilter.ReportType, TzSQLOperator.InList, _reportTypes, true);
			// Reports are also limited to rows whose LCID and UseLCID both equal -1.
			dbm.Criteria		.Add(TzReportFilter.LCID, TzSQLOperator.Equal, -1, true);
			dbm.Criteria		.Add(TzReportFilter.UseLCID, TzSQLOperator.Equal, -1, true);
			TzDataTable dtRepInfos;
			commandErrors = dbm.dbSelect(out dtRepInfos);
			if (commandErrors != TzCommandError.NoError)
				return (commandErrors);

			reportLanguages = dtRepLanguages.Rows.Select(r => r).ToList();
			// Reports whose display name is empty or whitespace are dropped.
			reports = dtRepInfos.Rows.Where(r => (!string.IsNullOrWhiteSpace(r[TzReportFrnFilter.DisplayName].StringTrimValue))).Select(r => r).ToList();

			dbm.Table = TzTable.DBInfo;
			dbm.SelFlt = dbm.SelFlt.Empty
				| TzDBInfoFilter.ClientLanguage
				| TzDBInfoFilter.ClientLocale
				;
			TzDataTable dtDBInfo;
			commandErrors = dbm.dbSelect(out dtDBInfo);
			if (commandErrors != TzCommandError.NoError)
				return (commandErrors);
			// The first DBInfo row's client language and locale become an extra language row at
			// index 0, ahead of the stored languages.
			TzDataRow rowLanguage = new TzDataRow(TzTable.RepLanguage);
			rowLanguage[TzRepLanguageFilter.LanguageName].Value		= dtDBInfo.Rows[0][TzDBInfoFilter.ClientLanguage].Value;
			rowLanguage[TzRepLanguageFilter.LanguageDescription].Value		= dtDBInfo.Rows[0][TzDBInfoFilter.ClientLocale].Value;
			reportLanguages.Insert(0, rowLanguage);

			return (commandErrors);
		}       


		//---

		public void SetRepLanguage(string repLanguageName)
		{
            // Keeps only rows whose trimmed Name matches exactly, case-sensitively. A name with no
            // match empties the list, and each later call filters the already narrowed list.
            reportLanguages =	reportLanguages.Where(r => (r[TzRepLanguageFilter.Name].StringTrimValue == repLanguageName)).ToList();
        }
		
		//-------------------------------------------------

		public override string ToString()
		{
			return DB.ToString();
		}
    }

	//-------------------------------------------------

}
