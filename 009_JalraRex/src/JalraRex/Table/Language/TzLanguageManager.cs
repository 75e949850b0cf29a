/*
 * Imports the Language table. When a new or verified client has no source rows, a single default
 * row is supplied, and when `controlMDISO` is set, codes are normalized to ISO form. Each code is
 * upper-cased and passed through a converter created on first use: unknown codes raise a warning,
 * and changed codes are rewritten with a warning. During client verification the IDs of rewritten
 * rows are kept for deletion. `PostImport` maps the language defaults through `FindID` and writes
 * them to IsDefault once `TzIsDefaultManager` has flagged an update. It then removes the kept rows
 * during verification.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    class TzLanguageManager : TzTableManager
    {
        internal override TzTable TableEnum => TzTable.Language;

        public TzDataRow DefaultRow
        {
            get
            {
                TzDataRow row = new TzDataRow(TableEnum);
                row[TzLanguageFilter.Key].Value = 1;
                row[TzLanguageFilter.Code].Value = "DE";
                row[TzLanguageFilter.Text].Value = "German";

                return row;
            }
        }

        internal override void Init()
        {
            base.Init();
            // The base import is told to drop duplicate source rows and to insert in bulk.
            isRemoveDuplicatedRows = true;
            bulkInsert = true;
        }

        internal override TzCommandError Import()
        {
            // The default row is imported only for new clients or during verification, and only
            // when the source is empty. It returns without calling `base.Import`.
            if (parent.IsNewClient || parent.isClientVerify)
            {
                if (dt == null || dt.Rows.Count == 0)
                    return ImportRow(DefaultRow, false);
            }

            if (parent.controlMDISO && dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A null code becomes an empty string. The upper-cased code is written back
                    // into the source row so `base.Import` stores it. For example, "de" is stored
                    // as "DE".
                    string code = DataRowHelper.GetSafeValue<String>(dr, "code", null)?.ToUpper() ?? String.Empty;
                    dr["code"] = code;
                    string converted = converter.Value.GetISOValue(code);
                    // A null result means no ISO match. The row is still imported, but a warning
                    // is recorded, and any non-`NoError` result from `AddError` stops the import.
                    if (converted == null)
                    {
                        TzCommandError error = AddError(new TzWarningItem(TzCommandError.ISOCode_NotMatchedMyData, new TzDataRow(dr)));
                        if (error != TzCommandError.NoError)
                            return error;
                    }
                    else if (converted != code)
                    {
                        // The source row takes the converted code, while the warning row keeps the
                        // original code in its `Frn` field so both can be reported.
                        dr["code"] = converted;
                        TzDataRow row = new TzDataRow(dr);
                        row[TzLanguageFrnFilter.Code].Value = code;

                        TzCommandError error = AddError(new TzWarningItem(TzCommandError.ISOCode_Corrected, row));
                        if (error != TzCommandError.NoError)
                            return error;
                        // Rows whose codes were rewritten during verification are deleted by ID in
                        // `PostImport`.
                        if (parent.isClientVerify)
                            convertedIDs.Add(row.ID);
                    }
                }
            }

            return base.Import();
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError error = TzCommandError.NoError;
            // `isUpdateDefaults` is set by `TzIsDefaultManager.Import`, so this block depends on
            // IsDefault being imported first.
            if (parent.canChangeCriticalDefaults && parent.isUpdateDefaults)
            {
                if (parent.defLanguageFID == -1)
                {
                    // With no language default, the first id that `hashIDs` yields is used. Which
                    // one that is depends on the collection's enumeration order.
                    foreach (int i in hashIDs.Values)
                    {
                        parent.defLanguageFID = i;
                        break;
                    }
                }
                else
                {
                    int converted = -1;
                    // Maps the existing default through `FindID` and stores the result in place of
                    // the previous default id.
                    parent.FindID(TzTable.Language, parent.defLanguageFID, ref converted, true);
                    parent.defLanguageFID = converted;
                }

                if (parent.defPartyLanguageFID == -1)
                {
                    // The party language falls back to the company language just resolved above.
                    parent.defPartyLanguageFID = parent.defLanguageFID;
                }
                else
                {
                    int converted = -1;
                    parent.FindID(TzTable.Language, parent.defPartyLanguageFID, ref converted, true);
                    parent.defPartyLanguageFID = converted;
                }


                dbm.Table = TzTable.IsDefault;
                // Only the two language columns of this client's IsDefault row are updated.
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzIsDefaultFilter.LanguageFID | TzIsDefaultFilter.PartyLanguageFID;
                dbm.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
                dbm.DataRow[TzIsDefaultFilter.LanguageFID].Value = parent.defLanguageFID;
                dbm.DataRow[TzIsDefaultFilter.PartyLanguageFID].Value = parent.defPartyLanguageFID;

                error = dbm.dbUpdate();

                if (error != TzCommandError.NoError)
                    return error;
            }
            if (convertedIDs.Count > 0 && parent.isClientVerify)
            {
                dbm.Table = TzTable.Language;
                // Deletes the rows whose codes were rewritten and returns the delete result
                // directly.
                dbm.Criteria.Add(TzLanguageFilter.Key, TzSQLOperator.In, convertedIDs);
                error = dbm.dbDelete();
                return error;
            }

            return error;
        }

        internal override TzCommandError Export()
        {
            if (parent.clientID == -1)
            {
                DS_OUT.Tables.Add(DefaultRow.ExportPrimaryToDataTable());
                return TzCommandError.NoError;
            }
            return base.Export();
        }

        /// <summary>
        /// Created on first use, so the converter exists only once the `controlMDISO` path runs.
        /// </summary>
        Lazy<TzISOFileConverter> converter = new Lazy<TzISOFileConverter>(() => { return new TzLanguageFileConverter(); });
        List<int> convertedIDs = new List<int>();
    }
}
