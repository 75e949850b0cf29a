/*
 * Looks up template settings rows for a requested type and returns them as an output table.
 * bllGetTemplateSettings checks the "Settings" table in ds_in for an int typeFID, then passes that
 * type to GetTemplateSettings. GetTemplateSettings returns rows that belong either to the current
 * user with no provider or to the current client with no user. The caller adds the resulting table
 * through AddOutTable. Any error code stops processing and is returned unchanged.
 */
using System;

using MediatR;
using Obbenix.Core.Messages.CamtReports;
using Obbenix.Core.Common.DTO.CamtReports;

using IxtaVik;

namespace JalraRex
{
	#region Class: TzNetClient
	public partial class TzNetClient: INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
	{
		// DeleteClient: nach TzNetClient.DeleteClient.cs verschoben (im Build)
		internal TzCommandError bllGetTemplateSettings()
		{
			TzCommandError ret = CheckInputValues(
				ds_in,
				"Settings",
				1,
				new TzParameter[] { new TzParameter("typeFID", typeof(int)) }
			);

			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			// Only the first row's typeFID is read.
			TelbeNix.TzTemplateSettingsType type = (TelbeNix.TzTemplateSettingsType)(int)ds_in.Tables["Settings"].Rows[0]["typeFID"];

			TzDataTable dataTable_TemplateSettings = null;

			ret = GetTemplateSettings(type, ref dataTable_TemplateSettings);

			if (ret != TzCommandError.TC_Ok)
			{
				return ret;
			}

			AddOutTable(dataTable_TemplateSettings);

			return ret;
		}

		internal TzCommandError GetTemplateSettings(
			TelbeNix.TzTemplateSettingsType type,
			ref TzDataTable dt_TemplateSettings)
		{
			TzCommandError ret = TzCommandError.TC_Ok;
			TzDBManager dbManager = new TzDBManager(this);

			dbManager.Table = TzTable.TemplateSettings;
			dbManager.SelFlt = dbManager.SelFlt.All;

			// A type of -1 means no type filter, so settings of every type are returned.
			if (type != (TelbeNix.TzTemplateSettingsType)(-1))
			{
				dbManager.Criteria.Add(TzTemplateSettingsFilter.Type, TzSQLOperator.Equal, (int)type);
			}

			// The outer group holds two alternatives joined by OR: ProviderFID -1 with the current
			// UserID, or the current ClientID with UserFID -1.
			dbManager.Criteria.BeginGroup();

			dbManager.Criteria.BeginGroup();
			dbManager.Criteria.Add(TzTemplateSettingsFilter.ProviderFID, TzSQLOperator.Equal, -1);
			dbManager.Criteria.Add(TzTemplateSettingsFilter.UserFID, TzSQLOperator.Equal, TZ_CI.UserID);
			dbManager.Criteria.EndGroup();

			dbManager.Criteria.GroupOperator(TzSQLGroupOperator.Or);

			dbManager.Criteria.BeginGroup();
			dbManager.Criteria.Add(TzTemplateSettingsFilter.ProviderFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbManager.Criteria.Add(TzTemplateSettingsFilter.UserFID, TzSQLOperator.Equal, -1);
			dbManager.Criteria.EndGroup();

			dbManager.Criteria.EndGroup();

			// Rows are sorted by type, then by key name.
			dbManager.Order.Add(TzTemplateSettingsFilter.Type);
			dbManager.Order.Add(TzTemplateSettingsFilter.KeyName);

			// dbSelect fills the caller's ref table, and its error code is passed back as is.
			ret = dbManager.dbSelect(out dt_TemplateSettings);
			return ret;
		}

	}
	#endregion
}
