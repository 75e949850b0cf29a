/*
 * Imports one invoice header row as part of a transaction import. It checks the person role and
 * party, maps the row's foreign IDs (users, pay method, pay terms, VAT code, prepayment account)
 * to local IDs through parent.FindID, and finds, reuses or creates a pay method that fits the
 * party, role and account. It then normalizes the amounts and the currency factor, and inserts,
 * updates or leaves the invoice depending on whether a matching invoice is found. Hard failures
 * return a TzCommandError at once, while recoverable conditions are added as warnings to
 * invoiceErrors. The shared dbm object is set up afresh (Table, filters, Criteria, DataRow) before
 * every select, insert, count or update.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using IxtaVik;
using IxtaVik.ESR;
using IxtaVik.Shared.Helpers;
using PaymentTypeHelper = IxtaVik.Shared.Helpers.PaymentTypeHelper;

namespace JalraRex
{
  partial class TzTransactionManager
  {
    #region Private Methods

    /// <summary>
    /// Returns None on success or the first blocking error. row_Invoice is changed in place and is
    /// the row that is written. row_Transaction, when not null, is an existing transaction used for
    /// the fiscal-year and account checks. dt_CurrPostings supplies the invoice account. A
    /// non-empty transactionID_New makes this a replacement invoice that takes that ID. isNew marks
    /// a new transaction, and together with parent.IsLocal it decides whether an existing invoice
    /// is searched for.
    /// </summary>
    private TzCommandError ImportInvoice(TzDataRow row_Invoice, TzDataRow row_Transaction, TzDataTable dt_CurrPostings,
      Guid transactionID_New, bool isNew)
    {
      //prepare
      var err = TzCommandError.None;
      // A replacement invoice reuses the given transaction ID as its GUID, while any other invoice
      // gets a fresh GUID. That GUID may be replaced later by the ID of a matching existing
      // invoice.
      var isReplaceInvoice = transactionID_New != Guid.Empty;
      var invoiceGuid_Imported = row_Invoice.Guid;
      var invoiceGuid_New = isReplaceInvoice ? transactionID_New : Guid.NewGuid();
      // Only Buyer (sales invoice) and Seller (purchase invoice) are accepted. Every later branch
      // on persRoleFID relies on this early return.
      var persRoleFID = (TzPersonRole) row_Invoice[TzInvoiceFilter.personRoleFID].IntValue;
      var postingdate = row_Invoice[TzInvoiceFilter.postingDate].DateValue;
      var dueDate = row_Invoice[TzInvoiceFilter.dueDate].DateTimeValue;
      // Holds the invoice number as imported, before any renumbering. A value of -1 or less than 1
      // means "no number given" in the insert and replace paths below.
      var invoiceNumImported = row_Invoice[TzInvoiceFilter.invoiceNum].IntValue;

      //test if person role is valid
      if (persRoleFID != TzPersonRole.Buyer && persRoleFID != TzPersonRole.Seller)
        return TzCommandError.TransactionInvalidPaymentPartnerPersonType;

      #region Assign new invoice numbers

      //use the new number for duplicated invoice numbers
      if (dict_DuplicatedInvnoiceNum.ContainsKey(row_Invoice.Guid))
        row_Invoice[TzInvoiceFilter.invoiceNum].Value = dict_DuplicatedInvnoiceNum[row_Invoice.Guid].numNew;
      
      //Save the original invoice number separately
      row_Invoice[TzInvoiceFrnFilter.DocwareDocNum].Value = invoiceNumImported;

      //Text for the field "FreeInvoiceNum"
      var freeInvoiceNum = row_Invoice[TzInvoiceFilter.freeInvoiceNum].StringTrimValue;

      #endregion

      //prepare
      var isChanged = !isNew && !parent.IsLocal;
      // A due date earlier than the posting date counts as inconsistent. The flag makes the code
      // recompute the due date from the pay term days near the end, for example posting date plus
      // 30 days for a 30-day term.
      var postingDateChanged = dueDate < postingdate;
      // Stays -1 until an account for building or matching a pay method has been taken from the
      // postings. -1 means "not determined yet", not "no account".
      var currValuesCreatePaymethod = -1;

      // && binds tighter than ||, so this reads as (Buyer and sales flag) or (Seller and purchase
      // flag). It decides whether a free invoice number is drawn from the free-number array.
      var incFreeNumber = persRoleFID == TzPersonRole.Buyer && incSalesInvFreeNumber ||
                          persRoleFID == TzPersonRole.Seller && incPurchaseInvFreeNumber;
      //payment method of the invoice
      var paymethodFID_Xml = row_Invoice[TzInvoiceFilter.payMethodFID].IntValue;
      var payMethodID = -1;
      // Maps the imported pay method ID to a local ID. When no mapping exists, payMethodID stays
      // -1 and paymentType stays null, which the validation chain below reports as
      // TransactionPaymethodNotFound.
      parent.FindID(TzTable.PayMethod, paymethodFID_Xml, ref payMethodID);
      TzDataRow paymentType = null;
      if (payMethodID != -1)
      {
        paymentType = parent.FindRow(TzTable.PayMethod, TzPayMethodFilter.Id, payMethodID, true);
      }
      // some test for the invoice transaction that already exists in database
      if (row_Transaction != null)
      {
        // a) TransactionDate
        // check the transaction datetime if year is same with year in invoice date
        var transactionDate = row_Transaction[TzTransactionFilter.transactionDateTime].DateValue;
        // The existing transaction and the invoice must fall in the same fiscal year. If
        // parent.IsLocal is true this is fatal. Otherwise a warning is recorded, and both posting
        // date and due date are forced to the transaction date.
        if (GetFiscalYearIDByDate(transactionDate) != GetFiscalYearIDByDate(postingdate)) //Years not same
        {
          if (parent.IsLocal)
          {
            return TzCommandError.TransactionRelatedFiscalYearNotEqual;
          }
          // Keeps the transaction date that replaced the imported posting date in this foreign
          // field of the invoice row.
          row_Invoice[TzInvoiceFrnFilter.RelatedDocweareNumber].Value = transactionDate;
          // insert warning
          err = AddError(invoiceErrors, new TzWarningItem(TzCommandError.TransactionInvalidTransactiondateUseOriginal, row_Invoice));
          if (err != TzCommandError.None)
            return err;

          // Setting postingDateChanged makes the due date be recomputed from the pay term, so it
          // is not left equal to the posting date.
          postingdate = dueDate = transactionDate;
          postingDateChanged = true;
        }

        // b) payment method is available?
        // it is null if local or PDMS import
        if (paymentType == null || paymentType[TzPayMethodFilter.AccountFID].IntValue != dt_CurrPostings.Rows[0][TzPostingFilter.AccountFID].IntValue)
        {
          currValuesCreatePaymethod = GetInvoiceAccountFID(dt_CurrPostings, row_Invoice);
        }
      }
      // insert the dates of the invoice header
      row_Invoice[TzInvoiceFilter.postingDate].Value = postingdate;
      row_Invoice[TzInvoiceFilter.dueDate].Value = dueDate;
      //create and change date
      var createDate = DateTime.Now;
      var changeDate = DateTime.Now;
      // When parent.IsLocal is false the imported create and change timestamps are kept. In local
      // mode both are set to the current time.
      if (!parent.IsLocal)
      {
        createDate = row_Invoice[TzInvoiceFilter.createDateTime].DateTimeValue;
        changeDate = row_Invoice[TzInvoiceFilter.changeDateTime].DateTimeValue;
      }
      row_Invoice[TzInvoiceFilter.createDateTime].Value = createDate;
      row_Invoice[TzInvoiceFilter.changeDateTime].Value = changeDate;

      // In local mode the current user is the creator. Otherwise the imported user ID is mapped,
      // and both -1 and an unmapped ID fall back to parent.userID.
      if (parent.IsLocal)
      row_Invoice[TzInvoiceFilter.createUserFID].Value = parent.userID;
      else
      {
        var createUserFID_Xml = row_Invoice[TzInvoiceFilter.createUserFID].IntValue;
        var createUserFID = -1;
        if (createUserFID_Xml == -1)
          createUserFID = parent.userID;
        else
        {
          parent.FindID(TzTable.User, createUserFID_Xml, ref createUserFID);
          if (createUserFID == -1)
            createUserFID = parent.userID;
        }
        row_Invoice[TzInvoiceFilter.createUserFID].Value = createUserFID;
      }
      // Same mapping rule as for the creator, applied to the last-change user.
      if (parent.IsLocal)
        row_Invoice[TzInvoiceFilter.changeUserFID].Value = parent.userID;
      else
      {
        var changeUserFID_Xml = row_Invoice[TzInvoiceFilter.changeUserFID].IntValue;
        var changeUserFID = -1;
        if (changeUserFID_Xml == -1)
          changeUserFID = parent.userID;
        else
        {
          parent.FindID(TzTable.User, changeUserFID_Xml, ref changeUserFID);
          if (changeUserFID == -1)
            changeUserFID = parent.userID;
        }
        row_Invoice[TzInvoiceFilter.changeUserFID].Value = changeUserFID;
      }

      //Assign invoice and free invoice numbers
      TzNumberArray numsInvoice = null;
      TzCharacterNumberArray numsFreeInvoice = null;
      // Picks the shared number arrays by role: sales arrays for buyers and purchase arrays for
      // sellers. Numbers are only drawn from them in the insert and replace branches.
      if (persRoleFID == TzPersonRole.Buyer)
      {
        numsInvoice = salesInvoiceNumbers;
        numsFreeInvoice = salesInvoiceFreeNumbers;
      }
      else if (persRoleFID == TzPersonRole.Seller)
      {
        numsInvoice = purchaseInvoiceNumbers;
        numsFreeInvoice = purchaseInvoiceFreeNumbers;
      }
      else
        return TzCommandError.TransactionInvalidPaymentPartnerPersonType;

      //insert Party
      var partyFIDXml = row_Invoice[TzInvoiceFilter.PartyFID].IntValue;
      var partyFID = -1;
      // The party must map to a local ID. Without it no pay method or pay term lookup below can
      // work.
      if (!parent.FindID(TzTable.Party, partyFIDXml, ref partyFID))
        return TzCommandError.TransactionInvalidPaymentPartner;

      var partyRow = parent.FindRow(TzTable.Party, TzPartyFilter.Id, partyFID, true);
      // A buyer invoice needs a debtor record for the party and a seller invoice needs a creditor
      // record. Each missing record has its own error code.
      switch (persRoleFID)
      {
        case TzPersonRole.Buyer:
          var debtor = parent.FindRow(TzTable.Debtor, TzDebtorFilter.PartyFID, partyFID, true);
          if (debtor == null)
            return TzCommandError.TransactionInvalidPaymentPartnerDebitor;
          break;

        case TzPersonRole.Seller:
          var creditor = parent.FindRow(TzTable.Creditor, TzCreditorFilter.PartyFID, partyFID, true);
          if (creditor == null)
            return TzCommandError.TransactionInvalidPaymentPartnerCreditor;
          break;

        default:
          return TzCommandError.TransactionInvalidPersonRole;
      }
      // insert party data
      row_Invoice[TzInvoiceFilter.PartyFID].Value = partyFID;
      // Copies the party number and names into the invoice's foreign fields. These feed the
      // booking-text placeholders at the end.
      row_Invoice[TzInvoiceFrnFilter.Num].Value = partyRow[TzPartyFilter.Num].Value;
      row_Invoice[TzInvoiceFrnFilter.ShortName].Value = partyRow[TzPartyFilter.ShortName].Value;
      row_Invoice[TzInvoiceFrnFilter.Name].Value = partyRow[TzPartyFilter.Name1].Value;
      //insert payment method 
      var err2 = TzCommandError.None;
      //check if paymentType that is already in DB is valid
      if (paymentType == null)
      {
        err2 = TzCommandError.TransactionPaymethodNotFound;
        //check if paymentType has the same party as the invoice
      }
      else if (paymentType[TzPayMethodFilter.PartyFID].IntValue != partyFID) // party with the paymethod is not same with invoice party
      {
        err2 = TzCommandError.TransactionPaymethodIgnoredPartyFid;
        //check if paymentType has the same personType as the invoice
      }
      else if (paymentType[TzPayMethodFilter.PersonType].IntValue != (int) persRoleFID) // person type with the paymethod is not same with invoice person type
      {
        err2 = TzCommandError.TransactionPaymethodIgnoredBuyerSeller;
        //check if paymentType has the same account as the invoice
      }
      else if (currValuesCreatePaymethod != -1 &&
               paymentType[TzPayMethodFilter.AccountFID].IntValue != currValuesCreatePaymethod)
      {
        err2 = TzCommandError.TransactionPaymethodIgnoredAccount;
      }

      // paymentType found, but not good for transaction
      if (err2 != TzCommandError.None)
      {
        // A replacement pay method needs an account. If the postings yield none (-1), the invoice
        // is rejected.
        if (currValuesCreatePaymethod == -1)
        {
          currValuesCreatePaymethod = GetInvoiceAccountFID(dt_CurrPostings, row_Invoice);
          if (currValuesCreatePaymethod == -1)
            return TzCommandError.TransactionPaymethodIgnoredAccount;
        }
        //search a matching payment method
        this.dbm.Table = TzTable.PayMethod;
        this.dbm.SelFlt = this.dbm.SelFlt.Empty | TzPayMethodFilter.Id | TzPayMethodFilter.AccountFID;
        this.dbm.Criteria.Add(TzPayMethodFilter.PartyFID, TzSQLOperator.Equal, partyFID, true);
        this.dbm.Criteria.Add(TzPayMethodFilter.PersonType, TzSQLOperator.Equal, (int) persRoleFID, true);
        this.dbm.Criteria.Add(TzPayMethodFilter.AccountFID, TzSQLOperator.Equal, currValuesCreatePaymethod, true);

        TzDataTable dt = null;
        var err3 = this.dbm.dbSelect(out dt);
        if (err3 != TzCommandError.None) return err3;
        if (dt.Rows.Count > 0)
        {
          paymentType = dt.Rows[0];
          payMethodID = paymentType.ID;
          // insert or update warning
          switch (err2)
          {
            case TzCommandError.TransactionPaymethodNotFound:
              err2 = TzCommandError.TransactionPaymethodReplacementCreated;
              break;
            case TzCommandError.TransactionPaymethodIgnoredPartyFid:
              err2 = TzCommandError.TransactionPaymethodReplacementUsedPartyFidMatch;
              break;
            case TzCommandError.TransactionPaymethodIgnoredBuyerSeller:
              err2 = TzCommandError.TransactionPaymethodReplacementUsedBuyerSellerMatch;
              break;
            case TzCommandError.TransactionPaymethodIgnoredAccount:
              err2 = TzCommandError.TransactionPaymethodReplacementUsedAccountMatch;
              break;
            default:
              return TzCommandError.LogicError;
          }
          AddError(invoiceErrors, new TzWarningItem(err2, row_Invoice));
        }
        else
        {
          //create new method
          var paymethodType = 6; 
          // The pay type of a new pay method comes from the parent's default debit type for buyers
          // or default credit type for sellers.
          switch (persRoleFID)
          {
            case TzPersonRole.Buyer:
              paymethodType = parent.defDebitPaymentTypeFID;
              break;
            case TzPersonRole.Seller:
              paymethodType = parent.defCreditPaymentTypeFID;
              break;
            case TzPersonRole.None:
              // should not come that error
              return TzCommandError.PayMethodInvalidPersonType;
          }
          //create Paymethod CI
          var oTzCI = parent.GetManager(TzTable.PayMethod) as TzPayMethodManager;
          // finally insert new pay method record
          this.dbm.Table = TzTable.PayMethod;
          this.dbm.SelFlt = this.dbm.SelFlt.All;
          this.dbm.DataRow[TzPayMethodFilter.PartyFID].Value = partyFID;
          this.dbm.DataRow[TzPayMethodFilter.PersonType].Value = (int) persRoleFID;
          this.dbm.DataRow[TzPayMethodFilter.PayType].Value = paymethodType;
          this.dbm.DataRow[TzPayMethodFilter.AccountFID].Value = currValuesCreatePaymethod;
          // The pay method manager builds the display name from the pay type and account ID, so it
          // must be fetched before the insert.
          this.dbm.DataRow[TzPayMethodFilter.Name].Value = oTzCI.CreateName(paymethodType, currValuesCreatePaymethod);
          TzDataTable dt3 = null;
          // dbInsert returns the inserted row in dt3. Its ID becomes the invoice's pay method and
          // a TransactionPaymethodCreated warning is recorded.
          var err4 = this.dbm.dbInsert(out dt3);
          if (err4 != TzCommandError.None) return err4;
          paymentType = dt3.Rows[0];
          payMethodID = paymentType.ID;
          err2 = TzCommandError.TransactionPaymethodCreated;

          AddError(invoiceErrors, new TzWarningItem(err2, row_Invoice));
        }
      }
      if (payMethodID == -1)
        return TzCommandError.TransactionPaymethodNoAccountAvailable;

      //payMethodFID with new or existing payment method
      row_Invoice[TzInvoiceFilter.payMethodFID].Value = payMethodID;
      if (paymentType == null)
        paymentType = parent.FindRow(TzTable.PayMethod, TzPayMethodFilter.Id, payMethodID, true);

      // Some pay types are not supported at the posting date. That is fatal when parent.IsLocal is
      // true and only a warning otherwise.
      if (!PaymentTypeHelper.IsPaymethodSupported(((TzPaymentType) paymentType[TzPayMethodFilter.PayType].IntValue), postingdate))
      {
        if (parent.IsLocal)
          return TzCommandError.TransactionInvalidPaymentTermIgnored;
        else
        {
          err = AddError(invoiceErrors, new TzWarningItem(TzCommandError.TransactionInvalidPaymentTermIgnored, row_Invoice));
          if (err != TzCommandError.None)
            return err;
        }
      }

      //payment terms of the invoice 
      var payTermsFID_Xml = row_Invoice[TzInvoiceFilter.payTerms].IntValue;
      int payTermFID = -1;

      // An imported pay term must map to a local ID or the invoice is rejected. If none is given,
      // the debtor's or creditor's default pay term is used. Either way payTermsFID_Xml ends up
      // holding the local ID used for the due-date calculation.
      if (payTermsFID_Xml != -1) 
      {
        if (parent.FindID(TzTable.PayTerm, payTermsFID_Xml, ref payTermFID))
        {
          row_Invoice[TzInvoiceFilter.payTerms].Value = payTermFID;
          payTermsFID_Xml = payTermFID;
        }
        else
          return TzCommandError.TransactionInvalidPaymentTerm;
      }
      else
      {
        int payTermFIDFromParty;
        switch (persRoleFID)
        {
          case TzPersonRole.Buyer:
          {
            var debtor = parent.FindRow(TzTable.Debtor, TzDebtorFilter.PartyFID, partyFID, true);
            if (debtor == null)
              return TzCommandError.TransactionInvalidPaymentPartnerDebitor;

            payTermFIDFromParty = debtor[TzDebtorFilter.PayTermsFID].IntValue;
            break;
          }
          case TzPersonRole.Seller:
          {
            var creditor = parent.FindRow(TzTable.Creditor, TzCreditorFilter.PartyFID, partyFID, true);
            if (creditor == null)
              return TzCommandError.TransactionInvalidPaymentPartnerCreditor;

            payTermFIDFromParty = creditor[TzCreditorFilter.PayTermsFID].IntValue;
            break;
          }
          default:
            return TzCommandError.TransactionInvalidPersonRole;
        }
        row_Invoice[TzInvoiceFilter.payTerms].Value = payTermFIDFromParty;
        payTermsFID_Xml = payTermFIDFromParty;
      }

      // A replacement invoice always drops its VAT code. Only a VAT code that is given must map to
      // a local ID.
      if (isReplaceInvoice)
        row_Invoice[TzInvoiceFilter.vatCodeFID].Value = -1;
      var vatCodeFID_Xml = row_Invoice[TzInvoiceFilter.vatCodeFID].IntValue;
      var vatCodeFID = -1;
      if (vatCodeFID_Xml != -1)
      {
        if (parent.FindID(TzTable.VatCode, vatCodeFID_Xml, ref vatCodeFID))
          row_Invoice[TzInvoiceFilter.vatCodeFID].Value = vatCodeFID;
        else
          return TzCommandError.TransactionInvalidVatCode;
      }
     
      var visaUserFID_Xml = row_Invoice[TzInvoiceFilter.visaUserFID].IntValue; 
      var visaUserFID  = -1;
      // The visa user is only kept for seller (purchase) invoices that carry one. An unmapped ID
      // falls back to TZ_CI.UserID, and all other invoices get -1.
      if (persRoleFID == TzPersonRole.Seller && visaUserFID_Xml != -1)
      {
        parent.FindID(TzTable.User, visaUserFID_Xml, ref visaUserFID);
        if (visaUserFID == -1)
          visaUserFID = TZ_CI.UserID;
      }
      row_Invoice[TzInvoiceFilter.visaUserFID].Value  = visaUserFID;

      // insert the company
      row_Invoice[TzInvoiceFilter.CompanyFID].Value = parent.clientID;
      var prePaymentAccountFID_Xml = row_Invoice[TzInvoiceFilter.prePaymentAccountFID].IntValue;
      var prePaymentAccountFID = -1;
      // A given prepayment account must map to a local account. It also decides later which
      // booking-text template applies.
      if (prePaymentAccountFID_Xml != -1)
      {
        if (parent.FindID(TzTable.Account, prePaymentAccountFID_Xml, ref prePaymentAccountFID))
          row_Invoice[TzInvoiceFilter.prePaymentAccountFID].Value = prePaymentAccountFID;
        else
          return TzCommandError.TransactionInvalidPrePaymentAccount;
      }

      if (postingDateChanged)
      {
        //due date from the days of the payment terms
        var payT = parent.FindRow(TzTable.PayTerm, TzPayTermFilter.Id, payTermsFID_Xml, true);
        if (payT == null)
          return TzCommandError.TransactionInvalidPaymentTerm;

        // Due date = posting date + pay term days, for example posting date + 30 for a 30-day
        // term. It runs only when the due date was earlier than the posting date or the posting
        // date was forced to the transaction date.
        row_Invoice[TzInvoiceFilter.dueDate].Value = postingdate.AddDays(payT[TzPayTermFilter.Days].IntValue);
      }

      var invAmount = row_Invoice[TzInvoiceFilter.totalAmount].DecimalValue;
      var invFrnAmount = row_Invoice[TzInvoiceFilter.totalFrnAmount].DecimalValue;
      var invFrnFactor = row_Invoice[TzInvoiceFilter.currencyFrnFactor].DecimalValue;
      
      // normalize the paymentreference QR payslips
      row_Invoice[TzInvoiceFilter.PayRef].Value = ESRNumber.PadPayslip(row_Invoice[TzInvoiceFilter.PayRef].StringValue);

      // Local-only checks. A non-empty payment reference requires that exactly one pay method row
      // with the chosen ID exists. For QR charge pay types, the reference is validated against the
      // pay method's account number and the invoice amount.
      if (parent.IsLocal)
      {
        //if a payment reference is given, check that the payment method exists in the database
        var ivID = row_Invoice[TzInvoiceFilter.payMethodFID].IntValue;
        var frnPrnOrderNum = row_Invoice[TzInvoiceFilter.PayRef].StringTrimValue;
        if (frnPrnOrderNum.Length != 0)
        {
          dbm.Table = TzTable.PayMethod;
          dbm.SelFlt = dbm.SelFlt.Empty | TzPayMethodFilter.Id;
          dbm.Criteria.Add(TzPayMethodFilter.Id, TzSQLOperator.Equal, ivID, true);
          DataTable dt = null;
          err = dbm.dbSelect(out dt);
          if (err != TzCommandError.None)
            return err;
          // CHECK: Typized ParyMethod available?
          if (dt.Rows.Count != 1)
            return TzCommandError.PayMethodNotFound;
        }
        //if payment method is payment method SCOR --> check the payment reference
        if (paymentType[TzPayMethodFilter.PayType].IntValue == (int) TzPaymentType.QRCharge)
        {
          var payment = paymentType[TzPayMethodFilter.AccountNumber].StringTrimValue;
          //check if the payment reference is correct and does not contain unwanted characters, returns its own TZ error codes
          var errSCOR = QrHelper.ValidateQrReference(payment, frnPrnOrderNum, invAmount);
          if (errSCOR != TzCommandError.None)
            return errSCOR;
        }
      }

      //insert account
      var accountFID = paymentType[TzPayMethodFilter.AccountFID].IntValue;
      var account = parent.FindRow(TzTable.Account, TzAccountFilter.Id, accountFID, true);
      if (account == null)
        return TzCommandError.TransactionPaymentMethodAccountCouldNotBeFound;

      var accountCurrencyFID = account[TzAccountFilter.CurrencyFID].IntValue;
      var defCurrencyFID = parent.defCurrencyFID;
                                                  // check if account has the same currency is payment method's account, in this case, set frnFid to 1
      if (accountCurrencyFID == defCurrencyFID)
      {
        invFrnFactor = 1;
        // insert the values of both amounts (frn and trans) equal
        if (invAmount == 0 && invFrnAmount != 0)
          invAmount = invFrnAmount;
        else if (invAmount != 0)
          invFrnAmount = invAmount;
      }
      else
      {
        // insert the default 1 for factor
        if (invFrnFactor == 0)
          invFrnFactor = 1;

        // For a foreign-currency account, TzFormat.CalcRate derives a factor into invFactor from
        // the amounts and the currency's CurrScale. If the imported factor is still the default 1
        // and both amounts are non-zero and differ, the derived factor is used as is.
        var accountCurrencyRow = parent.FindRow(TzTable.Currency, TzCurrencyFilter.Id, accountCurrencyFID, true);
        var defRate = accountCurrencyRow[TzCurrencyFilter.CurrScale].DecimalValue;
        var invFactor = invFrnFactor;
        TzFormat.CalcRate(invAmount, invFrnAmount, defRate, ref invFactor);
        if (invFrnFactor == 1 && invAmount != 0 && invFrnAmount != 0 && invAmount != invFrnAmount)
          invFrnFactor = invFactor;
        else if (invFactor != invFrnFactor)
        {
          // here is temporarily test if qual the rate is integer number
          bool inverse = invFrnFactor > invFactor;
          // Otherwise the imported factor is only changed by a whole multiple. With imported
          // factor 100 and derived factor 1, inverse is true, mulValue is 100, and the factor
          // becomes 1. With 1.02 against 1, mulValue rounds to 1 and nothing changes.
          var mulValue = decimal.Round(inverse ? invFrnFactor / invFactor : invFactor / invFrnFactor, 0);
          if (mulValue != 1)
            invFrnFactor = inverse ? invFrnFactor / mulValue : invFrnFactor * mulValue;
        }
        // When the factor ended at 1, the foreign amount is set equal to the main amount.
        if (invFrnFactor == 1 && invFrnAmount != 0)
          invFrnAmount = invAmount;
      }
      // assing the values back to the fields of invoice row
      row_Invoice[TzInvoiceFilter.totalAmount].Value = invAmount;
      row_Invoice[TzInvoiceFilter.totalFrnAmount].Value = invFrnAmount;
      row_Invoice[TzInvoiceFilter.currencyFrnFactor].Value = invFrnFactor;

      // Decides what happens to the invoice. Insert is the default. Original applies when the
      // pre-validator marked the row as already existing, and it takes the GUID stored in the
      // row's validation tag. Replace applies when a matching existing invoice is found.
      var coincidenceAction = TzCoincidenceAction.Insert;
      TzDataRow coincidenceTransRow = null;
      var invTag = (DataRow) row_Invoice.Tag;
      if (invTag!=null && TzPreValidator.GetValidationSource(invTag) == TzValidatedFrom.Existing)
      {
        coincidenceAction = TzCoincidenceAction.Original;
        invoiceGuid_New = (Guid)invTag["validationRowID"];
      }
      else if (!isNew && invoiceGuid_Imported != Guid.Empty)
      {
        //Server: check if the invoice exist in DB, even if TransactionKind = NEW
        if (parent.IsLocal)
        {
          dbm.Table = TzTable.Invoice;
          dbm.SelFlt = dbm.SelFlt.All;
          dbm.Criteria.Add(TzInvoiceFilter.CompanyFID, TzSQLOperator.Equal, parent.clientID, true);
          dbm.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.Equal, invoiceGuid_Imported, true);
          TzDataTable dt = null;
          err = dbm.dbSelect(out dt);
          if (err != TzCommandError.None)
            return err;
          if (dt.Rows.Count > 0)
          {
            coincidenceTransRow = dt.Rows[0];
            if (coincidenceTransRow[TzInvoiceFilter.Deleted].BooleanValue)
              return TzCommandError.TransactionNewFoundDeletedInvoice;
            coincidenceAction = TzCoincidenceAction.Replace;
          }
        }
        else //Response Client
        {
          // In client-verify mode the search uses the GUID only, and the stored invoice's GUID
          // becomes the target of the update.
          if (parent.isClientVerify)
          {
            dbm.Table = TzTable.Invoice;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.Equal, invoiceGuid_Imported, true);
            TzDataTable dt = null;
            err = dbm.dbSelect(out dt);
            if (err != TzCommandError.None)
              return err;
            if (dt.Rows.Count > 0)
            {
              coincidenceTransRow = dt.Rows[0];
              invoiceGuid_New = coincidenceTransRow.Guid;
              coincidenceAction = TzCoincidenceAction.Replace;
            }
          }
          else //Sender
          {
            // Otherwise FindInvoice looks for a match, but only for rows not marked deleted. A
            // deleted imported row is therefore always inserted.
            coincidenceTransRow = null;
            if (!row_Invoice[TzInvoiceFilter.Deleted].BooleanValue)
            {
              err = FindInvoice(row_Invoice, ref coincidenceTransRow);

              if (err != TzCommandError.None)
                return err;
              if (coincidenceTransRow != null)
                coincidenceAction = TzCoincidenceAction.Replace;
            }
          }
        }
      }

      // Access rights are checked per role: sales invoices for buyers and purchase invoices for
      // sellers.
      var accessArea = persRoleFID == TzPersonRole.Buyer ? TzAccessArea.SalesInvoices : TzAccessArea.PurchaseInvoices;

      var isInsertedOrReplacedInDatabase = false;
      switch (coincidenceAction)
      {
        case TzCoincidenceAction.Insert: //insert
          {
            isInsertedOrReplacedInDatabase = true;
            // Insert path. Local mode requires MayAdd. A posting date before parent.DateBegin is
            // rejected unless this is a replacement invoice, and a replacement invoice must belong
            // to a new transaction.
            if (parent.IsLocal && !TZ_CI.Access(accessArea, TzAccessMethod.MayAdd)) return TzCommandError.AccessArea;

            if (!isReplaceInvoice && postingdate.Date < parent.DateBegin)
              return TzCommandError.TransactionNewBadPostingDate;
            if (!isNew & isReplaceInvoice)
              return TzCommandError.TransactionReplaceInvoiceNotNew;

            #region Datenkurskontrolle

            //test the consistence of invoiceID from the Xml and invoiceID for new transaction
            row_Invoice[TzInvoiceFilter.guid].Value = invoiceGuid_New;

            switch (persRoleFID)
            {
              case TzPersonRole.Buyer:
                //if invoiceID is not given or if the ID is -1
                if (invoiceNumImported <= 0)
                {
                  // A missing number is taken from ReceivablesNum when that counter is positive,
                  // otherwise from currSalesInvoiceNum. Both are post-incremented, so a counter at
                  // 500 gives this invoice 500 and moves to 501.
                  if (parent.ReceivablesNum > 0)
                    invoiceNumImported = parent.ReceivablesNum++;
                  else
                    invoiceNumImported = parent.currSalesInvoiceNum++;
                }
                break;
              case TzPersonRole.Seller:
                //if invoiceID is not given or if the ID is -1
                if (invoiceNumImported <= 0)
                {
                  if (parent.PayablesNum > 0)
                    invoiceNumImported = parent.PayablesNum++;
                  else
                    invoiceNumImported = parent.currPurchaseInvoiceNum++;
                }
                break;
            }

            //only for invoices that are not deleted
            if (!row_Invoice[TzInvoiceFilter.Deleted].BooleanValue)
            {
              // The number stored is whatever numsInvoice.Add returns. If the number was already
              // in the array before the call, a TransactionInvoiceNumberChanged warning is
              // recorded when parent.IsLocal is false.
              var errorIfChanged = invoiceNumImported != -1 && numsInvoice.Contains(invoiceNumImported);
              var newInvoiceNum = numsInvoice.Add(invoiceNumImported);
              row_Invoice[TzInvoiceFilter.invoiceNum].Value = newInvoiceNum;
              if (!parent.IsLocal && errorIfChanged)
                AddError(invoiceErrors,
                  new TzWarningItem(TzCommandError.TransactionInvoiceNumberChanged, row_Invoice));

              //assign free invoice number
              if (incFreeNumber)
                row_Invoice[TzInvoiceFilter.freeInvoiceNum].Value = numsFreeInvoice.Add(freeInvoiceNum);
            }
            #endregion
            // fill invoice text
            FillInvoiceText(invoiceGuid_New, row_Invoice);
            this.dbm.DataRow = row_Invoice;
            err = this.dbm.dbInsertWithID();
            if (err != TzCommandError.None)
              return err;
            invoiceNewCount++;
            break;
          }
        case TzCoincidenceAction.Replace: //replace
          {
            {
              isInsertedOrReplacedInDatabase = true;
              // Replace path. Local mode requires MayChange. A posting date before
              // parent.DateBegin on a non-replacement invoice deletes the existing transaction
              // first, and the header update below still runs.
              if (parent.IsLocal && !TZ_CI.Access(accessArea, TzAccessMethod.MayChange)) return TzCommandError.AccessArea;

              if (!isReplaceInvoice && postingdate < parent.DateBegin)
              {
                //delete Invoice
                err = DeleteTransaction(invoiceGuid_Imported);
                if (err != TzCommandError.None)
                  return err;
              }

              #region Invoice numbers

              if (!row_Invoice[TzInvoiceFilter.Deleted].BooleanValue)
              { 
                //keep the invoice number from the database if none is given
                var invoiceNumFromDB = coincidenceTransRow[TzInvoiceFilter.invoiceNum].IntValue;
                // A missing imported number (-1) keeps the stored number. A different number is
                // registered in numsInvoice, and the stored number moves to the DocwareDocNum
                // field. A warning is added when parent.IsLocal is false, unless
                // replaceInvoiceNums already holds the imported number.
                if (invoiceNumImported == -1)
                {
                  invoiceNumImported = invoiceNumFromDB;
                  row_Invoice[TzInvoiceFilter.invoiceNum].Value = invoiceNumImported;
                }
                else if (invoiceNumImported != invoiceNumFromDB)
                {
                  // check if invoice number is differ than invoice number in the xml: existing number in database
                  var newInvoiceNum = numsInvoice.Add(invoiceNumImported);
                  row_Invoice[TzInvoiceFrnFilter.DocwareDocNum].Value = invoiceNumFromDB;
                  row_Invoice[TzInvoiceFilter.invoiceNum].Value = newInvoiceNum;
                  if (!parent.IsLocal && !replaceInvoiceNums.ContainsKey(invoiceNumImported))
                  {
                    // add information about changing number 
                    err = AddError(invoiceErrors, new TzWarningItem(TzCommandError.TransactionInvoiceNumberChanged, row_Invoice));
                    if (err != TzCommandError.None)
                      return err;
                  }
                }
                // do same also for free invoice number
                if (incFreeNumber && numsFreeInvoice.Contains(freeInvoiceNum))
                {
                  dbm.Table = TzTable.Invoice;
                  // for possible doublette, do the test again
                  dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int) persRoleFID, true);
                  dbm.Criteria.Add(TzInvoiceFilter.Deleted, TzSQLOperator.Equal, false, true);
                  dbm.Criteria.Add(TzInvoiceFilter.freeInvoiceNum, TzSQLOperator.Equal, freeInvoiceNum, true);
                  dbm.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.Unequal, invoiceGuid_Imported, true);
                  dbm.Criteria.Add(TzInvoiceFilter.CompanyFID, TzSQLOperator.Equal, parent.clientID, true);
                  var count = 0;
                  err = dbm.dbCount(out count);
                  if (err != TzCommandError.None)
                    return err;
                  if (count > 0)
                    row_Invoice[TzInvoiceFilter.freeInvoiceNum].Value = numsFreeInvoice.Add(freeInvoiceNum);
                }
              }
              #endregion

              #region Gültigkeieiten 1

              //RemoteServer
              if (!parent.isClientVerify)
              {
                bool copyAmount = false;
                // consistency of total sum amount and total frn sum amount for payment limits
                if (parent.ImportKind == TzImportKind.SoftInfoEdi && isChanged)
                {
                  copyAmount = true;
                  TzDataTable dt = null;
                  dbm.Table = TzTable.Invoice;
                  dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.totalAmount | TzInvoiceFilter.totalFrnAmount | TzInvoiceFilter.currencyFrnFactor;
                  dbm.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.Equal, coincidenceTransRow.Guid, true);
                  err = dbm.dbSelect(out dt);
                  if (err != TzCommandError.None)
                    return err;
                  row_Invoice[TzInvoiceFilter.totalAmount].Value = dt.Rows[0][TzInvoiceFilter.totalAmount].Value;
                  row_Invoice[TzInvoiceFilter.totalFrnAmount].Value = dt.Rows[0][TzInvoiceFilter.totalFrnAmount].Value;
                  row_Invoice[TzInvoiceFilter.currencyFrnFactor].Value = dt.Rows[0][TzInvoiceFilter.currencyFrnFactor].Value;
                }
                //If no transaction was passed, and the order is imported from SoftInfo, then look for the existing transaction
                TzDataTable dt2 = null;
                if (row_Transaction == null && copyAmount)
                {
                  dbm.Table = TzTable.Transaction;
                  dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.guid;
                  dbm.Criteria.Add(TzTransactionFilter.guid, TzSQLOperator.Equal, coincidenceTransRow.Guid, true);
                  err = dbm.dbSelect(out dt2);
                  if (err != TzCommandError.None)
                    return err;
                  if (dt2.Rows.Count > 0)
                    invoiceGuid_New = coincidenceTransRow.Guid;
                }
                // Whatever the lookup found, the update targets the matched invoice's GUID.
                invoiceGuid_New = coincidenceTransRow.Guid;

                // keep a deleted copy of the existing invoice
                if (!coincidenceTransRow[TzInvoiceFilter.Deleted].BooleanValue)
                {
                  // Keeps a deleted copy of the matched invoice before it is overwritten. The
                  // second argument tells whether a transaction with that GUID was found in the
                  // SoftInfo lookup.
                  err = CreateDeletedCopyInvoice(coincidenceTransRow.Guid, dt2?.Rows.Count > 0);
                  if (err != TzCommandError.None)
                    return err;
                }
              }
              #endregion

              #region Update Invoice headers
              // fill invoice text
              FillInvoiceText(invoiceGuid_New, row_Invoice);

              dbm.DataRow = row_Invoice;
              // Every column except the GUID is written, matched by invoiceGuid_New.
              dbm.UpdFlt = dbm.UpdFlt.All ^ TzInvoiceFilter.guid;
              dbm.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.Equal, invoiceGuid_New, true);
              err = dbm.dbUpdate();
              if (err != TzCommandError.None)
                return err;
              #endregion
              invoiceChangedCount++;
              break;
            }
          }
        case TzCoincidenceAction.Original: // original
          {
            // Original path. The invoice is left unchanged unless a non-replacement invoice falls
            // before parent.DateBegin, in which case its transaction is deleted.
            if (!isReplaceInvoice && postingdate.Date < parent.DateBegin)
            {
              //delete Invoice
              err = DeleteTransaction(invoiceGuid_New);
              if (err != TzCommandError.None)
                return err;
            }
            break;
          }
      }

      // Records the mapping from imported GUID to final GUID in hashInvoices, and remembers the
      // final GUID as lastInvoiceID for the caller. Later steps can overwrite the returned err.
      err = AddElement(invoiceErrors, hashInvoices, invoiceGuid_Imported, invoiceGuid_New);
      lastInvoiceID = invoiceGuid_New;

      // When booking-text replacement is on and the invoice was inserted or replaced, the saved,
      // non-deleted invoice is read back. Its values fill the placeholder row in dtJoker.
      if (parent.replaceBookingText & isInsertedOrReplacedInDatabase)
      {
        dbm.Table = TzTable.Invoice;
        dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.Num | TzInvoiceFilter.totalAmount | TzInvoiceFilter.personRoleFID | TzInvoiceFilter.invoiceNum | TzInvoiceFilter.freeInvoiceNum | TzInvoiceFilter.prePaymentAccountFID;
        dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.Num | TzInvoiceFrnFilter.ShortName | TzInvoiceFrnFilter.Name | TzInvoiceFrnFilter.CurCode | TzInvoiceFrnFilter.docNum;
        dbm.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.Equal, invoiceGuid_New, true);
        dbm.Criteria.Add(TzInvoiceFilter.Deleted, TzSQLOperator.Equal, false, true);
        DataTable dt = null;
        err = dbm.dbSelect(out dt);
        if (err != TzCommandError.None)
          return err;
        if (dt.Rows.Count > 0)
        {
          dtJoker.Rows.Clear();
          var row = dtJoker.NewRow();
          var t = new TzDataRow(dt.Rows[0]);

          var prePaymentAccountFid = t[TzInvoiceFilter.prePaymentAccountFID].IntValue;
          //replace booking text too
          var jokerType = prePaymentAccountFid == -1 ? TzJokerType.Invoice : TzJokerType.PrePayment;
          var jokerEnum = prePaymentAccountFid == -1 ? typeof(TzInvoiceJokers) : typeof(TzPrePaymentJokers);

          var orgText = t[TzInvoiceFilter.Num].StringTrimValue;
          row["partyNum"] = t[TzInvoiceFrnFilter.Num].IntValue;
          row["partyShortName"] = t[TzInvoiceFrnFilter.ShortName].StringTrimValue;
          row["partyName"] = t[TzInvoiceFrnFilter.Name].StringTrimValue;
          row["invoiceNum"] = t[TzInvoiceFilter.invoiceNum].IntValue;
          row["freeInvoiceNum"] = t[TzInvoiceFilter.freeInvoiceNum].StringTrimValue;
          row["currencyCode"] = t[TzInvoiceFrnFilter.CurCode].StringTrimValue;
          row["totalAmount"] = t[TzInvoiceFilter.totalAmount].DecimalValue;
          row["personRoleFID"] = t[TzInvoiceFilter.personRoleFID].IntValue;
          row["docNum"] = t[TzInvoiceFrnFilter.docNum].IntValue;
          row["postingNumber"] = 0;

          // Text Manager for TZR_DefaultText
          DataTable dt2 = null;
          // Default texts are loaded once per template type and cached in dictJokers for later
          // invoices.
          if (dictJokers.ContainsKey(jokerType))
            dt2 = dictJokers[jokerType];
          else
          {
            err = OnDefaultText.GetTextByType(parent.TZ_CI, jokerType, ref dt2, parent.clientID);
            if (err != TzCommandError.None)
              return err;
            dictJokers.Add(jokerType, dt2);
          }

          var orgBookingText = string.Empty;
          

          //use the text with text index 1
          if (dt2.Rows.Count > 0)
          {
            // Only the template row with textIndex 1 is used. If there is none, the booking text
            // stays as stored.
            var textRows = dt2.Select($"textIndex = {1}");
            //get text
            if (textRows.Length>0)
            {
              orgBookingText = textRows[0]["text"].ToString();
            }
          }
          if (!string.IsNullOrEmpty(orgBookingText))
          {
            // The placeholders are filled from the row and written to the invoice's Num field only
            // when the result differs. The update's result is then returned immediately.
            var bookingText = TzJokerManager.GetString(orgBookingText, jokerEnum, row);
            if (bookingText != orgText)
            {
              dbm.Table = TzTable.Invoice;
              dbm.UpdFlt = dbm.UpdFlt.Empty | TzInvoiceFilter.Num;
              dbm.Criteria.Add(TzInvoiceFilter.guid, TzSQLOperator.Equal, invoiceGuid_New, true);
              dbm.DataRow[TzInvoiceFilter.Num].Value = bookingText;
              err = dbm.dbUpdate();
              return err;
            }
          }
        }
      }
      return err;
    }

    #endregion Private Methods
  }
}
