/*
 * Captures the helper's database and report language ID when constructed, and restores both on
 * Dispose, so a using block can switch either and have it reset afterwards. GetRepLanguageID looks
 * the language up in the report-language table, by name once a name has been cached and otherwise
 * by ID, and caches both values from the first row returned.
 */
using System;
using System.Data;

namespace IxtaVik
{
	public class TzDbScope : IDisposable
	{
		private readonly JalraRex.TzSQLHelper _sqlHelper;
		private readonly DradeRen _initialDb;
		private readonly int _initialReportLanguageID;
		private string _repLanguageName;
		private int _repLanguageID = -1;

		public TzDbScope(JalraRex.TzSQLHelper sqlHelper)
		{
			_sqlHelper = sqlHelper;
			_initialDb = sqlHelper.DB;
			_initialReportLanguageID = _repLanguageID = sqlHelper.TZ_CI.RepLanguageID;
		}

		public void Dispose()
		{
			// Reinitialises only when the database ID changed; with the null-conditional
			// comparison, two null databases count as equal.
			if (_initialDb?.ID != _sqlHelper.DB?.ID)
				_sqlHelper.InitSQL(_initialDb, null, true, null, false, false, true, null, true, false, null, false, null, true);

			_sqlHelper.TZ_CI.RepLanguageID = _initialReportLanguageID;
		}

		public int GetRepLanguageID()
		{
			// With no cached name and an ID of -1, returns -1 without running any query.
			if (_repLanguageName == null && _repLanguageID == -1)
				return -1;

			var dbm = new TzDBManager(_sqlHelper.TZ_CI);
			dbm.Table = TzTable.tRepLanguages;
			dbm.SelFlt = dbm.SelFlt.Empty | TzRepLanguageFilter.name | TzRepLanguageFilter.repLanguageID;
			if (_repLanguageName == null)
				dbm.Criteria.Add(TzRepLanguageFilter.repLanguageID, TzSQLOperator.Is_Equal, _repLanguageID);
			else
				dbm.Criteria.Add(TzRepLanguageFilter.name, TzSQLOperator.Is_Equal, _repLanguageName);

			TzCommandError error = dbm.dbSelect(out DataTable dt);
			if (error != TzCommandError.NoError)
				throw new ObbenixException(null, error);

			_repLanguageName = dt.Rows[0]["name"].ToString();
			_repLanguageID = (int)dt.Rows[0]["repLanguageID"];
			return _repLanguageID;
		}
	}
}
