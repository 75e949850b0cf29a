/*
 * Prepares one imported transaction object and its child postings. Init puts linked postings right
 * after the posting that refers to them. It then stamps each valid posting with this transaction's
 * keys, fills missing accounts from neighbouring postings and hands tax accounts back to the taxed
 * postings. It also pushes payment data into the open item named by an OpId. If a posting carries
 * a GeschAbwKey GUID, the transaction gets BuchArt 3 or 4, and with 3 it takes over that GUID;
 * otherwise BuchArt is Normal or General. PreProcessing walks every transaction object of the
 * table to normalise document numbers and derive the name and date range of the single fiscal-year
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace ATM {
  //-------------------------------------------------------------------------
  public class TAFBlgObject : TAFObject {
    //-------------------------------------------------------------------------
    public TAFBlgObject(TAFTableInfo tafTableInfo)
      : base(tafTableInfo) {
    }

    //-------------------------------------------------------------------------
    public override void Init() {
      base.Init();

      // A positive document number is recorded in Parser.NumArray; zero and negative numbers are
      // not recorded here.
      int idx = row[TzTransactionFilter.tzBuchung_BelegNr].IntValue;
      if (idx > 0) {
        Parser.NumArray.Add(idx);
      }

      // isValid turns true once any valid posting with a GeschAbwKey GUID has Flags 1; rflGUID and
      // opId keep the values of the last such posting.
      bool isValid = false;
      Guid rflGUID = Guid.Empty;
      string opId = null;

      // lastRFL numbers the valid postings from 1, while lastValid and lastNoRFL bound the
      // backward search that a tax row makes for its target posting.
      int typeRFL = 0;
      int lastRFL = 0;
      int lastValid = 0;
      int lastNoRFL = 0;

      // count is taken before reordering and also bounds the second loop.
      int count = childObjects.Count;

      int icnt = 0;
      List<TAFObject> objLst = new List<TAFObject>();
      // Each posting not yet placed is appended, followed by the postings its TIdx and CIdx
      // (1-based) point to. For example, children A,B,C,D where A has TIdx 4 become A,D,B,C.
      while (icnt < count) {
        TAFBkObject bkObj = (TAFBkObject) childObjects[icnt];
        icnt += 1;
        if (objLst.Contains(bkObj) == false) {
          objLst.Add(bkObj);
          int index = bkObj[TAFBkEnum.TIdx].IntValue - 1;
          // icnt is already advanced, so index > icnt only pulls postings at least two places
          // ahead; the next posting comes next anyway, and objLst.Contains keeps every posting
          // once.
          if (index > icnt) {
            TAFBkObject tbkObj = (TAFBkObject) childObjects[index];
            if (objLst.Contains(tbkObj) == false) {
              objLst.Add(tbkObj);
            }
          }
          index = bkObj[TAFBkEnum.CIdx].IntValue - 1;
          if (index > icnt) {
            // Reusing bkObj for the CIdx target does not disturb the loop, which reads the next
            // posting from childObjects at icnt.
            bkObj = (TAFBkObject) childObjects[index];
            if (objLst.Contains(bkObj) == false) {
              objLst.Add(bkObj);
            }
          }
        }
      }

      // childObjects now follows objLst's order, and every later index (i, j, lastValid,
      // lastNoRFL) refers to this new order.
      childObjects.Clear();
      childObjects.AddRange(objLst);

      List<TAFBkObject> lstObject = new List<TAFBkObject>();
      for (int i = 0; i < count; i += 1) {
        TAFBkObject bkObj = (TAFBkObject) childObjects[i];
        if (bkObj.IsValid) {
          lstObject.Add(bkObj);

          lastValid = i;
          // BuchGKeys gets a running number over valid postings only; for example, valid, invalid,
          // valid gives 1 and 2.
          bkObj.row[TzPostingFilter.tzPosting_BuchGKeys].Value = ++lastRFL;
          bkObj.row[TzPostingFilter.tzPosting_Transaction].Value = GUID;
          bkObj.row[TzPostingFrnFilter.tzPosting_ImpBelegNr].Value = idx;

          int bType = bkObj[TAFBkEnum.BType].IntValue;
          string accId = bkObj[TAFBkEnum.AccId].StrValue;

          if (bType == 1) {
            string cAcc = bkObj[TAFBkEnum.CAcc].StrValue;
            // A counter account "Div" (any case) takes the AccId of the nearest earlier BType 0
            // posting and writes it into both ImpCAcc and AccId.
            if (StringComparer.OrdinalIgnoreCase.Compare(cAcc, "Div") == 0) {
              for (int j = i - 1; j >= 0; j -= 1) {
                TAFBkObject pbkObj = (TAFBkObject) childObjects[j];
                if (pbkObj[TAFBkEnum.BType].IntValue == 0) {
                  accId = pbkObj[TAFBkEnum.AccId].StrValue;
                  bkObj.row[TzPostingFrnFilter.tzPosting_ImpCAcc].Value =
                      bkObj[TAFBkEnum.AccId].Value = accId;
                  break;
                }
              }
            }
          } else if (String.IsNullOrEmpty(accId)) {
            // A posting without an account borrows the CAcc of the next later posting that has
            // one, whether that posting is valid or not.
            for (int j = i + 1; j < childObjects.Count; j += 1) {
              TAFBkObject nbkObj = (TAFBkObject) childObjects[j];
              if (String.IsNullOrEmpty(nbkObj[TAFBkEnum.CAcc].StrValue)
                  == false) {
                accId = nbkObj[TAFBkEnum.CAcc].StrValue;
                bkObj.row[TzPostingFrnFilter.tzPosting_ImpCAcc].Value =
                    bkObj[TAFBkEnum.AccId].Value = accId;
                break;
              }
            }

            // Only an error message is added; processing goes on with the empty account.
            if (String.IsNullOrEmpty(accId)) {
              TableParseInfo pti =
                  (TableParseInfo) Parser.Data[TzTable.TzTransaction];
              string strMessage = TzLocalization.CreateText(156506,
                  "Transaction [buchung.BelegNr = '{0}']: can't recognize account for posting",
                  idx);
              pti.AddError(strMessage);
            }
          }

          Guid id = bkObj.row[TzPostingFilter.tzPosting_BuchGKey_GeschAbwKey]
                        .GuidValue;
          // Only postings linked by a GeschAbwKey GUID update open items, and each one overwrites
          // rflGUID and opId for the code after the loop.
          if (id != Guid.Empty) {
            rflGUID = id;
            opId = bkObj[TAFBkEnum.OpId].StrValue;
            if (bkObj[TAFBkEnum.Flags].IntValue == 1) {
              isValid = true;
            }

            TAFAccObject accObj = Parser.FindAcc(accId);
            // accountIndex is the account's ID only for a valid entry that is an account,
            // otherwise -1.
            int accountIndex = (accObj != null) && accObj.IsValid &&
                                       accObj.IsAccount
                                   ? accObj.ID
                                   : -1;
            // The OpId is looked up among OPd objects first; the OPk lookup runs only when no
            // valid OPd is found.
            TAFOPdObject opdObj = Parser.FindOPd(opId);
            if (opdObj != null && opdObj.IsValid) {
              opdObj.row[TzInvoiceFrnFilter.tzOPdebi_PaymentAccId].Value =
                  accId;

              // The payment method's bank and account are filled only while no bank is set, so
              // existing values are kept.
              if ((opdObj.dr_PayMethod != null) &&
                  String.IsNullOrEmpty(opdObj.dr_PayMethod
                          [TzPayMethodFrnFilter.tzPayMethod_Bank]
                              .StringValue)) {
                opdObj.dr_PayMethod[TzPayMethodFrnFilter.tzPayMethod_Bank]
                    .Value = accId;
                opdObj.dr_PayMethod[TzPayMethodFilter.tzPayMethod_Account]
                    .Value = accountIndex;
              }

              // With setFibuDatum the open item takes this transaction's date.
              if (opdObj.setFibuDatum) {
                DateTime fibuDate = row[TzTransactionFilter.tzBuchung_Datum]
                                        .DateValue;
                opdObj.row[TzInvoiceFilter.tzOPdebi_FibuDatum].Value =
                    fibuDate;
              }
            } else {
              // Same updates as the OPd branch, applied to the OPk fields.
              TAFOPkObject opkObj = Parser.FindOPk(opId);
              if ((opkObj != null) && opkObj.IsValid) {
                opkObj.row[TzInvoiceFrnFilter.tzOPkredi_PaymentAccId].Value =
                    accId;

                if (opkObj.dr_PayMethod != null &&
                    String.IsNullOrEmpty(
                        opkObj.dr_PayMethod[TzPayMethodFrnFilter
                                                .tzPayMethod_Bank]
                            .StringValue)) {
                  opkObj.dr_PayMethod[TzPayMethodFrnFilter.tzPayMethod_Bank]
                      .Value = accId;
                  opkObj.dr_PayMethod[TzPayMethodFilter.tzPayMethod_Account]
                      .Value = accountIndex;
                }

                if (opkObj.setFibuDatum) {
                  DateTime fibuDate = row[TzTransactionFilter.tzBuchung_Datum]
                                          .DateValue;
                  opkObj.row[TzInvoiceFilter.tzOPkredi_FibuDatum].Value =
                      fibuDate;
                }
              }
            }
          }
        } else if (bkObj[TAFBkEnum.BType].IntValue == 2) {
          // An invalid BType 2 row carries a tax account. It is handed to the nearest valid
          // posting with a TaxId, searching back from the last valid posting down to the previous
          // such tax row.
          string accId = bkObj[TAFBkEnum.AccId].StrValue;

          if (!String.IsNullOrEmpty(accId)) {
            // taxIndex stays -1 when the account is not found or not valid.
            int taxIndex = -1;
            TAFAccObject accObj = Parser.FindAcc(accId);
            if (accObj != null && accObj.IsValid) {
              taxIndex = accObj.ID;
            }

            for (int j = lastValid; j >= lastNoRFL; j -= 1) {
              TAFBkObject nbkObj = (TAFBkObject) childObjects[j];
              if (String.IsNullOrEmpty(nbkObj[TAFBkEnum.TaxId].StrValue) ==
                      false &&
                  nbkObj.IsValid) {
                nbkObj.row[TzPostingFilter.tzPosting_TaxAccount].Value = taxIndex;
                nbkObj.row[TzPostingFrnFilter.tzPosting_TaxAccId].Value =
                    accId;
                break;
              }
            }

            // lastNoRFL moves to this row, so the next tax row's search stops here and cannot
            // reassign earlier postings.
            lastNoRFL = i;
          }
        }
      }

      TAFBkObjectComparer pdk = new TAFBkObjectComparer();

      // Without a GeschAbwKey GUID the transaction is Normal. It becomes General when exactly two
      // valid postings swap accounts: the first's ImpCAcc equals the second's ImpDAcc and vice
      // versa, compared after trimming.
      if (rflGUID == Guid.Empty) {
        // BKART_NORMAL = 2
        TzTransactionType tvalue = TzTransactionType.tzTransaction_Normal;

        if (lstObject.Count == 2) {
          TAFBkObject bkObject1 = lstObject[0];
          TAFBkObject bkObject2 = lstObject[1];

          if (bkObject1.row[TzPostingFrnFilter.tzPosting_ImpCAcc]
                  .StringTrimValue ==
                  bkObject2.row[TzPostingFrnFilter.tzPosting_ImpDAcc]
                      .StringTrimValue &&
              bkObject2.row[TzPostingFrnFilter.tzPosting_ImpCAcc]
                  .StringTrimValue ==
                  bkObject1.row[TzPostingFrnFilter.tzPosting_ImpDAcc]
                      .StringTrimValue) {
            tvalue = TzTransactionType.tzTransaction_General;
          }
        }

        row[TzTransactionFilter.tzBuchung_BuchArt].Value = (int) tvalue;
      } else {
        // lstObject cannot be empty here, because isValid is only set by a valid posting.
        if (isValid) {
          TAFBkObject firstBkObject = lstObject[0];
          // The comparer sort runs only when the first valid posting does not itself have Flags 1.
          if (firstBkObject[TAFBkEnum.Flags].IntValue != 1) {
            lstObject.Sort(pdk);
          }

          TAFOPdObject opdObj = Parser.FindOPd(opId);
          // Amounts are copied only into an item without MVal. If the OPd is missing, invalid or
          // already has MVal, the OPk with the same OpId is tried instead.
          if (opdObj != null && opdObj.IsValid &&
              opdObj[TAFOPdEnum.MVal].Value == null) {
            firstBkObject = lstObject[0];

            // Amounts come from the first posting after the optional sort.
            opdObj.row[TzInvoiceFilter.tzOPdebi_SyMBetrag].Value =
                firstBkObject
                    .row[TzPostingFrnFilter.tzPosting_ImpFWBetragMwSt]
                    .DecimalValue;
            opdObj.row[TzInvoiceFilter.tzOPdebi_MBetrag].Value = firstBkObject
                                                                     .row[
                                                                         TzPostingFrnFilter
                                                                             .tzPosting_ImpBetragMwSt]
                                                                 .DecimalValue;
            opdObj.row[TzInvoiceFilter.tzOPdebi_MBetragInternal].Value =
                firstBkObject.row[TzPostingFilter.tzPosting_BetragWahrungKurs]
                    .DecimalValue;
          } else {
            TAFOPkObject opkObj = Parser.FindOPk(opId);
            if (opkObj != null && opkObj.IsValid &&
                opkObj[TAFOPkEnum.MVal].Value == null) {
              firstBkObject = lstObject[0];

              opkObj.row[TzInvoiceFilter.tzOPkredi_SyMBetrag].Value =
                  firstBkObject
                      .row[TzPostingFrnFilter.tzPosting_ImpFWBetragMwSt]
                      .DecimalValue;
              opkObj.row[TzInvoiceFilter.tzOPkredi_MBetrag].Value =
                  firstBkObject
                      .row[TzPostingFrnFilter.tzPosting_ImpBetragMwSt]
                      .DecimalValue;
              opkObj.row[TzInvoiceFilter.tzOPkredi_MBetragInternal].Value =
                  firstBkObject.row[TzPostingFilter.tzPosting_BetragWahrungKurs]
                      .DecimalValue;
            }
          }

          // The transaction takes rflGUID as its own GUID, and the loop below overwrites each
          // posting's Transaction field, which still holds the old GUID.
          GUID = rflGUID;
          row[TzTransactionFilter.tzBuchung_Guid].Value = GUID;
          row[TzTransactionFilter.tzBuchung_BuchArt].Value = 3; // V1_1_ENHANCE BKART_RFL
          // BuchGKeys is renumbered from 1 in lstObject's possibly sorted order, replacing the
          // numbering from the first loop.
          typeRFL = 0;
          foreach (TAFBkObject bkObj in lstObject) {
            bkObj.row[TzPostingFilter.tzPosting_BuchGKeys].Value =
                ++typeRFL;
            // HKz 8 is kept; any other value becomes 2.
            if (bkObj.row[TzPostingFilter.tzPosting_BuchHKz].IntValue !=
                8) // V1_1_ENHANCE: HK_BONUS
            {
              bkObj.row[TzPostingFilter.tzPosting_BuchHKz].Value =
                  2; // V1_1_ENHANCE: HK_RFL
            }
            bkObj.row[TzPostingFilter.tzPosting_BuchGKey_GeschAbwKey].Value =
                rflGUID;
            bkObj.row[TzPostingFilter.tzPosting_Transaction].Value = rflGUID;
          }
        } else {
          // Without Flags 1, BuchArt is 4 and only the first valid posting whose GeschAbwKey
          // equals rflGUID gets HKz 3.
          row[TzTransactionFilter.tzBuchung_BuchArt].Value = 4; // V1_1_ENHANCE BKART_RFM
          foreach (TAFBkObject bkObj in lstObject) {
            Guid guid2 = bkObj
                .row[TzPostingFilter.tzPosting_BuchGKey_GeschAbwKey]
                .GuidValue;
            if (guid2 == rflGUID) {
              bkObj.row[TzPostingFilter.tzPosting_BuchHKz]
                  .Value = 3; // V1_1_ENHANCE: HK_SOLL
              break;
            }
          }
        }
      }
    }

    //-------------------------------------------------------------------------
    public override void PreProcessing() {
      base.PreProcessing();

      // Nothing happens unless the fiscal-year addon table has exactly one row; then every valid
      // transaction object of this table is normalised and its date feeds the year range.
      TzDataTable datatable = Parser.AddonTable(TzTable.tzGeschaeftsJahr);
      if (datatable.Rows.Count == 1) {
        TzDataRow dr = datatable.Rows[0];

        DateTime min = DateTime.MaxValue;
        DateTime max = DateTime.MinValue;

        foreach (TAFObject obj in tafTableInfo.Objects) {
          if (obj is TAFBlgObject) {
            TAFBlgObject tobj = obj as TAFBlgObject;
            if (tobj.IsValid) {
              // An empty BlgNr forces the number to 0, so it is handled below like a missing
              // number.
              if (String.IsNullOrEmpty(tobj[TAFBlgEnum.BlgNr].StrValue)) {
                tobj.row[TzTransactionFilter.tzBuchung_BelegNr].Value = 0;
              }

              int id = tobj.row[TzTransactionFilter.tzBuchung_BelegNr].IntValue;
              int bnr = id;
              // A negative number is replaced by the value NumArray.Add returns for its absolute
              // value, with a message naming the old and new number; 0 becomes -1; positive
              // numbers stay.
              if (id < 0) {
                bnr = Parser.NumArray.Add(Math.Abs(id));
                string message = TzLocalization.CreateText(155536,
                    "Transaction [buchung.BelegNr = '{0}'] has been converted to '{1}'",
                    id, bnr);
                TableParseInfo pti =
                    (TableParseInfo) Parser.Data[TzTable.TzTransaction];
                pti.AddError(message);
              } else if (id == 0) {
                bnr = -1;
              }

              tobj.row[TzTransactionFilter.tzBuchung_BelegNr].Value = bnr;

              DateTime date = tobj.row[TzTransactionFilter.tzBuchung_Datum]
                                  .DateValue;
              // DateTime.MinValue and MaxValue are skipped, so unset dates do not widen the range.
              if (date > DateTime.MinValue && date < min) {
                min = date;
              }

              if (date < DateTime.MaxValue && date > max) {
                max = date;
              }
            }
          }
        }

        // Without any usable date, the current date serves as both ends.
        if (min == DateTime.MaxValue) {
          min = DateTime.Now;
        }

        if (max == DateTime.MinValue) {
          max = DateTime.Now;
        }

        string name = String.Empty;
        // The name shows both years when they differ, for example a first date in year Y and a
        // last one in Y+1 give "Y/Y+1"; otherwise it is the single year.
        if (max.Year != min.Year) {
          name = min.Year + "/" + max.Year;
        } else {
          name = min.Year.ToString();
        }

        // The range is widened to whole calendar years, from 1 January of the first year to 31
        // December of the last.
        min = new DateTime(min.Year, 1, 1);
        max = new DateTime(max.Year, 12, 31);

        // Client-only imports leave the fiscal-year row unchanged, but the VAT period start below
        // is still set.
        if (Parser.Settings.ImportKind !=
            TzImportKind.tzImport_ClientOnly) {
          dr[TzFiscalYearFilter.tzGeschJahr_Bezeichnung].Value = name;
          dr[TzFiscalYearFilter.tzGeschJahr_DtVon].Value =
              dr[TzFiscalYearFilter.tzGeschJahr_DtVJZ].Value = min.Date;
          dr[TzFiscalYearFilter.tzGeschJahr_DtBis].Value =
              dr[TzFiscalYearFilter.tzGeschJahr_DtBisJZ].Value = max.Date;
        }

        // A single VAT period row starts on the first day of the fiscal range.
        datatable = Parser.AddonTable(TzTable.tzMwSt_Abrechnung);
        if (datatable.Rows.Count == 1) {
          datatable.Rows[0][TzVATPeriodFilter.tzMwStAbr_Von].Value = min;
        }
      }
    }
  }
}
