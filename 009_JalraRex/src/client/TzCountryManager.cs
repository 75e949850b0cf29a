/*
 * Imports, post-processes and exports the country table. When ISO control is on, each incoming
 * code is upper-cased and checked against the ISO converter before the base import. Codes the
 * converter maps to a different value are rewritten and reported. Under client verification, those
 * rows' IDs are remembered so PostImport can delete them. PostImport then resolves the client's
 * default country IDs and writes them to the defaults table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	class TzCountryManager : TzTableManager
	{
        internal override TzTable TableEnum
        {
            get { return TzTable.tbCountry; }
        }

        /// <summary>
        /// A new row is built on every get, so callers may change it without affecting later uses.
        /// </summary>
        public TzDataRow DefaultRow
        {
            get
            {
                TzDataRow row = new TzDataRow(TableEnum);

                row[TzCountryFilter.ID].Value = 1;
                row[TzCountryFilter.isoCode].Value = "CH";
                row[TzCountryFilter.name].Value = "Switzerland";

                return row;
            }
        }

        internal override void Init()
        {
            base.Init();
            // Incoming duplicate rows are dropped, and rows are inserted in bulk by the base
            // import.
            this.isRemoveDuplicatedRows = true;
            this.bulkInsert = true;
        }

        /// <summary>
        /// The converter is created only when ISO control first needs it.
        /// </summary>
        Lazy<TzISOFileConverter> converter = new Lazy<TzISOFileConverter>
            (() => { return new TzCountryFileConverter(); });

        List<int> convertedIDs =
            new List<int>();

        internal override TzCommandError Import()
        {
            // For a new or verified client with no data, only the default row is imported and
            // base.Import is skipped.
            if (parent.IsNewClient || parent.isClientVerify)
            {
                if (dt == null || dt.Rows.Count == 0)
                {
                    return ImportRow(DefaultRow, false);
                }
            }
            if (parent.controlMDISO && dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // A missing code becomes empty. The upper-cased value is written back so the
                    // stored code and the lookup agree, e.g. "ch" becomes "CH".
                    string code = DataRowHelper.GetSafeValue<string>(row, "code", null)?.ToUpper() ?? string.Empty;
                    row["code"] = code;
                    string expectedValue =
                        converter.Value.GetISOValue(code);

                    // A null result means the converter does not know the code, so the row keeps
                    // it and only a warning is logged.
                    if (expectedValue == null)
                    {
                        TzCommandError code2 = AddError(new TzWarningItem(TzCommandError.csmciISOFileCountryOldValue,
                            new TzDataRow(row)));
                        if (code2 != TzCommandError.csmcrOK)
                        {
                            return code2;
                        }
                    }
                    else if (expectedValue != code)
                    {
                        row["code"] = expectedValue;
                        TzDataRow location = new TzDataRow(row);
                        // The warning row carries the new code in "code" and the original one in
                        // isoCode, so both values are reported.
                        location[TzCountryFrnFilter.isoCode].Value = code;
                        TzCommandError code2 = AddError(new TzWarningItem(TzCommandError.csmciISOFileCountryNewValue,
                            location));
                        if (code2 != TzCommandError.csmcrOK)
                        {
                            return code2;
                        }
                        if (parent.isClientVerify)
                        {
                            // These IDs are deleted in PostImport, which does so only under client
                            // verification.
                            this.convertedIDs.Add(location.ID);
                        }
                    }
                }
            }
            return base.Import();
        }

        internal override TzCommandError PostImport()
        {
            TzCommandError error = TzCommandError.csmcrOK;

            if (parent.isUpdateDefaults)
            {
                // -1 means no default is set, so the first ID enumerated from hashIDs is used;
                // with no imported rows it stays -1.
                if (parent.defCountryFID == -1)
                {
                    foreach (int id in hashIDs.Values)
                    {
                        parent.defCountryFID = id;
                        break;
                    }
                }
                else
                {
                    int impID = -1;
                    // Otherwise the stored default is mapped to its imported ID.
                    parent.FindID(TzTable.tbCountry, parent.defCountryFID, ref impID, true);
                    parent.defCountryFID = impID;
                }             
                if (parent.defPartyCountryFID == -1)
                {
                    // The party default falls back to the country default, so it must be resolved
                    // after the country default above.
                    parent.defPartyCountryFID = parent.defCountryFID;
                }                
                else
                {
                    int impID = -1;
                    parent.FindID(TzTable.tbCountry, parent.defPartyCountryFID, ref impID, true);
                    parent.defPartyCountryFID = impID;
                }
                
                // Only the two default-country columns of the current client's defaults row are
                // updated.
                dbm.Table = TzTable.tbDefault;
                dbm.UpdFlt = dbm.UpdFlt.Empty | TzIsDefaultFilter.defCountryFID |
                    TzIsDefaultFilter.defPartyCountryFID;
                dbm.DataRow[TzIsDefaultFilter.defCountryFID].Value = parent.defCountryFID;
                dbm.DataRow[TzIsDefaultFilter.defPartyCountryFID].Value = parent.defPartyCountryFID;
                dbm.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.soEqual, parent.clientID, true);
                error = dbm.dbUpdate();
                if (error != TzCommandError.csmcrOK)
                {
                    return error;
                }
            }
            if (this.convertedIDs.Count > 0 && parent.isClientVerify)
            {
                dbm.Table = TzTable.tbCountry;
                dbm.Criteria.Add(TzCountryFilter.ID, TzSQLOperator.soIn, convertedIDs, true);
                error = dbm.dbDelete();
                return error;
            }
            return error;
        }

        internal override TzCommandError Export()
        {
            // With no client (-1), only the built-in default country is exported.
            if (parent.clientID == -1)
            {
                DS_OUT.Tables.Add(DefaultRow.ExportPrimaryToDataTable());
                return TzCommandError.csmcrOK;
            }
            return base.Export();
        }
    }
}
