/*
 * Init turns one booking record into a posting row. It resolves the account and counter account
 * through Parser lookups, and booking type 1 swaps them. It then resolves the tax code to a rate
 * and quote, can split imported amounts into tax and net, sets the currency rate and internal
 * amounts, and links open-item keys, payment keys and text. Locals pass state between these steps:
 * isSingleLine and rate feed the currency block, and taxR, taxQ and mkTax feed the amount split
 * and BuchSoMwSt. Type 2 nulls the row and returns early.
 */
using System;
using IxtaVik;

namespace ATM {
  //-------------------------------------------------------------------------
  public class TAFBkObject : TAFObject {
    //-------------------------------------------------------------------------
    public TAFBkObject(TAFTableInfo tafTableInfo)
      : base(tafTableInfo) {
    }

    //-------------------------------------------------------------------------
    public override void Init() {
      base.Init();

      bool mkTax = false;
      // type drives three branches: 1 swaps the account fields and sets BuchHKz to 8, 2 drops the
      // row, and 3 copies the tax amounts into the net fields.
      int type = this[TAFBkEnum.BType].IntValue;

      // isSingleLine stays null unless AccId resolves to an account. It is true when that account
      // has no currency id, and then the internal amounts later mirror the foreign ones with rate
      // 1.
      bool? isSingleLine = null;

      // rate starts at 1. It becomes the currency's Rate when the account's currency is found by
      // FindFCur, and CalcRate below may replace it again.
      decimal rate = 1;

      string accId = this[TAFBkEnum.AccId].StrValue;
      string cAcc = this[TAFBkEnum.CAcc].StrValue;

      // For type 1 the original AccId is kept in ImpCostCenter, and cAcc takes its place as the
      // account resolved next. CostCenter is set only when FindAcc finds the original id.
      if (type == 1) {
        string tmpAccId = accId;
        accId = cAcc;

        TAFAccObject accObj = Parser.FindAcc(tmpAccId);
        if (accObj != null) {
          row[TzPostingFrnFilter.tzPosting_ImpCostCenter].Value = tmpAccId;
          row[TzPostingFilter.tzPosting_CostCenter].Value = accObj.ID;
        } else {
          row[TzPostingFrnFilter.tzPosting_ImpCostCenter].Value = tmpAccId;
        }
      }

      // A cost-center match clears AccId, sets Credit to -1 and moves the id into the cost-center
      // fields. An account match sets Credit to its ID. An id that resolves to nothing is kept in
      // ImpCAcc.
      if (!String.IsNullOrEmpty(accId)) {
        TAFAccObject accObj = Parser.FindAcc(accId);
        if (accObj != null) {
          if (accObj.IsCostCenter) {
            this[TAFBkEnum.AccId].Value = null;
            row[TzPostingFilter.tzPosting_Credit].Value = -1;
            row[TzPostingFrnFilter.tzPosting_ImpCAcc].Value = null;
            row[TzPostingFrnFilter.tzPosting_ImpCostCenter].Value = accId;
            row[TzPostingFilter.tzPosting_CostCenter].Value = accObj.ID;
          } else if (accObj.IsAccount) {
            row[TzPostingFilter.tzPosting_Credit].Value = accObj.ID;
            string iso = accObj[TAFAccEnum.CurId].StrValue;
            if (String.IsNullOrEmpty(iso)) {
              isSingleLine = true;
            } else {
              isSingleLine = false;
              TAFFCurObject fcObj = Parser.FindFCur(iso);
              if (fcObj != null) {
                rate = fcObj[TAFFCurEnum.Rate].DecValue;
              }
            }
          }
        } else {
          row[TzPostingFrnFilter.tzPosting_ImpCAcc].Value = accId;
        }
      }

      if (!String.IsNullOrEmpty(cAcc)) {
        // The comparison ignores case, so "div" or "DIV" also resets ImpDAcc to its default
        // instead of resolving an account.
        if (StringComparer.OrdinalIgnoreCase.Compare(cAcc, "Div") == 0) {
          row[TzPostingFrnFilter.tzPosting_ImpDAcc].Value =
              row[TzPostingFrnFilter.tzPosting_ImpDAcc].DefValue;
        } else {
          TAFAccObject accObj = Parser.FindAcc(cAcc);
          if (accObj != null && accObj.IsAccount) {
            // For type 1, accId already equals cAcc, so the block above has already put this
            // account's ID in Credit. Here Debit becomes -1 and cAcc moves back into AccId and
            // ImpCAcc.
            if (type == 1) {
              this[TAFBkEnum.CAcc].Value = null;
              this[TAFBkEnum.AccId].Value = cAcc;
              row[TzPostingFrnFilter.tzPosting_ImpCAcc].Value = cAcc;
              row[TzPostingFilter.tzPosting_Debit].Value = -1;
              row[TzPostingFrnFilter.tzPosting_ImpDAcc].Value = null;
            } else {
              row[TzPostingFilter.tzPosting_Debit].Value = accObj.ID;
            }
          }
        }
      }

      // These defaults, rate 0 and quote 100, reach CalcVATAmount whenever no tax row is resolved.
      decimal taxR = 0;
      decimal taxQ = 100;
      string tax = this[TAFBkEnum.TaxId].StrValue;
      if (!String.IsNullOrEmpty(tax)) {
        TAFBlgObject blgParent = (TAFBlgObject) parentObject;
        // convert depends on the tax code and the parent booking's date. It is written to ImpTaxId
        // for every nonempty tax code, whether or not a tax row is found.
        string convert = Parser.GetVATConverted(
            tax, blgParent.row[TzTransactionFilter.tzBuchung_Datum]
                     .DateValue);

        TAFTaxObject taxObject = Parser.FindTax(tax);
        if (taxObject != null && taxObject.IsValid) {
          row[TzPostingFilter.tzPosting_Tax].Value = taxObject.ID;
          // A Rate or Quote on the record overrides the tax object's value. Only a null Value
          // picks the tax default, so an explicit zero is kept.
          if (this[TAFBkEnum.Rate].Value == null) {
            taxR = taxObject.row[TzVATFrnFilter.tzMwSt_Rate].DecimalValue;
          } else {
            taxR = this[TAFBkEnum.Rate].DecValue;
          }

          row[TzPostingFilter.tzPosting_AbzugMwStRate].Value = taxR;

          if (this[TAFBkEnum.Quote].Value == null) {
            taxQ = taxObject.row[TzVATFrnFilter.tzMwSt_Quote].DecimalValue;
          } else {
            taxQ = this[TAFBkEnum.Quote].DecValue;
          }

          row[TzPostingFilter.tzPosting_AbzugMwStBase].Value = taxQ;

          mkTax = taxObject.row[TzVATFilter.tzMwSt_MwStHinschlagen]
                      .BooleanValue;
        } else if (Parser.GetTableInfo(TAFTable.Tax).Objects.Count == 0 &&
                   !Parser.Settings.IsNewClient) {
          TzDataRow neededVAT =
              Parser.GetNeededVAT(convert, blgParent.row[TzTransactionFilter.tzBuchung_Datum].DateValue);

          if (neededVAT != null) {
            taxR = neededVAT[TzVATFrnFilter.tzMwSt_Rate].DecimalValue;
            taxQ = neededVAT[TzVATFrnFilter.tzMwSt_Quote].DecimalValue;
            mkTax = neededVAT[TzVATFilter.tzMwSt_MwStHinschlagen]
                        .BooleanValue;

            row[TzPostingFilter.tzPosting_Tax].Value = neededVAT.ID;
            row[TzPostingFilter.tzPosting_AbzugMwStRate].Value =
                taxR;
            row[TzPostingFilter.tzPosting_AbzugMwStBase].Value =
                taxQ;
          }
        }

        row[TzPostingFrnFilter.tzPosting_ImpTaxId].Value = convert;
      }

      // With MkTxB equal to 1, the imported foreign and internal amounts each go through
      // CalcVATAmount with taxR and taxQ. The two ref outputs fill the tax and net columns.
      if (this[TAFBkEnum.MkTxB].IntValue == 1) {
        decimal fwAmount = row[TzPostingFrnFilter.tzPosting_ImpFWBetragMwSt]
                               .DecimalValue;

        decimal fcTaxAmount = 0;
        decimal fcNetAmount = 0;
        TzFormat.CalcVATAmount(fwAmount, taxR, taxQ, true,
            Parser.isVATSwissRounded, ref fcTaxAmount, ref fcNetAmount);

        row[TzPostingFilter.tzPosting_BetragMwSt].Value = fcTaxAmount;
        row[TzPostingFilter.tzPosting_BetragReinMwSt].Value = fcNetAmount;

        decimal ibAmount = row[TzPostingFrnFilter.tzPosting_ImpBetragMwSt]
                               .DecimalValue;

        decimal ibTaxAmount = 0;
        decimal ibNetAmount = 0;
        TzFormat.CalcVATAmount(ibAmount, taxR, taxQ, true, Parser.isVATSwissRounded,
            ref ibTaxAmount, ref ibNetAmount);

        row[TzPostingFilter.tzPosting_BetragMwStIntern].Value =
            ibTaxAmount;
        row[TzPostingFilter.tzPosting_BetragReinMwStIntern].Value =
            ibNetAmount;
      }

      switch (type) {
        case 1:
          // BUCH_DEBI 
          row[TzPostingFilter.tzPosting_BuchHKz].Value = 8;
          break;
        case 2:
          // BUCH_INFO
          row = null;
          return;
        case 3:
          // BUCH_BONUS
          row[TzPostingFilter.tzPosting_BetragReinMwSt].Value =
              row[TzPostingFilter.tzPosting_BetragMwSt]
                  .DecimalValue;

          row[TzPostingFilter.tzPosting_BetragReinMwStIntern].Value =
              row[TzPostingFilter.tzPosting_BetragMwStIntern]
                  .DecimalValue;
          break;
      }

      // Currency with a single line
      if (isSingleLine.HasValue && isSingleLine.Value) {
        row[TzPostingFilter.tzPosting_BetragMwStIntern].Value =
            row[TzPostingFilter.tzPosting_BetragMwSt]
                .Value;

        row[TzPostingFilter.tzPosting_BetragReinMwStIntern].Value =
            row[TzPostingFilter.tzPosting_BetragReinMwSt]
                .Value;

        row[TzPostingFilter.tzPosting_BetragWahrungKurs].Value = 1;
      } else if (this[TAFBkEnum.ValFW].Value != null) {
        decimal bRate = 1;
        decimal m = row[TzPostingFilter.tzPosting_BetragMwSt].DecimalValue;
        decimal n = row[TzPostingFilter.tzPosting_BetragMwStIntern]
                        .DecimalValue;

        decimal v = row[TzPostingFilter.tzPosting_BetragReinMwSt].DecimalValue;
        // When m is zero, CalcRate is skipped and rate keeps its earlier value.
        if (m != 0) {
          TzFormat.CalcRate(m, n, bRate, ref rate);
        }

        row[TzPostingFilter.tzPosting_BetragWahrungKurs].Value = rate;

        // The internal net is recomputed from the foreign net only when MkTxB is not 1, because
        // the split above already set it.
        if (this[TAFBkEnum.MkTxB].IntValue != 1) {
          row[TzPostingFilter.tzPosting_BetragReinMwStIntern].Value =
              TzFormat.CalcFCAmount(v, rate, bRate);
        }
      } else if (this[TAFBkEnum.ValBtFW].Value != null) {
        decimal bRate = 1;
        // This works like the ValFW branch, but the rate comes from the imported foreign and
        // internal amounts instead of the posting's tax amounts.
        decimal j =
            row[TzPostingFrnFilter.tzPosting_ImpFWBetragMwSt].DecimalValue;
        decimal k =
            row[TzPostingFrnFilter.tzPosting_ImpBetragMwSt].DecimalValue;
        decimal v = row[TzPostingFilter.tzPosting_BetragReinMwSt].DecimalValue;

        if (j != 0)
          TzFormat.CalcRate(j, k, bRate, ref rate);

        row[TzPostingFilter.tzPosting_BetragWahrungKurs].Value = rate;

        if (this[TAFBkEnum.MkTxB].IntValue != 1)
          row[TzPostingFilter.tzPosting_BetragReinMwStIntern].Value =
              TzFormat.CalcFCAmount(v, rate, bRate);
      } else {
        row[TzPostingFilter.tzPosting_BetragMwStIntern].Value = 0;
        row[TzPostingFilter.tzPosting_BetragReinMwStIntern].Value = 0;
        row[TzPostingFilter.tzPosting_BetragWahrungKurs].Value = rate;
      }

      // The imported totals are rebuilt as tax plus net after all overrides, for example tax 7.7
      // plus net 100 gives 107.7.
      row[TzPostingFrnFilter.tzPosting_ImpFWBetragMwSt].Value =
          row[TzPostingFilter.tzPosting_BetragMwSt].DecimalValue +
          row[TzPostingFilter.tzPosting_BetragReinMwSt].DecimalValue;

      row[TzPostingFrnFilter.tzPosting_ImpBetragMwSt].Value =
          row[TzPostingFilter.tzPosting_BetragMwStIntern].DecimalValue +
          row[TzPostingFilter.tzPosting_BetragReinMwStIntern].DecimalValue;

      // V1_1_ENHANCE: BuchHenu needs to be reversed
      row[TzPostingFilter.tzPosting_BuchHenu].Value =
          !this[TAFBkEnum.Type].BoolValue;
      // mkTax is the tax row's MwStHinschlagen flag, or false when no tax was resolved.
      row[TzPostingFilter.tzPosting_BuchSoMwSt].Value = mkTax;

      string opId = this[TAFBkEnum.OpId].StrValue;
      // A fresh Guid is assigned first, so the key is set even when opId matches nothing. A valid
      // OPd takes priority over an OPk.
      if (String.IsNullOrEmpty(opId) == false) {
        row[TzPostingFilter.tzPosting_BuchGKey_GeschAbwKey].Value =
            Guid.NewGuid();

        row[TzPostingFrnFilter.tzPosting_ImpOpen].Value = opId;
        TAFOPdObject opdObj = Parser.FindOPd(opId);
        if (opdObj != null && opdObj.IsValid) {
          row[TzPostingFilter.tzPosting_BuchGKey_GeschAbwKey]
              .Value = opdObj.GUID;
        } else {
          TAFOPkObject opkObj = Parser.FindOPk(opId);
          if (opkObj != null && opkObj.IsValid) {
            row[TzPostingFilter.tzPosting_BuchGKey_GeschAbwKey]
                .Value = opkObj.GUID;
          }
        }
      }

      string pkKey = this[TAFBkEnum.PkKey].StrValue;
      if (String.IsNullOrEmpty(pkKey) == false) {
        // PKd is tried before PKk. Only a valid match fills ImpPayKey and ImpIBAN32.
        TAFPKdObject pkdObj = Parser.FindPKd(pkKey);
        if (pkdObj != null && pkdObj.IsValid) {
          row[TzPostingFrnFilter.tzPosting_ImpPayKey].Value = pkdObj.ID;
          row[TzPostingFrnFilter.tzPosting_ImpIBAN32].Value =
              pkdObj.row[TzDebtorFrnFilter.tzDebi_IBAN32].Value;
        } else {
          TAFPKkObject pkkObj = Parser.FindPKk(pkKey);
          if (pkkObj != null && pkkObj.IsValid) {
            row[TzPostingFrnFilter.tzPosting_ImpPayKey].Value = pkkObj.ID;
            row[TzPostingFrnFilter.tzPosting_ImpIBAN32].Value =
                pkkObj.row[TzCreditorFrnFilter.tzKredi_IBAN32].Value;
          }
        }
      }

      // The single space is always inserted, so an empty Text2 leaves a trailing space.
      row[TzPostingFilter.tzPosting_BuchText].Value =
          this[TAFBkEnum.Text].StrValue + " " + this[TAFBkEnum.Text2].StrValue;
    }
  }
}
