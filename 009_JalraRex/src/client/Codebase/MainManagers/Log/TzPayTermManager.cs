/*
 * Handles pay-term rows for the table manager. When no client is selected, Export writes a
 * built-in default term instead of database data. After an import with parent.isUpdateDefaults
 * set, PostImport fixes the client's default debtor and creditor pay-term IDs and writes both to
 * ClientSettings. OnUpdateRow refuses a day count lower than that of an existing term detail.
 */
using IxtaVik;

namespace JalraRex {
  /// <summary>
  /// Überschreibung von TzTableManager für PayTerm
  /// </summary>
  class TzPayTermManager : TzTableManager {
    #region Eigenschaften

    internal override TzTable TableEnum { get { return TzTable.PayTerm; } }

    /// <summary>
    /// Builds a new row on every access, so changes to a returned row do not carry over to the next
    /// call.
    /// </summary>
    public TzDataRow DefaultRow {
      get {
        TzDataRow row = new TzDataRow(this.TableEnum);
        row[TzPayTermFilter.ID].Value = 1;
        row[TzPayTermFilter.PayTermID].Value = "30T";
        row[TzPayTermFilter.PayTermName].Value = "30 Tage netto";
        row[TzPayTermFilter.PayTermDays].Value = 30;
        return row;
      }
    }

    #endregion Eigenschaften

    #region Methoden

    #region internal

    /// <summary>
    /// An unset default takes the first ID in hashIDs' enumeration order. An already set default is
    /// translated with FindID and overwritten with the result. Both defaults are then updated for
    /// parent.clientID in one statement.
    /// </summary>
    internal override TzCommandError PostImport() {
      TzCommandError error = TzCommandError.NO_ERROR;
      if (parent.isUpdateDefaults) {
        if (parent.defDebtorPaymentTermFID == -1) {
          foreach (int row in hashIDs.Values) {
            parent.defDebtorPaymentTermFID = row;
            break;
          }
        } else {
          int termID = -1;
          parent.FindID(TzTable.PayTerm, parent.defDebtorPaymentTermFID, ref termID, true);
          parent.defDebtorPaymentTermFID = termID;
        }
        if (parent.defCreditorPaymentTermFID == -1) {
          foreach (int row in hashIDs.Values) {
            parent.defCreditorPaymentTermFID = row;
            break;
          }
        } else {
          int termID = -1;
          parent.FindID(TzTable.PayTerm, parent.defCreditorPaymentTermFID, ref termID, true);
          parent.defCreditorPaymentTermFID = termID;
        }
        dbm.Table = TzTable.ClientSettings;
        dbm.DataRow[TzIsDefaultFilter.DefaultDebitorPayTermFID].Value = parent.defDebtorPaymentTermFID;
        dbm.DataRow[TzIsDefaultFilter.DefaultCreditorPayTermFID].Value = parent.defCreditorPaymentTermFID;
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzIsDefaultFilter.DefaultDebitorPayTermFID | TzIsDefaultFilter.DefaultCreditorPayTermFID;
        dbm.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
        error = dbm.dbUpdate();
        return error;
      }
      return error;
    }

    internal override TzCommandError Export() {
      // With clientID -1 only the default row is exported, and the base export is skipped.
      if (parent.clientID == -1) {
        DS_OUT.Tables.Add(DefaultRow.ExportPrimaryToDataTable());
        return TzCommandError.NO_ERROR;
      }
      return base.Export();
    }

    internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row) {
      TzCommandError error = TzCommandError.NO_ERROR;

      // Counts details of this term whose PaymentDays exceed the new PayTermDays. For example,
      // changing the days to 20 fails if a detail has 30, but passes with a detail at exactly 20,
      // because the test is strictly greater.
      dbm.Table = TzTable.PayTermDetails;
      dbm.Criteria.Add(TzPayTermDetailFilter.PayTermFID, TzSQLOperator.Equal, dbID);
      dbm.Criteria.Add(TzPayTermDetailFilter.PaymentDays, TzSQLOperator.Greater, row[TzPayTermFilter.PayTermDays].IntValue);
      int count = 0;
      error = dbm.dbCount(out count);
      if ((ushort)error != 0) return error;
      if (count > 0) {
        // Die Anzahl der Tage darf nicht höher sein als der Tag der Zahlungsbedingungs-Teilzahlungen
        return TzCommandError.ExceedingTermDetailsNotAllowed;
      }

      return base.OnUpdateRow(dbID, row);
    }

    #endregion internal

    #endregion Methoden
  }
}
