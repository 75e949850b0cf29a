namespace IxtaVik {

  // *** KEEP THE FOLLOWING ENUMS IN ASCENDING ORDER                        ***
  // *** (AND USE CONSECUTIVE NUMBERS, IF POSSIBLE)                         ***

  public enum TzReceivablesInvoiceDataView {
    [TzItem(TzInvoiceFilter.invoiceID)]                               [TzSelectField(true, false, -1)]  [TzCriteriaField(TzFilterDependentType.Client)] invoiceID = 0,
    [TzItem(TzInvoiceFilter.personRoleFID)]                           [TzSelectField(true, false, -1)]  [TzCriteriaField(TzFilterDependentType.Client, 2)] personRoleFID,
    [TzItem(TzInvoiceFrnFilter.inPaymentRunNum)]                      [TzSelectField(true, 16)]         [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] inPaymentRunNum,
    [TzItem(TzInvoiceFilter.reminderLevel)]                           [TzSelectField(false, false, -1)] [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] reminderLevel,
    [TzItem(TzInvoiceFilter.payslipCode)]                             [TzSelectField(false, 24)]        [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  payslipCode,
    [TzItem(TzInvoiceFilter.noReminders)]                             [TzSelectField(false, false, -1)] [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] noReminders,
    [TzItem(TzInvoiceFilter.isAuthorized)]                            [TzSelectField(false, false, -1)] [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] isAuthorized,
    [TzItem(TzInvoiceFrnFilter.currencyFID)]                          [TzSelectField(true, false, -1)]                                                                                                      currencyFID,
    [TzItem(TzInvoiceFrnFilter.notConfirmedBalance)]                  [TzSelectField(false, false, -1)] [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] notConfirmedBalance,
    [TzItem(TzInvoiceFrnFilter.notConfirmedBalanceFC)]                [TzSelectField(false, false, -1)] [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] notConfirmedBalanceFC,
    [TzItem(TzInvoiceFrnFilter.currentReminder)]                      [TzSelectField(false, 22)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] currentReminder,
    [TzItem(TzInvoiceFrnFilter.bankName)]                             [TzSelectField(false, false, -1)] [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  bankName,
    [TzItem(TzInvoiceFrnFilter.bankAccountName)]                      [TzSelectField(false, false, -1)] [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] bankAccountName,
    [TzItem(TzInvoiceFrnFilter.isOpen)]                                                                                                                             [TzCriteriaField(TzFilterDependentType.Client)] isOpen,
    [TzItem(TzInvoiceFilter.invoiceNum)]                              [TzSelectField(true, 0)]          [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] invoiceNum,
    [TzItem(TzInvoiceFilter.freeInvoiceNum)]                          [TzSelectField(true, 1)]          [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  freeInvoiceNum,
    [TzItem(TzInvoiceFrnFilter.partyShortName)]                       [TzSelectField(true, 2)]          [TzOrderField(true, true, TzReceivablesInvoiceDataView.currencyCode, TzReceivablesInvoiceDataView.invoiceNum)] [TzTextCriteria(TzFilterDependentType.Client)]  partyShortName,
    [TzItem(TzInvoiceFrnFilter.partyNum)]                             [TzSelectField(true, 4)]          [TzOrderField(TzReceivablesInvoiceDataView.currencyCode, TzReceivablesInvoiceDataView.invoiceNum)] [TzCriteriaField(TzFilterDependentType.Client)] partyNum,
    [TzItem(TzInvoiceFilter.invoiceDate)]                             [TzSelectField(true, 5)]          [TzOrderField]                                      [TzDateTimeJockerCriteria] invoiceDate, 
    [TzItem(TzInvoiceFilter.dueDate)]                                 [TzSelectField(true, 6)]          [TzOrderField]                                      [TzDateTimeJockerCriteria] dueDate,
    [TzItem(TzInvoiceFrnFilter.payTermCode)]                          [TzSelectField(true, 7)]          [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] payTermCode,
    [TzItem(TzInvoiceFrnFilter.accountCode)]                          [TzSelectField(true, 8)]          [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] accountCode,
    [TzItem(TzInvoiceFilter.text)]                                    [TzSelectField(true, 9)]          [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  text,
    [TzItem(TzInvoiceFilter.totalAmount)]                             [TzSelectField(true, 10)]         [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] totalAmount,
    [TzItem(TzInvoiceFrnFilter.balance)]                              [TzSelectField(true, 11)]         [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] balance,
    [TzItem(TzInvoiceFrnFilter.currencyCode)]                         [TzSelectField(false, 12)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] currencyCode,
    [TzItem(TzInvoiceFilter.totalAmountFC)]                           [TzSelectField(false, 13)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] totalAmountFC,
    [TzItem(TzInvoiceFrnFilter.balanceFC)]                            [TzSelectField(false, 14)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] balanceFC,
    [TzItem(TzInvoiceFilter.exchangeRate)]                            [TzSelectField(false, 15)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] exchangeRate,
    [TzItem(TzInvoiceFilter.modifyDate)]                              [TzSelectField(false, 18)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] modifyDate,
    [TzItem(TzInvoiceFrnFilter.userName)]                             [TzSelectField(false, 19)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] userName,
    [TzItem(TzInvoiceFrnFilter.docNum)]                               [TzSelectField(true, 17)]         [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] docNum,
    [TzItem(TzInvoiceFilter.partyFID)]                                [TzSelectField(true, false, -1)]                                                                                                      partyFID,
    [TzItem(TzInvoiceFrnFilter.freePartyNum)]                         [TzSelectField(false, 20)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] freePartyNum,
    [TzItem(TzInvoiceFilter.barCode)]                                 [TzSelectField(false, true, 21)]  [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] barCode,
    [TzItem(TzInvoiceFrnFilter.partyName)]                            [TzSelectField(false, 3)]         [TzOrderField(TzReceivablesInvoiceDataView.currencyCode, TzReceivablesInvoiceDataView.invoiceNum)] [TzTextCriteria(TzFilterDependentType.Client)]  partyName,
    [TzItem(TzInvoiceFrnFilter.lastReminderDate)]                     [TzSelectField(false, 23)]        [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] lastReminderDate,
    [TzItem(TzInvoiceFilter.isDeleted)]                               [TzSelectField(false, false, -1)] [TzCriteriaField(TzFilterDependentType.Client, false)] [TzOrderField] isDeleted,
    [TzItem(TzInvoiceFrnFilter.partyCity)]                                                              [TzSelectField(false, false, -1)]                    partyCity,
    [TzItem(TzInvoiceFrnFilter.inPaymentDate)]                        [TzSelectField(false, false, -1)] [TzDateTimeJockerCriteria]                          [TzOrderField] inPaymentDate,
    [TzItem(TzInvoiceFilter.hasDocument)]                             [TzSelectField(false, true, -1)]  [TzCriteriaField(TzFilterDependentType.Client)]     [TzOrderField] hasDocument,
    [TzItem(TzInvoiceFrnFilter.hasAccrual)]                           [TzSelectField(false, true, 25)]                                                                                                      hasAccrual,
    [TzItem(TzInvoiceFrnFilter.hasValuation)]                         [TzSelectField(false, 26)]        [TzCriteriaField(TzFilterDependentType.Client)]     [TzOrderField] hasValuation,
    [TzItem(TzInvoiceFrnFilter.isConfirmed)]                          [TzSelectField(false, 27)]        [TzCriteriaField(TzFilterDependentType.Client)]     [TzOrderField] isConfirmed,
    [TzItem(TzInvoiceFilter.remarks)]                                 [TzSelectField(false, true, 28)]  [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  remarks,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		View = isOpen,
    // Name, unter dem die Rechnungsseite des Clients (015) die Anfangsauswahl setzt (offene Rechnungen)
    InitialSelectionCriterion = isOpen,

    // Debitoren-Rechnungsliste (015)
    isOpenItem = isOpen,

    // Debitoren-Rechnungsliste (015)
    lastPaymentDate = inPaymentDate,
  }

  public enum TzReceivablesManualPaymentDataView {
    [TzItem(TzPaymentFilter.paymentID)]                               [TzSelectField(true, false, -1)]  [TzCriteriaField(TzFilterDependentType.Client)] paymentID = 0,
    [TzItem(TzPaymentFrnFilter.currencyFID)]                          [TzSelectField(true, false, -1)] currencyFID,
    [TzItem(TzPaymentFilter.personRoleFID)]                           [TzCriteriaField(TzFilterDependentType.Client, 2)] personRoleFID,
    [TzItem(TzPaymentFilter.paymentTransactionTypeFID)]               [TzCriteriaField(TzFilterDependentType.Client, 1)] paymentTransactionTypeFID,
    [TzItem(TzPaymentFrnFilter.paymentNum)]                           [TzSelectField(true, 0)]          [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.FiscalYear)] paymentNum,
    [TzItem(TzPaymentFrnFilter.partyNum)]                             [TzSelectField(true, 1)]          [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] partyNum,
    [TzItem(TzPaymentFrnFilter.partyShortName)]                       [TzSelectField(true, 2)]          [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  partyShortName,
    [TzItem(TzPaymentFrnFilter.docDate)]                              [TzSelectField(true, 3)]          [TzOrderField]                                      [TzDateTimeJockerCriteria] docDate,
    [TzItem(TzPaymentFilter.text)]                                    [TzSelectField(true, 4)]          [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  text,
    [TzItem(TzPaymentFrnFilter.accountCode)]                          [TzSelectField(true, 5)]          [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] accountCode,
    [TzItem(TzPaymentFilter.amount)]                                  [TzSelectField(true, 6)]          [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] amount,
    [TzItem(TzPaymentFrnFilter.currencyCode)]                         [TzSelectField(false, 7)]         [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] currencyCode,
    [TzItem(TzPaymentFilter.fcAmount)]                                [TzSelectField(false, 8)]         [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] fcAmount,
    [TzItem(TzPaymentFilter.paymentRate)]                             [TzSelectField(false, 9)]         [TzOrderField]                                      [TzCriteriaField(TzFilterDependentType.Client)] paymentRate,
    [TzItem(TzPaymentFrnFilter.partyName)]                            [TzSelectField(false, false, -1)] [TzTextCriteria(TzFilterDependentType.Client)] partyName,
    [TzItem(TzPaymentFrnFilter.modifyDate)]                           [TzSelectField(false, 10)]        [TzOrderField]                                      [TzDateTimeJockerCriteria] modifyDate,
    [TzItem(TzPaymentFrnFilter.isConfirmed)]                          [TzCriteriaField(TzFilterDependentType.Client, true)] isConfirmed,
    [TzItem(TzPaymentFrnFilter.userName)]                             [TzSelectField(false, 11)]        [TzOrderField]                                      [TzTextCriteria(TzFilterDependentType.Client)]  userName,
    [TzItem(TzPaymentFrnFilter.isKCAccount)]                                                            [TzSelectField(true, false, -1)]                     isKCAccount,
    [TzItem(TzPaymentFrnFilter.freePartyNum)]                         [TzSelectField(false, false, -1)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] freePartyNum,
    [TzItem(TzPaymentFrnFilter.isDeleted)]                            [TzSelectField(false, false, -1)] [TzCriteriaField(TzFilterDependentType.Client, false)] [TzOrderField] isDeleted,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		PaymentType = paymentTransactionTypeFID,
		DateFrom = docDate,
		Confirmed = isConfirmed,
    // Name, unter dem die Seite der manuellen Zahlungen (015) das Buchungsdatum filtert
    PostingDate = docDate,
    // Namen der Liste der manuellen Zahlungen (015 TzManualPaymentDVManager): Datumsfilter, gelöschte (abgewählte) Zahlungen
    DateFilter = docDate,
    Unselected = isDeleted,
  }

  public enum TzReceivablesPaymentOrderDataView {
    [TzItem(TzPaymentOrderFilter.paymentOrderID)]                     [TzSelectField(true, false, -1)]                     paymentOrderID = 0,
    [TzItem(TzPaymentOrderFilter.sendDate)]                           [TzSelectField(false, false, -1)] [TzOrderField]    [TzDateTimeJockerCriteria]  sendDate,
    [TzItem(TzPaymentOrderFilter.orderNum)]                           [TzSelectField(true, false, -1)]  [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] orderNum,
    [TzItem(TzPaymentOrderFilter.state)]                              [TzSelectField(true, false, -1)]  [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] state,
    [TzItem(TzPaymentOrderFrnFilter.userName)]                        [TzSelectField(true, 8)]          [TzOrderField]    [TzTextCriteria(TzFilterDependentType.Client)]  userName,
    [TzItem(TzPaymentOrderFilter.orderType)]                          [TzSelectField(true, true, -1)]   [TzOrderField]                                              orderType,
    [TzItem(TzPaymentOrderFilter.text)]                               [TzSelectField(true, 4)]          [TzOrderField]    [TzTextCriteria(TzFilterDependentType.Client)]  text,
    [TzItem(TzPaymentOrderFrnFilter.invoiceCount)]                    [TzSelectField(true, 5)]          [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] invoiceCount,
    [TzItem(TzPaymentOrderFrnFilter.totalAmount)]                     [TzSelectField(true, 6)]          [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] totalAmount,
    [TzItem(TzPaymentOrderFrnFilter.isPending)]                                                         [TzCriteriaField(TzFilterDependentType.Client)] isPending,
    [TzItem(TzPaymentOrderFilter.bankMessage)]                        [TzSelectField(true, 7)]          [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] bankMessage,
    [TzItem(TzPaymentOrderFilter.creationDate)]                       [TzSelectField(true, 8)]          [TzOrderField]   [TzDateTimeJockerCriteria]                creationDate,
		// Namen der Zahlungsauftragsseite (015 TzPaymentOrderNavPane): pendente Aufträge, alle Aufträge nach Erstellungsdatum
		tzExportDetailDataView = isPending,
		tzAllReceivablesPaymentOrder = creationDate,
  }

  public enum TzReceivablesPaymentRunDataView {
    [TzItem(TzPaymentFilter.paymentID)]                               [TzSelectField(true, false, -1)]  [TzCriteriaField(TzFilterDependentType.Client)] paymentID = 0,
    [TzItem(TzPaymentFrnFilter.currencyFID)]                          [TzSelectField(true, false, -1)] currencyFID,
    [TzItem(TzPaymentFilter.personRoleFID)]                           [TzCriteriaField(TzFilterDependentType.Client, 2)] personRoleFID,
    [TzItem(TzPaymentFilter.paymentTransactionTypeFID)]               [TzCriteriaField(TzFilterDependentType.Client, 3)] paymentTransactionTypeFID,
    [TzItem(TzPaymentFrnFilter.paymentNum)]                           [TzSelectField(true, 0)]          [TzOrderField]    [TzCriteriaField(TzFilterDependentType.FiscalYear)] paymentNum,
    [TzItem(TzPaymentFrnFilter.docDate)]                              [TzSelectField(true, 1)]          [TzOrderField]    [TzDateTimeJockerCriteria] docDate,
    [TzItem(TzPaymentFrnFilter.valueDate)]                            [TzSelectField(true, 2)]          [TzOrderField]    [TzDateTimeJockerCriteria] valueDate,
    [TzItem(TzPaymentFilter.text)]                                    [TzSelectField(true, 3)]          [TzOrderField]    [TzTextCriteria(TzFilterDependentType.Client)]  text,
    [TzItem(TzPaymentFrnFilter.accountCode)]                          [TzSelectField(true, 4)]          [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] accountCode,
    [TzItem(TzPaymentFilter.amount)]                                  [TzSelectField(true, 5)]          [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] amount,
    [TzItem(TzPaymentFrnFilter.currencyCode)]                         [TzSelectField(false, 6)]         [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] currencyCode,
    [TzItem(TzPaymentFilter.fcAmount)]                                [TzSelectField(false, 7)]         [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] fcAmount,
    [TzItem(TzPaymentFilter.paymentRate)]                             [TzSelectField(false, 8)]         [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] paymentRate,
    [TzItem(TzPaymentFrnFilter.invoiceCount)]                         [TzSelectField(true, 9)]          [TzOrderField]    [TzCriteriaField(TzFilterDependentType.Client)] invoiceCount,
    [TzItem(TzPaymentFrnFilter.isConfirmed)]                      [TzSelectField(true, 10)]          [TzCriteriaField(TzFilterDependentType.Client, false)] isConfirmed,
    [TzItem(TzPaymentFrnFilter.partyName)]                        [TzSelectField(false, false, -1)]   partyName,
    [TzItem(TzPaymentFrnFilter.modifyDate)]                       [TzSelectField(false, 15)]         [TzOrderField] [TzDateTimeJockerCriteria] modifyDate,
    [TzItem(TzPaymentFrnFilter.isPrinted)]                            [TzSelectField(true, 11)]         [TzCriteriaField(TzFilterDependentType.Client)] isPrinted,
    [TzItem(TzPaymentFrnFilter.isSent)]                               [TzSelectField(true, 13)]         [TzCriteriaField(TzFilterDependentType.Client)] isSent,
    [TzItem(TzPaymentFrnFilter.userName)]                             [TzSelectField(false, 16)]        [TzTextCriteria(TzFilterDependentType.Client)] [TzOrderField] userName,
    [TzItem(TzPaymentFrnFilter.isKCAccount)]                          [TzSelectField(true, false, -1)]  isKCAccount,
    [TzItem(TzPaymentFrnFilter.freePartyNum)]                         [TzSelectField(false, false, -1)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] freePartyNum,
    [TzItem(TzPaymentFrnFilter.isDeleted)]                            [TzSelectField(false, false, -1)] [TzCriteriaField(TzFilterDependentType.Client, false)] [TzOrderField] isDeleted,
    [TzItem(TzPaymentFrnFilter.sentDate)]                             [TzSelectField(false, 14)]        [TzDateTimeJockerCriteria] [TzOrderField]             sentDate,
    [TzItem(TzPaymentFrnFilter.isInFile)]                             [TzSelectField(false, 12)]        [TzCriteriaField(TzFilterDependentType.Client)]         isInFile,
    [TzItem(TzPaymentFrnFilter.latestState)]                          [TzSelectField(true, 17)]         [TzOrderField]                                          latestState,
    [TzItem(TzPaymentFrnFilter.latestBankMessage)]                    [TzSelectField(true, 18)]         [TzOrderField]                                          latestBankMessage,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		FinalDate = isConfirmed,
    // Namen, unter denen die Zahlungslaufseite des Clients (015) die Kriterien setzt (NotConfirmed: Kriterium false)
    ID = paymentID,
    NotConfirmed = isConfirmed,
    // Namen der Zahlungslaufliste (015 TzReceivablesPaymentRunDVManager): letzter Zustand und Meldung der Bank
    state = latestState,
    bankMessage = latestBankMessage,
  }

  // Joker-Enums
  public enum TzRecurrectTransactionJokers {
    // Special Jokers
    [TzFieldJoker(530626, "$1", "Original text", TzRecurrentPostingFilter.text)]            text = 1,
    [TzFieldJoker(530000, "$2", "Debtor-/Creditor#", TzRecurrentPostingFrnFilter.partyNum)] partyNum = 2,
    [TzFieldJoker(530001, "$3", "Party Short Name", TzRecurrentPostingFrnFilter.partyShortName)] partyShortName = 3,
    [TzFieldJoker(530002, "$4", "Party Name", TzRecurrentPostingFrnFilter.partyName)] partyName = 4,
    [TzFieldJoker(530003, "$5", "Invoice#", TzRecurrentPostingFrnFilter.invoiceNum)] invoiceNum = 5,
    [TzFieldJoker(530004, "$6", "Free#", TzRecurrentPostingFrnFilter.freeInvoiceNum)] invoiceFreeNum = 6,
    [TzFieldJoker(530009, "$7", "Invoice text", TzRecurrentPostingFrnFilter.invoiceText)] invoiceText = 7
  }

  public enum TzRecurrentPostingDataView {
    [TzItem(TzRecurrentPostingFilter.recurrentPostingID)]                   [TzSelectField(true, false, -1)] recurrentPostingID = 0,
    [TzItem(TzRecurrentPostingFilter.recurrentTransactionFID)]              [TzSelectField(true, false, -1)] [TzOrderField] [TzCriteriaField(TzFilterDependentType.Client)] recurrentTransactionFID,
    [TzItem(TzRecurrentPostingFilter.costCenterFID)]                        [TzLinkCriteria(TzFilterDependentType.Client)]                  costCenterFID,
    [TzItem(TzRecurrentPostingFrnFilter.currencyFID)]                       [TzSelectField(true, false, -1)]                                currencyFID,
    [TzItem(TzRecurrentPostingFilter.amount)]                               [TzCriteriaField(TzFilterDependentType.Client)][TzSelectField(true, true, -1)]  amount,
    [TzItem(TzRecurrentPostingFilter.isDebit)]                              [TzSelectField(true, false, -1)]                                isDebit,
    [TzItem(TzRecurrentPostingFilter.postingIndex)]                         [TzSelectField(true, false, -1)] [TzOrderField] postingIndex,
    [TzItem(TzRecurrentPostingFrnFilter.deferralAccountCode)]               [TzSelectField(false, true, -1)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField(false, false, TzRecurrentPostingDataView.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] deferralAccountCode,
    [TzItem(TzRecurrentPostingFrnFilter.accrualAccountCode)]                [TzSelectField(false, true, -1)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField(false, false, TzRecurrentPostingDataView.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] accrualAccountCode,
    [TzItem(TzRecurrentPostingFilter.postingTypeFID)]                       [TzSelectField(true, false, -1)]                                postingTypeFID,
    [TzItem(TzRecurrentPostingFilter.invoiceFID)]                           [TzSelectField(false, false, -1)]                               invoiceFID,
    [TzItem(TzRecurrentPostingFrnFilter.isExecuted)]                        [TzSelectField(true, true, 0)]                                  isExecuted,
    [TzItem(TzRecurrentPostingFrnFilter.transactionPersonRoleFID)]          [TzSelectField(true, true, 1)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField(false, false, TzRecurrentPostingDataView.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] transactionPersonRoleFID,
    [TzItem(TzRecurrentPostingFrnFilter.dateFrom)]                          [TzSelectField(true, true, 2)] [TzDateTimeJockerCriteria] [TzOrderField(TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] dateFrom,
    [TzItem(TzRecurrentPostingFrnFilter.dateUntil)]                         [TzSelectField(true, true, 3)] [TzDateTimeJockerCriteria] [TzOrderField(TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] dateUntil,
    [TzItem(TzRecurrentPostingFrnFilter.dateValue)]                         [TzSelectField(true, true, 4)] [TzDateTimeJockerCriteria] [TzOrderField(TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] dateValue,
    [TzItem(TzRecurrentPostingFrnFilter.docType)]                           [TzSelectField(true, true, 5)] [TzTextCriteria(TzFilterDependentType.Client, true)] [TzOrderField] docType,
    [TzItem(TzRecurrentPostingFrnFilter.accountCode)]                       [TzSelectField(true, true, 6)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] accountCode,
    [TzItem(TzRecurrentPostingFrnFilter.debitAmount)]                       [TzSelectField(true, true, 7)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] debitAmount,
    [TzItem(TzRecurrentPostingFrnFilter.creditAmount)]                      [TzSelectField(true, true, 8)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] creditAmount,
    [TzItem(TzRecurrentPostingFrnFilter.contraAccount)]                     [TzSelectField(true, true, 9)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] contraAccount,
    [TzItem(TzRecurrentPostingFilter.text)]                                 [TzSelectField(true, true, 10)] [TzTextCriteria(TzFilterDependentType.Client)] [TzOrderField] text,
    [TzItem(TzRecurrentPostingFrnFilter.lastExecutionDate)]                 [TzSelectField(true, true, 11)] [TzDateTimeJockerCriteria] lastExecutionDate,
    [TzItem(TzRecurrentPostingFrnFilter.accrualAmount)]                     [TzSelectField(true, true, 12)] accrualAmount,
    [TzItem(TzRecurrentPostingFrnFilter.costCenterCode)]                    [TzSelectField(false, 13)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] costCenterCode,
    [TzItem(TzRecurrentPostingFrnFilter.currencyCode)]                      [TzSelectField(false, 14)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] currencyCode,
    [TzItem(TzRecurrentPostingFilter.exchangeRate)]                         [TzSelectField(false, true, 15)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] exchangeRate,
    [TzItem(TzRecurrentPostingFilter.fcAmount)]                             [TzSelectField(false, true, 16)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] fcAmount,
    [TzItem(TzRecurrentPostingFilter.freeCode)]                             [TzSelectField(false, 17)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField] freeCode,
    [TzItem(TzRecurrentPostingFrnFilter.modifyDate)]                        [TzSelectField(false, 18)] [TzDateTimeJockerCriteria] [TzOrderField(false, false, TzRecurrentPostingDataView.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] modifyDate,
    [TzItem(TzRecurrentPostingFrnFilter.userName)]                          [TzSelectField(false, true, 19)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField(false, false, TzRecurrentPostingDataView.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] userName,
    [TzItem(TzRecurrentPostingFrnFilter.accrualFCAmount)]                   [TzSelectField(false, true, 20)] accrualFCAmount,
    [TzItem(TzRecurrentPostingFrnFilter.invoiceNum)]                        [TzSelectField(false, true, 21)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField(false, false, TzRecurrentPostingDataView.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] invoiceNum,
    [TzItem(TzRecurrentPostingFrnFilter.freeInvoiceNum)]                    [TzSelectField(false, true, 22)] [TzCriteriaField(TzFilterDependentType.Client)] [TzOrderField(false, false, TzRecurrentPostingDataView.recurrentTransactionFID, TzRecurrentPostingDataView.postingIndex)] freeInvoiceNum
  }
}
