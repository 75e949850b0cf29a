/*
 * Saves the calling client's ESR reference-number layout: the positions and lengths of the party
 * and invoice numbers plus the matching and tolerance settings. The input row is checked for
 * types, its indexes are shifted, and the two number ranges are tested against the reference
 * bounds and against each other. The client's stored ESRDetail rows are then read, and that
 * decides between inserting a new row and updating the existing one.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using IxtaVik;
using IxtaVik.ESR;
using ZALVILIX;
using ZALVILIX.camt;
using ZALVILIX.camt_054_001;

namespace JalraRex
{
    /// <summary>
    /// Payment related commands
    /// </summary>
    internal class OnPayment : SQLTransaction
    {
        // ParseESR, ParseBankPayment, GetDetailByInvoice (CMD_PARSE_ESR): nach JalraRex/OnPayment.ESR.cs verschoben (im Build)

        internal static TzCommandError SaveESRDetail(TzNetClient TZ_CI)
        {
            // Requires an "ESRDetail" input table with these columns and types; any error code is
            // returned unchanged, before any database access.
            TzCommandError err = CheckOnInputValues(TZ_CI.ds_in, "ESRDetail", 1, new object[] {
                "partyNumIndex", "System.Int32",
                "partyNumLength", "System.Int32",
                "invoiceNumIndex", "System.Int32",
                "invoiceNumLength", "System.Int32",
                "useReferenceNumber", "System.Boolean",
                "useInvoiceFreeNumber", "System.Boolean",
                "usePartyFreeNumber", "System.Boolean",
                "discountToleranceAmount", "System.Decimal",
                "writeOffToleranceAmount", "System.Decimal",
                "trimPartyFreeNumber", "System.Boolean",
                "trimInvoiceFreeNumber", "System.Boolean" });
            if (err != TzCommandError.eAllOk) return err;

            DataTable dtIn = TZ_CI.ds_in.Tables["ESRDetail"];
            TzDataRow drESRDetailInput = new TzDataRow(TzTable.ESRDetail);
            drESRDetailInput.Import(dtIn.Rows[0], false);
            // The client key always comes from the session, so a client value in the input row is
            // overwritten.
            drESRDetailInput[TzESRDetailFilter.clientFID].Value = TZ_CI.ClientID;
            // Both indexes are shifted by ESRRecord.NumberIndexShift before any range check, so
            // every check below runs on the shifted positions.
            drESRDetailInput[TzESRDetailFilter.partyNumIndex].Value = drESRDetailInput[TzESRDetailFilter.partyNumIndex].IntValue + ESRRecord.NumberIndexShift;
            drESRDetailInput[TzESRDetailFilter.invoiceNumIndex].Value = drESRDetailInput[TzESRDetailFilter.invoiceNumIndex].IntValue + ESRRecord.NumberIndexShift;
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

            #region checks, max and minValues of invoice and customernumber from ESR DetailDefinitions
            if ((drESRDetailInput[TzESRDetailFilter.invoiceNumIndex].IntValue < ESRRecord.MinReferenceNumIndex)
                || (drESRDetailInput[TzESRDetailFilter.partyNumIndex].IntValue < ESRRecord.MinReferenceNumIndex))
            {
                return TzCommandError.eESRInputNumIndexNotValid;            //6705
            }

            // Index plus length is the first position past the range, so a range may end exactly
            // at MaxReferenceNumIndex but not beyond it.
            if ((drESRDetailInput[TzESRDetailFilter.invoiceNumIndex].IntValue + drESRDetailInput[TzESRDetailFilter.invoiceNumLength].IntValue > ESRRecord.MaxReferenceNumIndex)
                || (drESRDetailInput[TzESRDetailFilter.partyNumIndex].IntValue + drESRDetailInput[TzESRDetailFilter.partyNumLength].IntValue > ESRRecord.MaxReferenceNumIndex))
            {
                return TzCommandError.eESRInputNumLengthNotValid;           //6706
            }

            // This fails only if both lengths are below 1, so a layout may define just one of the
            // two numbers.
            if ((drESRDetailInput[TzESRDetailFilter.invoiceNumLength].IntValue < 1)
                && (drESRDetailInput[TzESRDetailFilter.partyNumLength].IntValue < 1))
            {
                return TzCommandError.eESRInputNumsNotDefined;              //6707
            }

            // Whichever range starts first must end at or before the other one starts; for
            // example, invoice index 5 with length 4 ends at 9, so party index 8 overlaps and
            // party index 9 passes.
            if (drESRDetailInput[TzESRDetailFilter.invoiceNumIndex].IntValue < drESRDetailInput[TzESRDetailFilter.partyNumIndex].IntValue)
            {
                if (drESRDetailInput[TzESRDetailFilter.invoiceNumIndex].IntValue + drESRDetailInput[TzESRDetailFilter.invoiceNumLength].IntValue > drESRDetailInput[TzESRDetailFilter.partyNumIndex].IntValue)
                {
                    return TzCommandError.eESRInputNumsOverlap;             //6708
                }
            }
            else if (drESRDetailInput[TzESRDetailFilter.partyNumIndex].IntValue + drESRDetailInput[TzESRDetailFilter.partyNumLength].IntValue > drESRDetailInput[TzESRDetailFilter.invoiceNumIndex].IntValue)
            {
                // This is also reached when both indexes are equal, so two ranges starting at the
                // same position pass only if the party length is 0.
                return TzCommandError.eESRInputNumsOverlap;                 //6708
            }
            #endregion

            // Only the key column is read for this client, because the row count alone decides
            // between insert and update.
            dbm.Table = TzTable.ESRDetail;
            dbm.SelFlt = dbm.SelFlt.Empty | TzESRDetailFilter.esrDetailFID;
            dbm.Criteria.Add(TzESRDetailFilter.clientFID, TzSQLOperator.opSQLEqual, TZ_CI.ClientID, true);

            DataTable dtESRDetail;
            err = dbm.dbSelect(out dtESRDetail);
            if (err != TzCommandError.eAllOk) return err;

            dbm.Table = TzTable.ESRDetail;
            dbm.DataRow = drESRDetailInput;

            DataTable dtTmp;

            // With no stored row the input row is inserted; otherwise the client's row is updated.
            if (dtESRDetail.Rows.Count == 0)
            {
                err = dbm.dbInsert(out dtTmp);
            }
            else
            {
                // Every column except the key is written, plus the client column, and the update
                // is limited to this client's rows.
                dbm.UpdFlt = dbm.UpdFlt.All ^ TzESRDetailFilter.esrDetailFID | TzESRDetailFilter.clientFID;
                dbm.Criteria.Add(TzESRDetailFilter.clientFID, TzSQLOperator.opSQLEqual, TZ_CI.ClientID, true);
                err = dbm.dbUpdate(out dtTmp);
            }

            if (err != TzCommandError.eAllOk) return err;

            return TzCommandError.eAllOk;
        }
    }
}
