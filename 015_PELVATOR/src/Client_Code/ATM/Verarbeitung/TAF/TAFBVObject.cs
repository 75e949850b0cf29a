/*
 * Turns parsed TAF records into rows for four kinds of data: debtor and creditor open items, and
 * debtor and creditor master records. Each class overrides Init, calls base.Init first, then fills
 * its own row from its parsed fields and from lookups through Parser. Each master Init builds one
 * row in the Zahlungsweg table, stores it in its list_PayMethod and points Kontoverbindung at it.
 * An open item takes the master's list by reference, defaults to its first entry, then matches a
 * row by bank id and account or creates one and appends it to that same list. So an open item sees
 * a master's payment rows only if that master's Init has already run.
 */
namespace ATM {

  using System;
  using System.Collections.Generic;
  using IxtaVik;

  /// <summary>
  /// Builds a debtor open item. It fixes the posting and due dates, normalises the foreign value
  /// and rate, links the debtor master, and picks or creates the payment-method row whose ID ends
  /// up in Kontoverbindung.
  /// </summary>
  public class TAFOPdObject : TAFObject {
    /// <summary>
    /// The payment row this item uses: the master's first row, a row matched by bank id and
    /// account, or a newly created row. It stays null when there is no master, the master has no
    /// rows and no bank data is given.
    /// </summary>
    public TzDataRow dr_PayMethod;

    /// <summary>
    /// Set when the posting date should come from the file but DateF is empty, so the row keeps its
    /// existing Fibudatum. Init only sets it and never reads it.
    /// </summary>
    public bool      setFibuDatum;

    public TAFOPdObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) {}

    public override void Init() {
      base.Init();
      // An invalid record gets nothing beyond base.Init, and dr_PayMethod stays unset.
      if (!this.IsValid) {
        return;
      }

      // A local empty list lets the bank search and the final Add run without a null check when no
      // debtor master is found. In that case the appended row is kept only in the table.
      List<TzDataRow> list_PayMethod = new List<TzDataRow>();

      // Zahlungsdatum (Fibudatum)
      DateTime date = this.row[TzInvoiceFilter.Fibudatum].DateValue;
      // DateF replaces the posting date when the setting forces it or when DateO is missing. The
      // local date then feeds the due-date calculation below, so this step must run before it.
      if (Parser.Settings.UseFibuDatum || this[TAFOPdEnum.DateO].Value == null) {
        if (this[TAFOPdEnum.DateF].Value != null) {
          date                                           = this[TAFOPdEnum.DateF].DateValue;
          this.row[TzInvoiceFilter.Fibudatum].Value = date;
        } else {
          this.setFibuDatum = true;
        }
      }

      // Zahlungsziel
      int? payTerm           = null;
      var  zabID             = this[TAFOPdEnum.ZabId].StrValue;
      // Without a ZabId, payTerm stays null and no due date is derived.
      if (!string.IsNullOrEmpty(zabID)) {
        var zahlungsziel = Parser.FindZab(zabID);
        if (zahlungsziel != null && zahlungsziel.IsValid) {
          this.row[TzInvoiceFilter.Zahlungsziel].Value = zahlungsziel.ID;
          // Only a found and valid term supplies the number of days. An unresolved id leaves
          // Zahlungsziel untouched.
          payTerm                                             = zahlungsziel.row[TzPayTermFilter.Faelligkeit].IntValue;
        }
      }

      // Fälligkeit (Fibudatum + Faelligkeit)
      if (this[TAFOPdEnum.DateD].Value == null && payTerm != null) {
        // A due date given in the file wins. Otherwise a term of 30 days sets the due date to the
        // posting date plus 30 days.
        this.row[TzInvoiceFilter.Faelligkeit].Value = date.AddDays(payTerm.Value);
      }

      // Rate
      if (this[TAFOPdEnum.MVal].Value != null) {
        // With no foreign value, the foreign amount mirrors the local one and the rate is 1.
        if (this[TAFOPdEnum.FVal].Value == null) {
          this.row[TzInvoiceFilter.Frn_Wert].Value = this.row[TzInvoiceFilter.Loc_Wert].Value;
          this.row[TzInvoiceFilter.Rate].Value     = 1;
        } else {
          var locVal = this.row[TzInvoiceFilter.Loc_Wert].DecimalValue;
          var frnVal = this.row[TzInvoiceFilter.Frn_Wert].DecimalValue;
          // A foreign value of zero is treated as absent. For example, local 100 and foreign 0
          // become foreign 100, which is also written back to the row.
          if (frnVal == 0) {
            this.row[TzInvoiceFilter.Frn_Wert].Value = frnVal = locVal;
          }

          // The default rate of 1 stays when the local value is 0, because CalcRate is then
          // skipped. Otherwise CalcRate may overwrite it through the ref parameter.
          var oldrate = 1.0m;
          if (locVal != 0) {
            TzFormat.CalcRate(locVal, frnVal, 1, ref oldrate);
          }

          this.row[TzInvoiceFilter.Rate].Value = oldrate;
        }
      }

      // Debitor
      this.row[TzInvoiceFilter.PosSoll].Value = 2;

      // -1 marks "no payment row". It remains the final Kontoverbindung when no master row,
      // matching row or new row is found.
      int    pkMetID = -1;
      var    pkKey   = this[TAFOPdEnum.PkKey].StrValue;
      string pkAcc   = string.Empty;
      if (!string.IsNullOrEmpty(pkKey)) {
        var debitor = Parser.FindPKd(pkKey);
        if (debitor != null && debitor.IsValid) {
          // Zahlungen
          list_PayMethod = debitor.list_PayMethod;
          // list_PayMethod now refers to the master's own list, not a copy. Rows appended at the
          // end of Init therefore become visible to later open items of the same debtor.
          if (list_PayMethod.Count > 0) {
            this.dr_PayMethod = list_PayMethod[0];
            pkMetID           = this.dr_PayMethod.ID;
            // The trimmed account of the first payment row is later used to look up the currency
            // for a newly created row.
            pkAcc             = this.dr_PayMethod[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].StringTrimValue;
          }

          this.row[TzInvoiceFrnFilter.Kontonr].Value   = debitor.row[TzDebtorFrnFilter.AdrNr].StringValue;
          this.row[TzInvoiceFilter.Adresse].Value = debitor.row[TzDebtorFilter.AdrId].IntValue;
          // This value is replaced by pkMetID at the end of Init, so it never survives.
          this.row[TzInvoiceFilter.Kontoverbindung].Value = debitor.row[TzDebtorFilter.Kontoverbindung].IntValue;
        }
      }

      // Runs whether or not a debtor was found, so without a master it copies whatever Kontonr
      // already holds.
      this.row[TzInvoiceFrnFilter.Konto_Sachsbearbeiter].Value = this.row[TzInvoiceFrnFilter.Kontonr].Value;

      // Buchungstext
      this.row[TzInvoiceFilter.Buchungstext].Value = this[TAFOPdEnum.Text].StrValue + " " + this[TAFOPdEnum.Text2].StrValue;

      // IBAN
      var bankId = this[TAFOPdEnum.BnkId].StrValue;
      var bankAc = this[TAFOPdEnum.BnkAc].StrValue;
      var iban2  = this[TAFOPdEnum.IBAN].StrValue;
      // The bank account wins over the IBAN. With BnkAc empty and IBAN set, t is the IBAN.
      var t      = string.IsNullOrEmpty(bankAc) ? iban2 : bankAc;
      // Both a bank id and an account or IBAN are needed. Otherwise the default from the master
      // stays.
      if (!string.IsNullOrEmpty(bankId) && !string.IsNullOrEmpty(t)) {
        // Bankvorgang suchen
        var dr_newPay = false;
        foreach (var dr in list_PayMethod) {
          // The first row with equal bank id and equal account text wins. dr_newPay is set on a
          // match, so false means a new row must be created.
          if (dr[TzPayMethodFrnFilter.BankId].StringValue == bankId && dr[TzPayMethodFilter.BankAc].StringValue == t) {
            this.dr_PayMethod = dr;
            pkMetID           = dr.ID;
            dr_newPay         = true;
            break;
          }
        }

        if (dr_newPay == false) {
          // neuer Bankvorgang
          var mode = this[TAFOPdEnum.Payit].IntValue;
          var type = TzPaymentType.Ueberweisungsan;
          // Modes 1, 2, 3 and 9 select the SEPA type. Every other mode, including 0 for an empty
          // field, keeps Ueberweisungsan.
          switch (mode) {
            case 1:
            case 2:
            case 3:
            case 9:
              type = TzPaymentType.SEPAUeberweisungsentw;
              // The IBAN replaces t only for the new row. The search above has already compared
              // against the original t.
              if (!string.IsNullOrEmpty(iban2)) {
                t = iban2;
              }

              break;
          }

          // Bankvorgang erstellen
          var table = this.Parser.AddonTable(TzTable.Zahlungsweg);
          this.dr_PayMethod = table.NewRow();
          // One new ID becomes both the row key and pkMetID, which later links the invoice to this
          // row.
          pkMetID           = this.dr_PayMethod.ID = this.Parser.NewID();
          // Adresse and Kontonr carry master data only if a debtor was found above.
          this.dr_PayMethod[TzPayMethodFilter.Debitor].Value  = this.row[TzInvoiceFilter.Adresse].Value;
          this.dr_PayMethod[TzPayMethodFrnFilter.Kontonr].Value    = this.row[TzInvoiceFrnFilter.Kontonr].Value;
          this.dr_PayMethod[TzPayMethodFilter.Seriennummer].Value = 2;
          this.dr_PayMethod[TzPayMethodFilter.BankkontoNr].Value = -1;
          this.dr_PayMethod[TzPayMethodFilter.Kontoverbindung].Value = -1;
          this.dr_PayMethod[TzPayMethodFrnFilter.BankId].Value = bankId;

          this.dr_PayMethod[TzPayMethodFilter.BankAc].Value       = t;
          this.dr_PayMethod[TzPayMethodFilter.Bezahlart].Value          = (int) type;

          // Currency
          string currency = null;
          // pkAcc is empty when the master had no payment rows. Only a null result is checked
          // here, not IsValid.
          var accObj = this.Parser.FindAcc(pkAcc);
          if (accObj != null) {
            this.dr_PayMethod[TzPayMethodFilter.Bankverbindung].Value    = accObj.row.ID;
            this.dr_PayMethod[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].Value = pkAcc;
            var curId = accObj[TAFAccEnum.CurId].StrValue;
            if (!string.IsNullOrEmpty(curId)) {
              currency = curId;
            }
          }

          // Empty unless a currency was found. With currency EUR, it holds the localized payment
          // type text, a dash and EUR.
          this.dr_PayMethod[TzPayMethodFilter.iBeznKontoverbdg].Value = string.IsNullOrWhiteSpace(currency) ? string.Empty : TzLocalization.GetEnumText(type, false) + "-" + currency;

          // Adding the row to the shared list lets a later open item with the same bank data match
          // it instead of creating a duplicate.
          table.Rows.Add(this.dr_PayMethod);
          list_PayMethod.Add(this.dr_PayMethod);
        }
      }

      // Stammdaten übergeben (Zahlungsweg)
      this.row[TzInvoiceFilter.Kontoverbindung].Value = pkMetID;
    }
  }

  /// <summary>
  /// Builds a creditor open item. The steps follow the debtor open item, but with the creditor
  /// master, a wider mapping of payment modes and no IBAN substitution.
  /// </summary>
  public class TAFOPkObject : TAFObject {
    /// <summary>
    /// The payment row finally used by this item. It is null when there is no master row, no match
    /// and no bank data.
    /// </summary>
    public TzDataRow dr_PayMethod;

    /// <summary>
    /// Set when the posting date should come from DateF but that field is empty. It is not read in
    /// this class.
    /// </summary>
    public bool      setFibuDatum;

    public TAFOPkObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) {}

    /// <summary>
    /// Mirrors the debtor Init step for step. Posting date, term, due date and rate are computed
    /// identically, and differences show up only from the creditor section on.
    /// </summary>
    public override void Init() {
      base.Init();
      if (!this.IsValid) {
        return;
      }

      List<TzDataRow> list_PayMethod = new List<TzDataRow>();

      // Zahlungsdatum (Fibudatum)
      DateTime date = this.row[TzInvoiceFilter.Fibudatum].DateValue;
      // The posting date must be settled here because the due date below is added to it.
      if (Parser.Settings.UseFibuDatum || this[TAFOPdEnum.DateO].Value == null) {
        if (this[TAFOPkEnum.DateF].Value != null) {
          date                                           = this[TAFOPkEnum.DateF].DateValue;
          this.row[TzInvoiceFilter.Fibudatum].Value = date;
        } else {
          this.setFibuDatum = true;
        }
      }

      // Zahlungsziel
      int? payTerm           = null;
      var  zabID             = this[TAFOPkEnum.ZabId].StrValue;
      if (!string.IsNullOrEmpty(zabID)) {
        var zahlungsziel = Parser.FindZab(zabID);
        if (zahlungsziel != null && zahlungsziel.IsValid) {
          this.row[TzInvoiceFilter.Zahlungsziel].Value = zahlungsziel.ID;
          payTerm                                             = zahlungsziel.row[TzPayTermFilter.Faelligkeit].IntValue;
        }
      }

      // Fälligkeit (Fibudatum + Faelligkeit)
      if (this[TAFOPkEnum.DateD].Value == null && payTerm != null) {
        // The term's days are added to the posting date only when the file gives no due date.
        this.row[TzInvoiceFilter.Faelligkeit].Value = date.AddDays(payTerm.Value);
      }

      // Rate
      if (this[TAFOPkEnum.MVal].Value != null) {
        if (this[TAFOPkEnum.FVal].Value == null) {
          this.row[TzInvoiceFilter.Frn_Wert].Value = this.row[TzInvoiceFilter.Loc_Wert].Value;
          this.row[TzInvoiceFilter.Rate].Value     = 1;
        } else {
          var locVal = this.row[TzInvoiceFilter.Loc_Wert].DecimalValue;
          var frnVal = this.row[TzInvoiceFilter.Frn_Wert].DecimalValue;
          // A zero foreign value falls back to the local value before the rate is computed.
          if (frnVal == 0) {
            this.row[TzInvoiceFilter.Frn_Wert].Value = frnVal = locVal;
          }

          // The rate stays 1 when the local value is 0, because CalcRate is skipped.
          var oldrate = 1.0m;
          if (locVal != 0) {
            TzFormat.CalcRate(locVal, frnVal, 1, ref oldrate);
          }

          this.row[TzInvoiceFilter.Rate].Value = oldrate;
        }
      }

      // Kreditor
      this.row[TzInvoiceFilter.PosSoll].Value = 3;

      // Stays -1 unless a master payment row, a matching row or a new row supplies an ID.
      int    pkMetID = -1;
      var    pkKey   = this[TAFOPkEnum.PkKey].StrValue;
      string pkAcc   = string.Empty;
      if (!string.IsNullOrEmpty(pkKey)) {
        var creditor = Parser.FindPKk(pkKey);
        if (creditor != null && creditor.IsValid) {
          // Zahlungen
          list_PayMethod = creditor.list_PayMethod;
          // The creditor's list is shared by reference, so rows appended below stay with that
          // creditor for later items.
          if (list_PayMethod.Count > 0) {
            this.dr_PayMethod = list_PayMethod[0];
            pkMetID           = this.dr_PayMethod.ID;

            // Unlike the debtor branch, the account is not trimmed, so surrounding spaces reach
            // the FindAcc lookup.
            pkAcc = this.dr_PayMethod[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].StringValue;
          }

          this.row[TzInvoiceFrnFilter.Kontonr].Value   = creditor.row[TzCreditorFrnFilter.AdrNr].StringValue;
          this.row[TzInvoiceFilter.Adresse].Value = creditor.row[TzCreditorFilter.AdrId].IntValue;
          // Overwritten with pkMetID at the end of Init.
          this.row[TzInvoiceFilter.Kontoverbindung].Value = creditor.row[TzCreditorFilter.Kontoverbindung].IntValue;
        }
      }

      this.row[TzInvoiceFrnFilter.Konto_Sachsbearbeiter].Value = this.row[TzInvoiceFrnFilter.Kontonr].Value;

      // Buchungstext
      this.row[TzInvoiceFilter.Buchungstext].Value = this[TAFOPkEnum.Text].StrValue + " " + this[TAFOPkEnum.Text2].StrValue;

      // IBAN
      var bankId = this[TAFOPkEnum.BnkId].StrValue;
      var bankAc = this[TAFOPkEnum.BnkAc].StrValue;
      var iban2  = this[TAFOPkEnum.IBAN].StrValue;
      var t      = string.IsNullOrEmpty(bankAc) ? iban2 : bankAc;
      // Without a bank id and an account or IBAN, the item keeps the master's first payment row.
      if (!string.IsNullOrEmpty(bankId) && !string.IsNullOrEmpty(t)) {
        // Bankvorgang suchen
        var dr_newPay = false;
        foreach (var dr in list_PayMethod) {
          // Compares against the account when BnkAc is given, else against the IBAN.
          if (dr[TzPayMethodFrnFilter.BankId].StringValue == bankId && dr[TzPayMethodFilter.BankAc].StringValue == t) {
            this.dr_PayMethod = dr;
            pkMetID           = dr.ID;
            dr_newPay         = true;
            break;
          }
        }

        if (dr_newPay == false) {
          // neuer Bankvorgang
          var mode = this[TAFOPkEnum.Payit].IntValue;
          var type = TzPaymentType.Ueberweisungsan;
          // Maps the payment modes 1 to 12 onto types. Any other value keeps Ueberweisungsan, and
          // unlike the debtor side, t is never swapped for the IBAN.
          switch (mode) {
            case 1:
            case 2:
            case 3:
              type = TzPaymentType.SEPAUeberweisungsanw;
              break;
            case 8:
              type = TzPaymentType.Scheckanw;
              break;
            case 7:
              type = TzPaymentType.Sonstige;
              break;
            case 4:
              type = TzPaymentType.SEPAAbbuchung;
              break;
            case 5:
              type = TzPaymentType.SEPALastschriftanw;
              break;
            case 6:
              type = TzPaymentType.SEPARueckErlLastschriftanw;
              break;
            case 9:
              type = TzPaymentType.SEPAGutschrift;
              break;
            case 10:
            case 11:
            case 12:
              type = TzPaymentType.LZB;
              break;
          }

          // Bankvorgang erstellen
          var table = this.Parser.AddonTable(TzTable.Zahlungsweg);
          this.dr_PayMethod = table.NewRow();
          // The new ID serves both as the row key and as the value Kontoverbindung receives at the
          // end.
          pkMetID            = this.dr_PayMethod.ID = this.Parser.NewID();
          this.dr_PayMethod[TzPayMethodFilter.Debitor].Value  = this.row[TzInvoiceFilter.Adresse].Value;
          this.dr_PayMethod[TzPayMethodFrnFilter.Kontonr].Value    = this.row[TzInvoiceFrnFilter.Kontonr].Value;
          // Uses 3 where the debtor side uses 2, the same value written to PosSoll for this item.
          this.dr_PayMethod[TzPayMethodFilter.Seriennummer].Value = 3;
          this.dr_PayMethod[TzPayMethodFilter.BankkontoNr].Value       = -1;
          this.dr_PayMethod[TzPayMethodFilter.Kontoverbindung].Value     = -1;
          this.dr_PayMethod[TzPayMethodFrnFilter.BankId].Value        = bankId;
          this.dr_PayMethod[TzPayMethodFilter.BankAc].Value       = t;
          this.dr_PayMethod[TzPayMethodFilter.Bezahlart].Value          = (int) type;

          // Currency
          string currency = null;
          // Only a null result is checked. The account comes from the master's first payment row,
          // or is empty.
          var accObj = this.Parser.FindAcc(pkAcc);
          if (accObj != null) {
            this.dr_PayMethod[TzPayMethodFilter.Bankverbindung].Value    = accObj.row.ID;
            this.dr_PayMethod[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].Value = pkAcc;
            var curId = accObj[TAFAccEnum.CurId].StrValue;
            if (!string.IsNullOrEmpty(curId)) {
              currency = curId;
            }
          }

          // Left empty when no currency was found. Otherwise it holds the type text and the
          // currency joined by a dash.
          this.dr_PayMethod[TzPayMethodFilter.iBeznKontoverbdg].Value = string.IsNullOrWhiteSpace(currency) ? string.Empty : TzLocalization.GetEnumText(type, false) + "-" + currency;

          table.Rows.Add(this.dr_PayMethod);
          // Appending to the master's list lets later items of this creditor match this row.
          list_PayMethod.Add(this.dr_PayMethod);
        }
      }

      // Stammdaten übergeben (Zahlungsweg)
      this.row[TzInvoiceFilter.Kontoverbindung].Value = pkMetID;
    }
  }

  /// <summary>
  /// Builds a debtor master record. It resolves the address, the payment term and the tax account,
  /// and always creates exactly one payment-method row for it.
  /// </summary>
  public class TAFPKdObject : TAFObject {
    /// <summary>
    /// Holds the payment row created in Init. Open items read and append to this list, so it grows
    /// beyond one entry when they create rows.
    /// </summary>
    public List<TzDataRow> list_PayMethod = new List<TzDataRow>();

    public TAFPKdObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) {}

    /// <summary>
    /// There is no IsValid check after base.Init, so a payment row is created for every record.
    /// </summary>
    public override void Init() {
      base.Init();

      // Adresse
      var adrNr = this[TAFPKdEnum.AdrId].StrValue;
      var adr   = Parser.FindAdr(adrNr);
      // The raw address number is kept in both branches. AdrId is set only when the address
      // resolves.
      if (adr != null && adr.IsValid) {
        this.row[TzDebtorFilter.AdrId].Value     = adr.ID;
        this.row[TzDebtorFrnFilter.AdrNr].Value = adrNr;
      } else {
        this.row[TzDebtorFrnFilter.AdrNr].Value = adrNr;
      }

      // Zahlungsziel
      var zabId = this[TAFPKdEnum.ZabId].StrValue;
      if (!string.IsNullOrEmpty(zabId)) {
        var zahlungsziel = Parser.FindZab(zabId);
        // An unresolved term keeps its raw id in Fremdzahlungsziel instead of being dropped.
        if (zahlungsziel != null && zahlungsziel.IsValid) {
          this.row[TzDebtorFilter.Zahlungsziel].Value = zahlungsziel.ID;
        } else {
          this.row[TzDebtorFrnFilter.Fremdzahlungsziel].Value = zabId;
        }
      }

      // Steuercode
      var gAcc = this[TAFPKdEnum.GAcc].StrValue;
      if (!string.IsNullOrEmpty(gAcc)) {
        var sku = Parser.FindAcc(gAcc);
        if (sku != null && sku.IsValid) {
          this.row[TzDebtorFilter.SteuerId].Value = sku.ID;
        }

        // The raw code is stored even when the account lookup fails.
        this.row[TzDebtorFrnFilter.Frn_Steuercode].Value = gAcc;
      }

      // Zahlungsweg
      var accId   = this[TAFPKdEnum.AccId].StrValue;
      var bankAc  = this[TAFPKdEnum.BnkAc].StrValue;
      var iban    = this[TAFPKdEnum.IBAN].StrValue;
      // Prefers the bank account, and falls back to the IBAN when it is empty.
      var t       = string.IsNullOrEmpty(bankAc) ? iban : bankAc;

      var type = TzPaymentType.Ueberweisungsan;
      var payMethod = this[TAFPKdEnum.Payit].StrValue;
      // An empty Payit field keeps Ueberweisungsan. Modes 1, 2, 3 and 9 select SEPA and switch t
      // to the IBAN when one is given.
      if (!string.IsNullOrEmpty(payMethod)) {
        switch (this[TAFPKdEnum.Payit].IntValue) {
          case 1:
          case 2:
          case 3:
          case 9:
            type = TzPaymentType.SEPAUeberweisungsentw;
            if (!string.IsNullOrEmpty(iban)) {
              t = iban;
            }

            break;
        }
      }

      // Zahlungsvorgang erstellen
      var table = Parser.AddonTable(TzTable.Zahlungsweg);
      // The row is created even without any bank data, so each master gets exactly one row here.
      var debitor = table.NewRow();
      debitor.ID = Parser.NewID();

      // Reads AdrId, which the address step set only for a found address.
      debitor[TzPayMethodFilter.Debitor].Value     = this.row[TzDebtorFilter.AdrId].IntValue;
      debitor[TzPayMethodFilter.BankAc].Value    = t;
      debitor[TzPayMethodFrnFilter.BankId].Value = this[TAFPKdEnum.BnkId].StrValue;
      debitor[TzPayMethodFilter.Seriennummer].Value = 2;
      debitor[TzPayMethodFilter.Bezahlart].Value          = (int) type;

      // Konto
      debitor[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].Value = accId;
      debitor[TzPayMethodFrnFilter.Kontonr].Value           = adrNr;

      // Bankvorgang
      if (this[TAFPKdEnum.BnkNr].Value != null) {
        // The raw bank number is stored first. A found bank additionally sets BankkontoNr, and the
        // second BAccNr write repeats the same value.
        var bankNr = this[TAFPKdEnum.BnkNr].StrValue;
        debitor[TzPayMethodFrnFilter.BAccNr].Value = bankNr;
        var bank = Parser.FindBAcc(bankNr);
        if (bank != null && bank.IsValid) {
          debitor[TzPayMethodFilter.BankkontoNr].Value = bank.ID;
          debitor[TzPayMethodFrnFilter.BAccNr].Value   = bankNr;
        }
      }

      // Currency
      string currency = null;
      // Currency comes from the account only when it resolves and is valid, while the raw account
      // id is stored either way.
      if (!string.IsNullOrEmpty(accId)) {
        var acc = Parser.FindAcc(accId);
        if (acc != null && acc.IsValid) {
          var curId = acc[TAFAccEnum.CurId].StrValue;
          if (!string.IsNullOrEmpty(curId)) {
            currency = curId;
          }

          debitor[TzPayMethodFilter.Bankverbindung].Value = acc.ID;
        }

        debitor[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].Value = accId;
      }

      // With currency CHF, it holds the localized type text followed by -CHF. Without a currency,
      // it stays empty.
      debitor[TzPayMethodFilter.iBeznKontoverbdg].Value = string.IsNullOrWhiteSpace(currency) ? string.Empty : TzLocalization.GetEnumText(type, false) + "-" + currency;

      table.Rows.Add(debitor);

      // Open items later read this list, so it must be filled before they initialise.
      this.list_PayMethod.Add(debitor);

      // Stammdaten übergeben
      this.row[TzDebtorFilter.Kontoverbindung].Value = debitor.ID;
    }

    /// <summary>
    /// Links the debtor to a person row. It reuses the row cached in dictAdrPerson under the
    /// address key, or creates and adds one.
    /// </summary>
    public override void ProcessItem() {
      base.ProcessItem();

      // Add personDebtor to person
      var table   = this.Parser.AddonTable(TzTable.Person);
      var uniqNr  = this[TAFAdrEnum.AdrId].StrValue;
      TzDataRow personDebtor = null;
      // The key comes from the address enum's AdrId field of this record.
      if (this.Parser.dictAdrPerson.ContainsKey(uniqNr)) {
        personDebtor = this.Parser.dictAdrPerson[uniqNr].personDebtor;
      }

      // A missing entry or a null personDebtor both lead to a fresh row with a new ID. This row is
      // not stored back into dictAdrPerson here.
      if (personDebtor == null) {
        personDebtor = table.NewRow();
        personDebtor.ID = this.Parser.NewID();
        table.Rows.Add(personDebtor);
      }

      personDebtor[TzPersonFilter.Person].Value  = this.row[TzDebtorFilter.AdrId].IntValue;
      // The kind is set to 2, the same value used for debtor PosSoll and Seriennummer.
      personDebtor[TzPersonFilter.Personenart].Value   = 2;
      personDebtor[TzPersonFrnFilter.Fremd_Person].Value  = this.row[TzDebtorFrnFilter.AdrId].Value;
      personDebtor[TzPersonFrnFilter.AdrNr].Value = this.row[TzDebtorFrnFilter.AdrNr].Value;
    }
  }

  /// <summary>
  /// Builds a creditor master record. It matches the debtor master except for the payment-mode
  /// mapping, the value 3 in place of 2, and the bank step.
  /// </summary>
  public class TAFPKkObject : TAFObject {
    /// <summary>
    /// Holds the created payment row. Creditor open items read and append to this list.
    /// </summary>
    public  List<TzDataRow> list_PayMethod = new List<TzDataRow>();

    public TAFPKkObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) {}

    /// <summary>
    /// Runs without an IsValid check, so every record yields one new payment row.
    /// </summary>
    public override void Init() {
      base.Init();

      // Adresse
      var adrNr = this[TAFPKkEnum.AdrId].StrValue;
      var adr   = Parser.FindAdr(adrNr);
      // The raw address number is kept either way. AdrId is set only for a resolved address.
      if (adr != null && adr.IsValid) {
        this.row[TzCreditorFilter.AdrId].Value    = adr.ID;
        this.row[TzCreditorFrnFilter.AdrNr].Value = adrNr;
      } else {
        this.row[TzCreditorFrnFilter.AdrNr].Value = adrNr;
      }

      // Zahlungsziel
      var zabId = this[TAFPKkEnum.ZabId].StrValue;
      if (!string.IsNullOrEmpty(zabId)) {
        var zahlungsziel = Parser.FindZab(zabId);
        if (zahlungsziel != null && zahlungsziel.IsValid) {
          // An unresolved term keeps its raw id in Fremdzahlungsziel.
          this.row[TzCreditorFilter.Zahlungsziel].Value = zahlungsziel.ID;
        } else {
          this.row[TzCreditorFrnFilter.Fremdzahlungsziel].Value = zabId;
        }
      }

      // Steuercode
      var gAcc = this[TAFPKkEnum.GAcc].StrValue;
      if (!string.IsNullOrEmpty(gAcc)) {
        var sku = Parser.FindAcc(gAcc);
        if (sku != null && sku.IsValid) {
          this.row[TzCreditorFilter.SteuerId].Value = sku.ID;
        }

        // The raw tax code is stored whether or not the account resolves.
        this.row[TzCreditorFrnFilter.Frn_Steuercode].Value = gAcc;
      }

      // Zahlungsweg
      var accId  = this[TAFPKkEnum.AccId].StrValue;
      var bankAc = this[TAFPKkEnum.BnkAc].StrValue;
      var iban   = this[TAFPKkEnum.IBAN].StrValue;
      var t      = string.IsNullOrEmpty(bankAc) ? iban : bankAc;

      var type = TzPaymentType.Ueberweisungsan;
      var payMethod = this[TAFPKkEnum.Payit].StrValue;
      if (!string.IsNullOrEmpty(payMethod)) {
        // Maps modes 1 to 12 onto payment types. Unlisted values keep Ueberweisungsan, and t is
        // never replaced by the IBAN here.
        switch (this[TAFPKkEnum.Payit].IntValue) {
          case 1:
          case 2:
          case 3:
            type = TzPaymentType.SEPAUeberweisungsanw;
            break;
          case 4:
            type = TzPaymentType.SEPAAbbuchung;
            break;
          case 5:
            type = TzPaymentType.SEPALastschriftanw;
            break;
          case 6:
            type = TzPaymentType.SEPARueckErlLastschriftanw;
            break;
          case 7:
            type = TzPaymentType.Sonstige;
            break;
          case 8:
            type = TzPaymentType.Scheckanw;
            break;
          case 9:
            type = TzPaymentType.SEPAGutschrift;
            break;
          case 10:
          case 11:
          case 12:
            type = TzPaymentType.LZB;
            break;
        }
      }

      // Zahlungsvorgang erstellen
      var table    = Parser.AddonTable(TzTable.Zahlungsweg);
      // Created unconditionally, even when no bank data is present.
      var creditor = table.NewRow();
      creditor.ID = Parser.NewID();

      creditor[TzPayMethodFilter.Debitor].Value     = this.row[TzCreditorFilter.AdrId].IntValue;
      creditor[TzPayMethodFilter.BankAc].Value    = t;
      creditor[TzPayMethodFrnFilter.BankId].Value = this[TAFPKkEnum.BnkId].StrValue;
      // Uses 3 where the debtor master uses 2.
      creditor[TzPayMethodFilter.Seriennummer].Value = 3;
      creditor[TzPayMethodFilter.Bezahlart].Value          = (int) type;

      // Konto
      creditor[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].Value = accId;
      creditor[TzPayMethodFrnFilter.Kontonr].Value           = adrNr;

      // Bankvorgang
      if (this[TAFPKkEnum.BnkNr].Value != null) {
        var bankNr = this[TAFPKkEnum.BnkNr].StrValue;
        // The raw bank number is stored. A resolved bank also sets BankkontoNr.
        creditor[TzPayMethodFrnFilter.BAccNr].Value = bankNr;
        var bank = Parser.FindBAcc(bankNr);
        if (bank != null && bank.IsValid) {
          creditor[TzPayMethodFilter.BankkontoNr].Value = bank.ID;
        }
      }

      // Currency
      string currency = null;
      // Currency and Bankverbindung need a valid account. The raw account id is stored regardless.
      if (!string.IsNullOrEmpty(accId)) {
        var acc = Parser.FindAcc(accId);
        if (acc != null && acc.IsValid) {
          var curId = acc[TAFAccEnum.CurId].StrValue;
          if (!string.IsNullOrEmpty(curId)) {
            currency = curId;
          }

          creditor[TzPayMethodFilter.Bankverbindung].Value = acc.ID;
        }

        creditor[TzPayMethodFrnFilter.Konto_Sachsbearbeiter].Value = accId;
      }

      creditor[TzPayMethodFilter.iBeznKontoverbdg].Value = string.IsNullOrWhiteSpace(currency) ? string.Empty : TzLocalization.GetEnumText(type, false) + "-" + currency;

      table.Rows.Add(creditor);

      // Open items of this creditor take this list by reference, so it must be filled first.
      this.list_PayMethod.Add(creditor);

      // Stammdaten übergeben
      this.row[TzCreditorFilter.Kontoverbindung].Value = creditor.ID;
    }

    /// <summary>
    /// Reuses or creates the person row cached for this address under personCreditor, then fills
    /// it.
    /// </summary>
    public override void ProcessItem() {
      base.ProcessItem();

      // Add personCreditor to person
      var table   = this.Parser.AddonTable(TzTable.Person);
      var uniqNr  = this[TAFAdrEnum.AdrId].StrValue;
      TzDataRow personCreditor = null;
      // The key is the address enum's AdrId field. A missing entry or a null personCreditor leads
      // to a new row.
      if (this.Parser.dictAdrPerson.ContainsKey(uniqNr)) {
        personCreditor = this.Parser.dictAdrPerson[uniqNr].personCreditor;
      }

      if (personCreditor == null) {
        personCreditor = table.NewRow();
        personCreditor.ID = this.Parser.NewID();
        table.Rows.Add(personCreditor);
      }

      // The kind is set to 3, matching the creditor open item's PosSoll value.
      personCreditor[TzPersonFilter.Personenart].Value   = 3;
      personCreditor[TzPersonFilter.Person].Value  = this.row[TzCreditorFilter.AdrId].IntValue;
      personCreditor[TzPersonFrnFilter.Fremd_Person].Value = this.row[TzCreditorFrnFilter.AdrId].Value;
      personCreditor[TzPersonFrnFilter.AdrNr].Value = this.row[TzCreditorFrnFilter.AdrNr].Value;
    }
  }
}
