/*
 * Reads and writes per-client default texts keyed by joker type and text index. bllSave checks
 * write access and validates the incoming DefaultText table before SaveDefaultText replaces the
 * stored rows one by one. bllGet and GetTextByType both select a client's rows. bllGet adds the
 * result to the output tables, while GetTextByType narrows it to one joker type and hands it back
 * to the caller. Each method stops at the first non-OK command error and returns it.
 */
using System;
using System.Data;
using System.ServiceModel;
using IxtaVik;
using IDBManager = IxtaVik.IDBManager;

namespace JalraRex
{
 	internal class OnDefaultText : SQLTransaction
	{
 		internal static TzCommandError bllSave( TzNetClient TZ_CI)
 		{
            // check for access
            if (!TZ_CI.Access(TzAccessArea.DefaultText, TzAccessMethod.WriteAccess))
            {
                return TzCommandError.tzInsufficientAccess;
            }
			TzCommandError err = CheckOnInputValues(TZ_CI.ds_in, "DefaultText", -1,
				"jokerTypeFID", "System.Int32",
				"textIndex", "System.Int32",
				"text", "System.String", 64 );

 			if(err != TzCommandError.OK)
				return err;

            TzDataTable dtDefaultText = new TzDataTable(TZ_CI.ds_in.Tables["DefaultText"]);

 			err = SaveDefaultText(TZ_CI, dtDefaultText);

 			return err;
 		}

 		internal static TzCommandError bllGet( TzNetClient TZ_CI)
		{

			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.DefaultText);
			// The XOR drops the client-ID column from the selected columns, but rows are still
			// filtered on that column below.
			dbm.SelFlt = dbm.SelFlt.All ^ TzDefaultTextFilter.DefaultsClientID;

			// get joker texts for defaults, getClientID from Context dll is 1
			dbm.Criteria.Add(TzDefaultTextFilter.DefaultsClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);

			TzCommandError err = dbm.dbSelect(out DataTable dtDefaultText);
			if(err != TzCommandError.OK)
				return err;

            TZ_CI.AddOutTable(dtDefaultText);
			return err;
		}

 		internal static TzCommandError SaveDefaultText(TzNetClient TZ_CI, TzDataTable dtDefaultText) 
 		{
 			// If the table has no rows, the loop never runs and this value is returned instead of
 			// OK.
 			TzCommandError err = TzCommandError.tzUnknownNumber;

 			TzDBManager dbmDefaultText = new TzDBManager(TZ_CI, TzTable.DefaultText);

            DataTable dtOut = null;
            
 			foreach (TzDataRow dr in dtDefaultText.Rows) 
 			{
 				// Each row is a delete-then-insert. The stored entry for this client, joker type
 				// and index is removed first, so saving replaces an entry rather than adding a
 				// duplicate.
 				dbmDefaultText.Reset();
 				dbmDefaultText.Table = TzTable.DefaultText;	// First Delete

 				dbmDefaultText.Criteria.Add(TzDefaultTextFilter.DefaultsClientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
 				dbmDefaultText.Criteria.Add(TzDefaultTextFilter.JokerType, TzSQLOperator.EqualTo, dr[TzDefaultTextFilter.JokerType].Value);
 				dbmDefaultText.Criteria.Add(TzDefaultTextFilter.TextIndexNumber, TzSQLOperator.EqualTo, dr[TzDefaultTextFilter.TextIndexNumber].Value);

 				err = dbmDefaultText.dbDelete();
				if(err != TzCommandError.OK)
					return err;

				// A blank or whitespace-only text skips the insert, so sending an empty text only
				// deletes the entry.
				if(dr[TzDefaultTextFilter.Text].StringTrimValue != string.Empty) 
				{
					dbmDefaultText.Reset();
					dbmDefaultText.Table = TzTable.DefaultText;
					dbmDefaultText.DataRow = dr;
					// The client ID comes from the session and overwrites whatever the input row
					// held.
					dbmDefaultText.DataRow[TzDefaultTextFilter.DefaultsClientID].Value = TZ_CI.ClientID;
					err = dbmDefaultText.dbInsert(out dtOut);
					if(err != TzCommandError.OK)
						return err;
				}
 			}
			return err;
		}

		internal static TzCommandError GetTextByType(TzNetClient TZ_CI, TzJokerType jokerType, ref DataTable dtDefaultText, int clientID = -1)
		{
			// A clientID of -1 means the session's own client. Any other value reads that client's
			// texts instead.
			if (clientID == -1)
				clientID = TZ_CI.ClientID;
			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.DefaultText);
			dbm.SelFlt = dbm.SelFlt.All ^ TzDefaultTextFilter.DefaultsClientID;

			// get joker texts for defaults, getClientID from Context dll is 1
			dbm.Criteria.Add(TzDefaultTextFilter.DefaultsClientID, TzSQLOperator.EqualTo, clientID);
			dbm.Criteria.Add(TzDefaultTextFilter.JokerType, TzSQLOperator.EqualTo, (int)jokerType);

			TzCommandError err = dbm.dbSelect(out dtDefaultText);
			return err;
		}
	}
}
