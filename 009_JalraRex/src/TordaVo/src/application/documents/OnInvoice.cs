/*
 * Reads invoices for the current client and fiscal year and adds them as output tables on TZ_CI,
 * returning a TzCommandError that stops each method at its first failure. bllGetInvoices lets a
 * data-view manager shape the query and checks only the read right that matches the active view.
 * bllGetInvoiceList and bllGetPaymentInvoiceList build one TzDBManager query from the first row of
 * an optional "InvoiceFilter" input table, then use the requested person role to decide which of
 * the creditor and debtor read rights are needed. bllGetInvoiceList can also fetch the postings of
 * the returned invoices as a second output table. All state runs through TZ_CI: input data set,
 * access checks, ClientID, FiscalYearID and the output tables.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    partial class OnInvoice : SQLTransaction
    {
        // bllLoadInvoices: in dieses Schema gebracht nach JalraRex/OnInvoice.LoadInvoices.cs verschoben (im Build)

        internal static TzCommandError bllGetInvoices(TzNetClient TZ_CI)
        {
            TzCommandError tmpError = TzCommandError.errOK;

            // Stays null until GetInstance fills it through the ref argument; it is used only
            // after that call reports errOK.
            TzDBDataViewManager DBDVMgr = null;

            // On failure the error is returned unchanged and no output table is added.
            tmpError = TzDBDataViewManager.GetInstance(TZ_CI, ref DBDVMgr);
            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            // Only the two credit views need a specific right; any other view value falls through
            // the switch without an access check here.
            switch (DBDVMgr.DataViewEnum)
            {
                case TzDataViewEnum.dviewIncomingCreditView:
                    // The incoming credit view needs read access to the creditor scan area.
                    if (!TZ_CI.Access((int)TzAccessArea.areaCreditorScan, (int)TzAccessMethod.methodRead))
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;

                case TzDataViewEnum.dviewOutgoingCreditView:
                    // The outgoing credit view needs read access to the debtor scan area.
                    if (!TZ_CI.Access((int)TzAccessArea.areaDebtorScan, (int)TzAccessMethod.methodRead))
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
            }

            TzDBManager DBMgr = new TzDBManager(TZ_CI, (int)TzTable.tblInvoice);

            // The fiscal year goes in as a query parameter, while the client code is a WHERE
            // criterion, so rows of other clients are never selected.
            DBMgr.SetParam(TzFieldParam.fldparamFiscalYearId, TZ_CI.FiscalYearID);
            DBMgr.Criteria.Add(TzInvoiceFilter.invClientCode, TzSQLOperator.opEqual, TZ_CI.ClientID);

            DataTable invTable = null;
            // The view manager configures DBMgr first and then fills invTable from it, so this
            // call has to come before FillDBTable.
            DBDVMgr.FillDBManager(DBMgr, true);
            tmpError = DBDVMgr.FillDBTable(DBMgr, ref invTable);
            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            // Reached only when the fill succeeded, so a failed fill adds no partial table to the
            // output.
            TZ_CI.AddOutTable(invTable);
            return tmpError;
        }

        internal static TzCommandError bllGetInvoiceList(TzNetClient TZ_CI)
        {
            TzCommandError tmpError = TzCommandError.errOK;

            // Filter values are read from this input set; the output goes through
            // TZ_CI.AddOutTable instead.
            DataSet inputDataSet = TZ_CI.ds_in;
            DataSet outputDataSet = TZ_CI.ds_out;
            DataTable outputTable = null;


            // Both rights are read once here and reused by the role check after the filter block.
            // A caller with neither right is rejected before any query is built.
            bool allowedToReadCreditors = TZ_CI.Access((int)TzAccessArea.areaCreditorScan, (int)TzAccessMethod.methodRead);
            bool allowedToReadDebtors = TZ_CI.Access((int)TzAccessArea.areaDebtorScan, (int)TzAccessMethod.methodRead);
            if (!(allowedToReadCreditors || allowedToReadDebtors))
            {
                return TzCommandError.errPermissionDenied;
            }

            TzDBManager DBMgr = new TzDBManager(TZ_CI, (int)TzTable.tblInvoice);

            // All base columns of the invoice table are selected.
            DBMgr.SelFlt = DBMgr.SelFlt.All;

            // The foreign-field flags are OR-ed onto an empty set, so this list alone decides
            // which joined or computed fields come back. When InvoiceFilter is present, the two
            // payment-date fields are added later.
            DBMgr.FrnFlt = DBMgr.FrnFlt.Empty |
                TzInvoiceFrnFilter.invfrnClientTableCode |
                TzInvoiceFrnFilter.invfrnInvoiceScanTypeFID |
                TzInvoiceFrnFilter.invfrnInvoiceScanTypeFIDText |
                TzInvoiceFrnFilter.invfrnInvoiceTypeFID |
                TzInvoiceFrnFilter.invfrnInvoiceTypeFIDText |
                TzInvoiceFrnFilter.invfrnPersonRoleFID |
                TzInvoiceFrnFilter.invfrnPersonRoleFIDText |
                TzInvoiceFrnFilter.invfrnCurrencyFID |
                TzInvoiceFrnFilter.invfrnCurrencyCode |
                TzInvoiceFrnFilter.invfrnCurrencyFIDText |
                TzInvoiceFrnFilter.invfrnOrderFID |
                TzInvoiceFrnFilter.invfrnOrderFIDText |
                TzInvoiceFrnFilter.invfrnOurPerson |
                TzInvoiceFrnFilter.invfrnYourPerson |
                TzInvoiceFrnFilter.invfrnYourPersonText |
                TzInvoiceFrnFilter.invfrnBankAccountFID |
                TzInvoiceFrnFilter.invfrnBankAccountNoText |
                TzInvoiceFrnFilter.invfrnBankAccountAdrName |
                TzInvoiceFrnFilter.invfrnBankAccountBankCodeText |
                TzInvoiceFrnFilter.invfrnAlternateBankAccountFID |
                TzInvoiceFrnFilter.invfrnAlternateBankAccountNoText |
                TzInvoiceFrnFilter.invfrnAlternateBankAccountAdrName |
                TzInvoiceFrnFilter.invfrnAlternateBankAccountBankCodeText |
                TzInvoiceFrnFilter.invfrnInvoiceStateFID |
                TzInvoiceFrnFilter.invfrnInvoiceStateFIDText |
                TzInvoiceFrnFilter.invfrnTaxaSvatCode |
                TzInvoiceFrnFilter.invfrnPaidAmountAndDiscountAmount |
                TzInvoiceFrnFilter.invfrnPaidAmountInPrimaryCurrency |
                TzInvoiceFrnFilter.invfrnVatControlGroupFID |
                TzInvoiceFrnFilter.invfrnOpenAmountInPrimaryCurrency |
                TzInvoiceFrnFilter.invfrnLastPaymentDate |
                TzInvoiceFrnFilter.invfrnLastPaymentDateIsPosted |
                TzInvoiceFrnFilter.invfrnHasLastPaymentVariatePosting |
                TzInvoiceFrnFilter.invfrnLastPaymentDebitAmount |
                TzInvoiceFrnFilter.invfrnLastPaymentCreditAmount |
                TzInvoiceFrnFilter.invfrnOurFiscalYearText |
                TzInvoiceFrnFilter.invfrnOurFiscalPeriodStatusCode |
                TzInvoiceFrnFilter.invfrnHasPostedEvents |
                TzInvoiceFrnFilter.invfrnHasPostedPayments |
                TzInvoiceFrnFilter.invfrnCashDiscount |
                TzInvoiceFrnFilter.invfrnHasDepartments |
                TzInvoiceFrnFilter.invfrnFiscalBase |
                TzInvoiceFrnFilter.invfrnFiscalTax1 |
                TzInvoiceFrnFilter.invfrnFiscalTax2 |
                TzInvoiceFrnFilter.invfrnFiscalTax3 |
                TzInvoiceFrnFilter.invfrnFiscalTax4 |
                TzInvoiceFrnFilter.invfrnFiscalTax5 |
                TzInvoiceFrnFilter.invfrnFiscalTax6 |
                TzInvoiceFrnFilter.invfrnFiscalTax7 |
                TzInvoiceFrnFilter.invfrnFiscalVATCode |
                TzInvoiceFrnFilter.invfrnPersonVATNoText |
                TzInvoiceFrnFilter.invfrnAccountingStateFID |
                TzInvoiceFrnFilter.invfrnAccountingStateFIDText |
                TzInvoiceFrnFilter.invfrnIsValid |
                TzInvoiceFrnFilter.invfrnOpenAmount |
                TzInvoiceFrnFilter.invfrnPaidAmount |
                TzInvoiceFrnFilter.invfrnDiscountAmount |
                TzInvoiceFrnFilter.invfrnPostingAmount |
                TzInvoiceFrnFilter.invfrnPaymentAmount |
                TzInvoiceFrnFilter.invfrnPostingCount |
                TzInvoiceFrnFilter.invfrnOurPersonText |
                TzInvoiceFrnFilter.invfrnFiscalTaxCode1 |
                TzInvoiceFrnFilter.invfrnFiscalTaxCode2 |
                TzInvoiceFrnFilter.invfrnFiscalTaxCode3 |
                TzInvoiceFrnFilter.invfrnFiscalTaxCode4 |
                TzInvoiceFrnFilter.invfrnFiscalTaxCode5 |
                TzInvoiceFrnFilter.invfrnFiscalTaxCode6 |
                TzInvoiceFrnFilter.invfrnFiscalTaxCode7 |
                TzInvoiceFrnFilter.invfrnReadyToPay |
                TzInvoiceFrnFilter.invfrnHasDocumentImage |
                TzInvoiceFrnFilter.invfrnFollowUpFID |
                TzInvoiceFrnFilter.invfrnFollowUpFIDText |
                TzInvoiceFrnFilter.invfrnFollowUpReminderDate |
                TzInvoiceFrnFilter.invfrnFollowUpReminderMinutes |
                TzInvoiceFrnFilter.invfrnFollowUpReminderPopupTime |
                TzInvoiceFrnFilter.invfrnFollowUpTimezoneUsage |
                TzInvoiceFrnFilter.invfrnHasFollowUpInfo |
                TzInvoiceFrnFilter.invfrnReferenceText |
                TzInvoiceFrnFilter.invfrnCostCenter1FID |
                TzInvoiceFrnFilter.invfrnCostCenter1FIDText |
                TzInvoiceFrnFilter.invfrnCostObject1FID |
                TzInvoiceFrnFilter.invfrnCostObject1FIDText |
                TzInvoiceFrnFilter.invfrnCostCenter2FID |
                TzInvoiceFrnFilter.invfrnCostCenter2FIDText |
                TzInvoiceFrnFilter.invfrnCostObject2FID |
                TzInvoiceFrnFilter.invfrnCostObject2FIDText |
                TzInvoiceFrnFilter.invfrnHasOCR |
                TzInvoiceFrnFilter.invfrnPaymentRef |
                TzInvoiceFrnFilter.invfrnNumPostingLines |
                TzInvoiceFrnFilter.invfrnPostingLines |
                TzInvoiceFrnFilter.invfrnPostingAccountLngDesc |
                TzInvoiceFrnFilter.invfrnPostingAccountEmpty |
                TzInvoiceFrnFilter.invfrnPostingCostCenterLngDesc |
                TzInvoiceFrnFilter.invfrnPostingCostCenterEmpty |
                TzInvoiceFrnFilter.invfrnPostingCostObjectLngDesc |
                TzInvoiceFrnFilter.invfrnPostingCostObjectEmpty |
                TzInvoiceFrnFilter.invfrnFollowUpIsActive |
                TzInvoiceFrnFilter.invfrnPostingCompanyCode |
                TzInvoiceFrnFilter.invfrnNumPaymentLines |
                TzInvoiceFrnFilter.invfrnPaymentLines |
                TzInvoiceFrnFilter.invfrnPaymentAccountLngDesc |
                TzInvoiceFrnFilter.invfrnPaymentAccountEmpty |
                TzInvoiceFrnFilter.invfrnPaymentCostCenterLngDesc |
                TzInvoiceFrnFilter.invfrnPaymentCostCenterEmpty |
                TzInvoiceFrnFilter.invfrnPaymentCostObjectLngDesc |
                TzInvoiceFrnFilter.invfrnPaymentCostObjectEmpty |
                TzInvoiceFrnFilter.invfrnPaymentCompanyCode |
                TzInvoiceFrnFilter.invfrnPaymentCount |
                TzInvoiceFrnFilter.invfrnDueDate;



            // These defaults apply when InvoiceFilter or one of its columns is missing: -1 means
            // no party or currency restriction, and role_Undefined means both creditor and debtor
            // invoices.
            bool selectNextFY = false;
            int partyFID = -1;
            int personRoleFID = (int)TzPersonRole.role_Undefined;   // Creditors and debitors
            int currencyFID = -1;
            

            // Becomes the Date1 parameter when InvoiceFilter exists but carries no DiscDate
            // column. In that case the time at which the method started is used.
            DateTime fiscalPeriodUntil = DateTime.Now;
            DateTime lastFiscalPeriodFrom = DateTime.Now;
            DateTime lastFiscalPeriodUntil = DateTime.Now;
            // GetDates fills both dates by ref, but only lastFiscalPeriodUntil is used below, as
            // the due-date cap for the openStatus cases. Its failure ends the method before any
            // filter is read.
            tmpError = GetDates(TZ_CI, ref lastFiscalPeriodFrom, ref lastFiscalPeriodUntil);
            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            // The default sort, replaced only by an orderColumn value.
            TzInvoiceFilter orderFilter = TzInvoiceFilter.invSortNumScan;

            // Every filter below except invoiceID reads Rows[0] only. An InvoiceFilter table with
            // no rows but one of these columns throws IndexOutOfRangeException on that access.
            if (inputDataSet.Tables.Contains("InvoiceFilter"))
            {
                DataTable filterTable = inputDataSet.Tables["InvoiceFilter"];

                if (filterTable.Columns.Contains("orderColumn"))
                {
                    // The cell must hold a boxed int, which is then reinterpreted as a
                    // TzInvoiceFilter sort column; DBNull or another type throws
                    // InvalidCastException.
                    orderFilter = (TzInvoiceFilter)((int)filterTable.Rows[0]["orderColumn"]);
                }

                if (filterTable.Columns.Contains("partyFID"))
                {
                    // There is no -1 check here, unlike currencyFID, so whatever value the column
                    // holds becomes an equality criterion on invYourPersonRoleFID.
                    partyFID = (int)filterTable.Rows[0]["partyFID"];

                    DBMgr.Criteria.Add(TzInvoiceFilter.invYourPersonRoleFID, TzSQLOperator.opEqual, partyFID);
                }

                if (filterTable.Columns.Contains("currencyFID"))
                {
                    currencyFID = (int)filterTable.Rows[0]["currencyFID"];
                    // -1 in the column means any currency, so no criterion is added.
                    if (currencyFID != -1)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFrnFilter.invfrnCurrencyFID, TzSQLOperator.opEqual, currencyFID);
                    }
                }

                if (filterTable.Columns.Contains("personRoleFID"))
                {
                    // This value also drives the permission switch after the filter block, so the
                    // role asked for here decides which read right is required.
                    personRoleFID = (int)filterTable.Rows[0]["personRoleFID"];
                    if (personRoleFID != (int)TzPersonRole.role_Undefined)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFilter.invInvoicePersonRoleFID, TzSQLOperator.opEqual, personRoleFID);
                    }
                }

                if(filterTable.Columns.Contains("selectNextFY"))
                {
                    // This has to be read before openStatus, because every openStatus case checks
                    // selectNextFY. Read later, the due-date cap would be applied with the default
                    // false.
                    selectNextFY = (bool)filterTable.Rows[0]["selectNextFY"];                    
                }

                if(filterTable.Columns.Contains("openStatus"))
                {
                    // Each known status adds its own criterion and, unless selectNextFY is set,
                    // caps the due date at lastFiscalPeriodUntil. For example, invselStatusOpen
                    // with selectNextFY true adds only PaymentAmount = 0, so invoices due after
                    // the last fiscal period are included. Values outside the four cases add
                    // nothing.
                    TzInvoiceSelectEnum invSelEnum = (TzInvoiceSelectEnum)((int)filterTable.Rows[0]["openStatus"]);
                    switch (invSelEnum)
                    {
                        case TzInvoiceSelectEnum.invselStatusAll:
                            // "All" adds no status criterion, only the due-date cap.
                            if (!selectNextFY)
                            {
                                DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, lastFiscalPeriodUntil);
                            }
                            break;
                        case TzInvoiceSelectEnum.invselStatusOpen:
                            // Open here means the payment amount equals 0.
                            DBMgr.Criteria.Add(TzInvoiceFrnFilter.invfrnPaymentAmount, TzSQLOperator.opEqual, 0);
                            if (!selectNextFY)
                            {
                                DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, lastFiscalPeriodUntil);
                            }
                            break;
                        case TzInvoiceSelectEnum.invselStatusClosed:
                            // Closed here means the posting amount equals 0.
                            DBMgr.Criteria.Add(TzInvoiceFrnFilter.invfrnPostingAmount, TzSQLOperator.opEqual, 0);
                            if (!selectNextFY)
                            {
                                DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, lastFiscalPeriodUntil);
                            }
                            break;
                        case TzInvoiceSelectEnum.invselStatusUnused:
                            // Unused means no postings exist for the invoice.
                            DBMgr.Criteria.Add(TzInvoiceFilter.invPostingCount, TzSQLOperator.opEqual, 0);
                            if (!selectNextFY)
                            {
                                DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, lastFiscalPeriodUntil);
                            }
                            break;

                        default:
                            break;
                    }
                }

                // Sätt tabellfilter
                if (filterTable.Columns.Contains("DiscDate"))
                {
                    // Replaces the start-time default; the cell must be a DateTime or the cast
                    // throws.
                    fiscalPeriodUntil = (DateTime)filterTable.Rows[0]["DiscDate"];
                }

                // These two fields and the Date1 parameter are set whenever InvoiceFilter exists,
                // even without DiscDate. Without InvoiceFilter neither is set, and the
                // payment-date fields are not requested.
                DBMgr.FrnFlt = DBMgr.FrnFlt | TzInvoiceFrnFilter.invfrnInvoicePaymentDate | TzInvoiceFrnFilter.invfrnDiscountPaymentDate;
                DBMgr.SetParam(TzFieldParam.fldparamDate1, fiscalPeriodUntil);


                // The invoice-date range is applied only when both bounds are present; a single
                // bound is ignored. The cell values are passed on as stored, without a cast.
                if (filterTable.Columns.Contains("dateFrom") && filterTable.Columns.Contains("dateUntil"))
                {
                    DBMgr.Criteria.Add(TzInvoiceFilter.invInvoiceDate, TzSQLOperator.opGreaterEqual, filterTable.Rows[0]["dateFrom"]);
                    DBMgr.Criteria.Add(TzInvoiceFilter.invInvoiceDate, TzSQLOperator.opLessEqual, filterTable.Rows[0]["dateUntil"]);
                }

                if (filterTable.Columns.Contains("invoiceID"))
                {
                    // Unlike the other filters, this one takes the invoiceID value of every row as
                    // an opFallsIn set. Several rows can therefore select several invoices.
                    DBMgr.Criteria.Add(TzInvoiceFilter.invInvoiceFID, TzSQLOperator.opFallsIn, TableColumnToArray(filterTable, "invoiceID"));
                }
            }

            // A debtor request needs the debtor right and a creditor request needs the creditor
            // right. Any other role value, role_Undefined included, needs at least one right and
            // excludes each role the caller cannot read. For example, with only the creditor right
            // and no role given, "role != Debtor" is added and debtor invoices are filtered out.
            switch ((TzPersonRole)personRoleFID)
            {
                case TzPersonRole.role_Debtor:
                    if (!allowedToReadDebtors)
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
                case TzPersonRole.role_Creditor:
                    if (!allowedToReadCreditors)
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
                default:
                    if (!(allowedToReadDebtors || allowedToReadCreditors))
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    if (!allowedToReadCreditors)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFilter.invInvoicePersonRoleFID, TzSQLOperator.opNotEqual, (int)TzPersonRole.role_Creditor);
                    }
                    if (!allowedToReadDebtors)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFilter.invInvoicePersonRoleFID, TzSQLOperator.opNotEqual, (int)TzPersonRole.role_Debtor);
                    }
                    break;
            }

            // The client and fiscal-year scope is always applied, regardless of what the filter
            // asked for.
            DBMgr.Criteria.Add(TzInvoiceFilter.invClientCode, TzSQLOperator.opEqual, TZ_CI.ClientID);
            DBMgr.Order.Add(orderFilter);

            DBMgr.SetParam(TzFieldParam.fldparamFiscalYearId, TZ_CI.FiscalYearID);
            // Rows whose use-type flag is set are excluded.
            DBMgr.Criteria.Add(TzInvoiceFilter.invUseType, TzSQLOperator.opEqual, false);

            // All criteria and flags have to be set on DBMgr before this single select; anything
            // added afterwards does not affect the invoice table.
            tmpError = DBMgr.dbSelect(out outputTable);
            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            // The invoice table is added before the posting step, so a later posting error is
            // returned while this table is already in the output.
            TZ_CI.AddOutTable(outputTable);

            // Hämta bokningar
            if (inputDataSet.Tables.Contains("InvoiceFilter"))
            {
                // The mere presence of the withPostings column triggers the posting fetch; its
                // value is never read.
                if (inputDataSet.Tables["InvoiceFilter"].Columns.Contains("withPostings"))
                {
                    // The IDs come from the invoices just selected, so the postings match the
                    // filtered invoice list.
                    ArrayList invoiceIDArray = TableColumnToArray(outputTable, TzInvoiceFilter.invInvoiceFID);

                    // The same DBMgr is reused: the table is switched to postings, and the field
                    // flags are rebuilt from Empty so no invoice fields are requested.
                    DBMgr.Table = (int)TzTable.tblPosting;

                    // Only the posting key fields, the client code and the invoice link are
                    // selected.
                    DBMgr.SelFlt = DBMgr.SelFlt.Empty |
                                        TzPostingFilter.postFiscalYearID |
                                        TzPostingFilter.postSequenceNo |
                                        TzPostingFilter.postLineNo |
                                        TzPostingFilter.postClientCode |
                                        TzPostingFilter.postInvoiceFID;

                    DBMgr.FrnFlt = DBMgr.FrnFlt.Empty |
                                        TzPostingFrnFilter.postfrnAccountingDate |
                                        TzPostingFrnFilter.postfrnAccountingState;

                    // The ID list is given both as an opFallsIn criterion and to dbSelectSplit.
                    DBMgr.Criteria.Add(TzPostingFilter.postInvoiceFID, TzSQLOperator.opFallsIn, invoiceIDArray);                   
                    
                    TzDataTable postingsTable;
                    tmpError = DBMgr.dbSelectSplit(out postingsTable, invoiceIDArray);
                    if (tmpError != TzCommandError.errOK)
                    {
                        return tmpError;
                    }

                    // Postings become a second output table after the invoice table.
                    TZ_CI.AddOutTable(postingsTable);
                }
            }
            

            return TzCommandError.errOK;
        }

        internal static TzCommandError bllGetPaymentInvoiceList(TzNetClient TZ_CI)
        {
            // Same up-front gate as bllGetInvoiceList: a caller with neither read right is
            // rejected before any query is built.
            bool allowedToReadCreditors = TZ_CI.Access((int)TzAccessArea.areaCreditorScan, (int)TzAccessMethod.methodRead);
            bool allowedToReadDebtors = TZ_CI.Access((int)TzAccessArea.areaDebtorScan, (int)TzAccessMethod.methodRead);
            if (!(allowedToReadCreditors || allowedToReadDebtors))
            {
                return TzCommandError.errPermissionDenied;
            }

            TzDBManager DBMgr = new TzDBManager(TZ_CI, (int)TzTable.tblInvoice);

            // All base invoice columns are selected.
            DBMgr.SelFlt = DBMgr.SelFlt.All;

            // This is a smaller set of foreign fields than the invoice list, and it always
            // includes the payment dates and the payment discount amount.
            DBMgr.FrnFlt = DBMgr.FrnFlt.Empty |
                            TzInvoiceFrnFilter.invfrnClientTableCode |
                            TzInvoiceFrnFilter.invfrnInvoiceStateFIDText |
                            TzInvoiceFrnFilter.invfrnInvoiceTypeFIDText |
                            TzInvoiceFrnFilter.invfrnYourPerson |
                            TzInvoiceFrnFilter.invfrnPersonRoleFID |
                            TzInvoiceFrnFilter.invfrnOpenAmount |
                            TzInvoiceFrnFilter.invfrnPostingAmount |
                            TzInvoiceFrnFilter.invfrnCurrencyCode |
                            TzInvoiceFrnFilter.invfrnInvoiceStateFID |
                            TzInvoiceFrnFilter.invfrnInvoiceScanTypeFIDText |
                            TzInvoiceFrnFilter.invfrnPaidAmount |
                            TzInvoiceFrnFilter.invfrnBankAccountAdrName |
                            TzInvoiceFrnFilter.invfrnBankAccountNoText |
                            TzInvoiceFrnFilter.invfrnPaymentRef |
                            TzInvoiceFrnFilter.invfrnOurPersonText |
                            TzInvoiceFrnFilter.invfrnHasOCR |
                            TzInvoiceFrnFilter.invfrnCashDiscount |
                            TzInvoiceFrnFilter.invfrnPaymentDiscountAmount |
                            TzInvoiceFrnFilter.invfrnPaymentCount |
                            TzInvoiceFrnFilter.invfrnCurrencyFID |
                            TzInvoiceFrnFilter.invfrnInvoicePaymentDate |
                            TzInvoiceFrnFilter.invfrnDiscountPaymentDate |
                            TzInvoiceFrnFilter.invfrnPostingCount |

                            TzInvoiceFrnFilter.invfrnLastPaymentDebitAmount |
                            TzInvoiceFrnFilter.invfrnLastPaymentCreditAmount |

                            TzInvoiceFrnFilter.invfrnNumPaymentLines |
                            
                            TzInvoiceFrnFilter.invfrnHasPostedEvents |
                            TzInvoiceFrnFilter.invfrnPaymentAmount |
                            TzInvoiceFrnFilter.invfrnHasDocumentImage |
                            TzInvoiceFrnFilter.invfrnFollowUpIsActive |
                            TzInvoiceFrnFilter.invfrnDueDate;


            // The defaults mean the same as in bllGetInvoiceList. There is no selectNextFY here,
            // so the due-date cap is always applied for the listed statuses.
            int partyFID = -1;
            int personRoleFID = (int)TzPersonRole.role_Undefined;   // Creditors and debitors
            int currencyFID = -1;
            

            DateTime fiscalPeriodUntil = DateTime.Now;
            DateTime lastFiscalPeriodFrom = DateTime.Now;
            DateTime lastFiscalPeriodUntil = DateTime.Now;
            // Only lastFiscalPeriodUntil is used below; a GetDates failure ends the method before
            // any filter is read.
            TzCommandError tmpError = GetDates(TZ_CI, ref lastFiscalPeriodFrom, ref lastFiscalPeriodUntil);
            if(tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            // Assigned only through dbSelect's out argument.
            DataTable invoiceTable;

            if (TZ_CI.ds_in.Tables.Contains("InvoiceFilter"))
            {
                DataTable filterTable = TZ_CI.ds_in.Tables["InvoiceFilter"];

                if (filterTable.Columns.Contains("partyFID"))
                {
                    partyFID = (int)filterTable.Rows[0]["partyFID"];

                    // As in the list method, there is no -1 check on partyFID, so any value
                    // becomes a criterion.
                    DBMgr.Criteria.Add(TzInvoiceFilter.invYourPersonRoleFID, TzSQLOperator.opEqual, partyFID);
                }

                if (filterTable.Columns.Contains("currencyFID"))
                {
                    currencyFID = (int)filterTable.Rows[0]["currencyFID"];
                    if (currencyFID != -1)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFrnFilter.invfrnCurrencyFID, TzSQLOperator.opEqual, currencyFID);
                    }
                }

                if (filterTable.Columns.Contains("personRoleFID"))
                {
                    personRoleFID = (int)filterTable.Rows[0]["personRoleFID"];
                    if (personRoleFID != (int)TzPersonRole.role_Undefined)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFilter.invInvoicePersonRoleFID, TzSQLOperator.opEqual, personRoleFID);
                    }
                }

                if (filterTable.Columns.Contains("invoiceFID"))
                {
                    // A single invoice is selected by equality; the cell must hold a Guid or the
                    // cast throws.
                    DBMgr.Criteria.Add(TzInvoiceFilter.invInvoiceFID, TzSQLOperator.opEqual, (System.Guid)filterTable.Rows[0]["invoiceFID"]);
                }

                if (filterTable.Columns.Contains("openStatus"))
                {
                    // Here Open means the payment amount is not 0 and Closed means the posting
                    // amount is not 0. invselStatusUnused has no case and falls to default, so it
                    // adds no criterion at all.
                    TzInvoiceSelectEnum invSelEnum = (TzInvoiceSelectEnum)((int)filterTable.Rows[0]["openStatus"]);
                    switch (invSelEnum)
                    {
                        case TzInvoiceSelectEnum.invselStatusAll:
                            // "All" adds only the due-date cap.
                            DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, lastFiscalPeriodUntil);
                            break;
                        case TzInvoiceSelectEnum.invselStatusOpen:
                            DBMgr.Criteria.Add(TzInvoiceFrnFilter.invfrnPaymentAmount, TzSQLOperator.opNotEqual, 0);
                            DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, lastFiscalPeriodUntil);
                            break;
                        case TzInvoiceSelectEnum.invselStatusClosed:
                            DBMgr.Criteria.Add(TzInvoiceFrnFilter.invfrnPostingAmount, TzSQLOperator.opNotEqual, 0);
                            DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, lastFiscalPeriodUntil);
                            break;
                        default:
                            break;
                    }
                }

                // Sätt tabellfilter
                if (filterTable.Columns.Contains("DiscDate"))
                {
                    // Replaces the start-time default used for the Date1 parameter.
                    fiscalPeriodUntil = (DateTime)filterTable.Rows[0]["DiscDate"];
                }

                DBMgr.FrnFlt = DBMgr.FrnFlt | TzInvoiceFrnFilter.invfrnInvoicePaymentDate | TzInvoiceFrnFilter.invfrnDiscountPaymentDate;
                // Date1 is set whenever InvoiceFilter exists; without it the parameter stays
                // unset.
                DBMgr.SetParam(TzFieldParam.fldparamDate1, fiscalPeriodUntil);


                // In this method the two bounds limit the due date, not the invoice date. Both
                // must be present for either to apply.
                if (filterTable.Columns.Contains("dateFrom") && filterTable.Columns.Contains("dateUntil"))
                {
                    DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opGreaterEqual, filterTable.Rows[0]["dateFrom"]);
                    DBMgr.Criteria.Add(TzInvoiceFilter.invDueDate, TzSQLOperator.opLessEqual, filterTable.Rows[0]["dateUntil"]);
                }

            }

            // Same role-to-right mapping as in bllGetInvoiceList, including the exclusion of each
            // role the caller cannot read.
            switch ((TzPersonRole)personRoleFID)
            {
                case TzPersonRole.role_Debtor:
                    if (!allowedToReadDebtors)
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
                case TzPersonRole.role_Creditor:
                    if (!allowedToReadCreditors)
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    break;
                default:
                    if (!(allowedToReadDebtors || allowedToReadCreditors))
                    {
                        return TzCommandError.errPermissionDenied;
                    }
                    if (!allowedToReadCreditors)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFilter.invInvoicePersonRoleFID, TzSQLOperator.opNotEqual, (int)TzPersonRole.role_Creditor);
                    }
                    if (!allowedToReadDebtors)
                    {
                        DBMgr.Criteria.Add(TzInvoiceFilter.invInvoicePersonRoleFID, TzSQLOperator.opNotEqual, (int)TzPersonRole.role_Debtor);
                    }
                    break;
            }

            // The client and fiscal-year scope is always applied.
            DBMgr.Criteria.Add(TzInvoiceFilter.invClientCode, TzSQLOperator.opEqual, TZ_CI.ClientID);
            // The sort is fixed here, because this method does not read orderColumn.
            DBMgr.Order.Add(TzInvoiceFilter.invSortNumScan);

            DBMgr.SetParam(TzFieldParam.fldparamFiscalYearId, TZ_CI.FiscalYearID);
            DBMgr.Criteria.Add(TzInvoiceFilter.invUseType, TzSQLOperator.opEqual, false);

            // No output is added if the select fails.
            tmpError = DBMgr.dbSelect(out invoiceTable);
            if (tmpError != TzCommandError.errOK)
            {
                return tmpError;
            }

            // Only the invoice table is returned; this method never fetches postings.
            TZ_CI.AddOutTable(invoiceTable);

            return TzCommandError.errOK;
        }

        // bllFindInvoice: in dieses Schema gebracht nach JalraRex/OnInvoice.FindInvoice.cs verschoben (im Build)
    }
}
