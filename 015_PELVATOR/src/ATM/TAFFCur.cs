/*
 * Prepares currency records: missing or zero rates become 1, and the currency code is copied into
 * the unit columns. Init also marks the "CHF" currency's ID in the first row of the ORIGINT_RW
 * table. ProcessItem links the currency to the account named in its record, and PreProcessing only
 * defers to the base.
 */
using IxtaVik;

namespace ATM
{
   public class TAFFCurObject : TAFObject
   {
      public TAFFCurObject(TAFTableInfo tafTableInfo)
      : base(tafTableInfo)
      {

      }

      public override void Init()
      {
          base.Init();
          if (row != null)
          {
              // Both rates are forced to 1 when they are zero, so a missing rate never stays zero.
              if (row[TzCurrencyFilter.BKurs].DecimalValue == 0M)
              {
                  row[TzCurrencyFilter.BKurs].Value = 1;
              }
              if (row[TzCurrencyFilter.Kurs].DecimalValue == 0M)
              {
                  row[TzCurrencyFilter.Kurs].Value = 1;
              }
              row[TzCurrencyFilter.EinheitLabel].Value = row[TzCurrencyFilter.Einheit].Value = row[TzCurrencyFilter.CurrencyIdION].Value;
              string curIoN = row[TzCurrencyFilter.CurrencyIdION].StringValue;
              // Only the literal code "CHF" is written into the first row of that table; other
              // codes leave it untouched.
              if (curIoN == "CHF")
              {
                  TzDataTable RWTable = Parser.AddonTable(TzTable.ORIGINT_RW);
                  if (RWTable.Rows.Count > 0)
                  {
                      RWTable.Rows[0][TzIsDefaultFilter.BuchID].Value = ID;
                  }
              }
          }
      }

        public override void ProcessItem()
        {
            base.ProcessItem();
            if (row != null)
            {
                string accNoION = this[TAFFCurEnum.AccId].StrValue;
                if (! string.IsNullOrEmpty(accNoION))
                {
                    // Any found account is linked, whether it is an account or a cost centre, and
                    // its ID fills both the account and the result-account column.
                    TAFAccObject objAcc = Parser.FindAcc(accNoION);
                    if (objAcc != null) // Unter accNoION wurde in der Buchhaltung ein Sachkonto oder Kostenstelle gefunden
                    {
                        row[TzCurrencyFilter.KontoID].Value = objAcc.ID;
                        row[TzCurrencyFilter.ResultAcc].Value = objAcc.ID;
                    }
                }
            }
        }

        public override void PreProcessing()
        {
            base.PreProcessing();
        }
    }
}
