using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	// Aus OnReminder.Pending.cs verschoben: die Mahntexte lesen (CMD_REMINDER_MESSAGE_GET, 015 TzFormReminder und
	// TzFormDefaults). Die Sprachen tragen ihren Schlüssel in diesem Schema selbst (TzLanguageFilter.LanguageKey).
	internal partial class OnReminder : SQLTransaction
	{
		#region Message handling

		/// <summary>
		/// Get Messages sorted by activity
		/// </summary>
		/// <param name="TZ_CI">Client interface</param>
		/// <returns></returns>
		internal static TzCommandError GetMessages(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.NoError;

			TzDBManager DBM = new TzDBManager(TZ_CI, false);

			DataTable dtLanguage = null;
			DBM.Table = TzTable.Language;
			DBM.SelFlt = DBM.SelFlt.Empty | TzLanguageFilter.LanguageID | TzLanguageFilter.LanguageKey | TzLanguageFilter.LanguageText;
			// der Schlüssel ist eine Spalte der Sprache (SelFlt), keine Fremdspalte
			DBM.FrnFlt = DBM.FrnFlt.Empty;
			DBM.Criteria.Add(TzLanguageFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtLanguage);
			if (err != TzCommandError.NoError)
				return err;

			TZ_CI.AddOutTable(dtLanguage, null, true);

			DataTable dtReminderFee = null;
			DBM.Table = TzTable.ReminderFee;
			DBM.SelFlt = DBM.SelFlt.Empty | TzReminderFeeFilter.ID | TzReminderFeeFilter.DayOrder;
			DBM.Criteria.Add(TzReminderFeeFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtReminderFee);
			if (err != TzCommandError.NoError)
				return err;

			TZ_CI.AddOutTable(dtReminderFee, null, true);

			DataTable dtReminderMessage = null;
			DBM.Table = TzTable.ReminderMessage;
			DBM.SelFlt = DBM.SelFlt.All;
			DBM.FrnFlt = DBM.FrnFlt.Empty | TzReminderMessageFrnFilter.ReminderFeeDayOrder;
			DBM.Criteria.Add(TzReminderMessageFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtReminderMessage);
			if (err != TzCommandError.NoError)
				return err;

			TZ_CI.AddOutTable(dtReminderMessage, null, true);

			DataTable dtReminderMessageTitle = null;
			DBM.Table = TzTable.ReminderMessageTitle;
			DBM.SelFlt = DBM.SelFlt.All;
			DBM.FrnFlt = DBM.FrnFlt.Empty;
			DBM.Criteria.Add(TzReminderMessageTitleFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtReminderMessageTitle);
			if (err != TzCommandError.NoError)
				return err;

			TZ_CI.AddOutTable(dtReminderMessageTitle, null, true);

			DataTable dtIsDefault = null;
			DBM.Table = TzTable.ClientSetting;
			DBM.SelFlt = DBM.SelFlt.Empty | TzIsDefaultFilter.InclAddressInReminder | TzIsDefaultFilter.LeftPositionInReminder;
			DBM.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtIsDefault);
			if (err != TzCommandError.NoError)
				return err;

			TZ_CI.AddOutTable(dtIsDefault, null, true);

			return TzCommandError.NoError;
		}

		#endregion
	}
}
