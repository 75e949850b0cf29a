/*
 * Init normalizes a currency row: a zero dividend or divisor becomes 1, SondKurs and HomeDividend
 * copy Iso, and for "CHF" the row's ID goes into the first row of the general addon table.
 * ProcessItem points both the debit and credit account at the account resolved from AccId. With a
 * null row, both do nothing beyond the base call.
 */
using System;
using IxtaVik;

namespace ATM {
  //-------------------------------------------------------------------------
  public class TAFFCurObject : TAFObject {
    //-------------------------------------------------------------------------
    public TAFFCurObject(TAFTableInfo tafTableInfo)
      : base(tafTableInfo) {
    }

    //-------------------------------------------------------------------------
    public override void Init() {
      base.Init();

      if (row != null) {
        // Only an exact zero is replaced. Any other value, negative included, is kept.
        if (row[TzCurrencyFilter.tzCurrency_Dividend].DecimalValue == 0) {
          row[TzCurrencyFilter.tzCurrency_Dividend].Value = 1;
        }

        if (row[TzCurrencyFilter.tzCurrency_Divisor].DecimalValue == 0) {
          row[TzCurrencyFilter.tzCurrency_Divisor].Value = 1;
        }

        // This chained assignment gives both fields the same Iso value.
        row[TzCurrencyFilter.tzCurrency_SondKurs].Value =
            row[TzCurrencyFilter.tzCurrency_HomeDividend].Value =
                row[TzCurrencyFilter.tzCurrency_Iso]
                    .Value; // V1_x_ENHANCE_1_9_1

        if (row[TzCurrencyFilter.tzCurrency_Iso].StringValue == "CHF") {
          TzDataTable datatable = Parser.AddonTable(TzTable.tzGeneral);
          // The ID is written only if the general table already has a row.
          if (datatable.Rows.Count > 0) {
            datatable.Rows[0][TzIsDefaultFilter.tzGeneral_WaeHarterFranken]
                .Value = ID;
          }
        }
      }
    }

    //-------------------------------------------------------------------------
    public override void ProcessItem() {
      base.ProcessItem();

      if (row != null) {
        string accId = this[TAFFCurEnum.AccId].StrValue;
        if (!String.IsNullOrEmpty(accId)) {
          TAFAccObject accObj = Parser.FindAcc(accId);
          // An AccId that FindAcc does not resolve leaves both account fields unchanged.
          if (accObj != null) {
            row[TzCurrencyFilter.tzCurrency_DebitAccId].Value =
                accObj.ID;
            row[TzCurrencyFilter.tzCurrency_CreditAccId].Value =
                accObj.ID;
          }
        }
      }
    }

    //-------------------------------------------------------------------------
    public override void PreProcessing() {
      base.PreProcessing();
    }
  }
}
