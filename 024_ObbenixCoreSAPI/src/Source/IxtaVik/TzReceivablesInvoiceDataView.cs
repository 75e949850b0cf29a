namespace IxtaVik
{
    /// <summary>
    /// Defines view <see cref="TzView.ReceivablesInvoice"/><br/>
    /// 
    /// </summary>
    public enum TzReceivablesInvoiceDataView
    {
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'invoiceID' of type Long0
        /// </summary>
        [TzItem(TzInvoiceFilter.invoiceID)]
        [TzSelectField(selectable: true, editorVisible: false, defaultOrder: -1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        invoiceID,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'personRoleFID' of type Integer3m
        /// </summary>
        [TzItem(TzInvoiceFilter.personRoleFID)]
        [TzSelectField(selectable: true, editorVisible: false, defaultOrder: -1)]
        [TzCriteriaField(TzFilterDependentType.Client, 2)]
        personRoleFID,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'inPaymentRunNum' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.inPaymentRunNum)]
        [TzSelectField(selectable: true, defaultOrder: 16)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        inPaymentRunNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'reminderLevel' of type Integer0
        /// </summary>
        [TzItem(TzInvoiceFilter.reminderLevel)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        reminderLevel,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'payslipCode' of type String
        /// </summary>
        [TzItem(TzInvoiceFilter.payslipCode)]
        [TzSelectField(selectable: false, defaultOrder: 24)]
        [TzOrderField()]
        [TzTextCriteria(TzFilterDependentType.Client)]
        payslipCode,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'noReminders' of type Integer0
        /// </summary>
        [TzItem(TzInvoiceFilter.noReminders)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        noReminders,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'isAuthorized' of type True
        /// </summary>
        [TzItem(TzInvoiceFilter.isAuthorized)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        isAuthorized,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'currencyFID' of type Long0
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.currencyFID)]
        [TzSelectField(selectable: true, editorVisible: false, defaultOrder: -1)]
        currencyFID,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'notConfirmedBalance' of type Decimal2
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.notConfirmedBalance)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        notConfirmedBalance,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'notConfirmedBalanceFC' of type Decimal2
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.notConfirmedBalanceFC)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        notConfirmedBalanceFC,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'currentReminder' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.currentReminder)]
        [TzSelectField(selectable: false, defaultOrder: 22)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        currentReminder,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'bankName' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.bankName)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzTextCriteria(TzFilterDependentType.Client)]
        bankName,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'bankAccountName' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.bankAccountName)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        bankAccountName,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'isOpen' of type True
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.isOpen)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        isOpen,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'invoiceNum' of type String
        /// </summary>
        [TzItem(TzInvoiceFilter.invoiceNum)]
        [TzSelectField(selectable: true, defaultOrder: 0)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        invoiceNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'freeInvoiceNum' of type String
        /// </summary>
        [TzItem(TzInvoiceFilter.freeInvoiceNum)]
        [TzSelectField(selectable: true, defaultOrder: 1)]
        [TzOrderField]
        [TzTextCriteria(TzFilterDependentType.Client)]
        freeInvoiceNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'partyShortName' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.partyShortName)]
        [TzSelectField(selectable: true, defaultOrder: 2)]
        [TzOrderField(orderable: true, alwaysAtEnd: true, alwaysAtEndIndices: new object[] { TzReceivablesInvoiceDataView.currencyCode, TzReceivablesInvoiceDataView.invoiceNum })]
        [TzTextCriteria(TzFilterDependentType.Client)]
        partyShortName,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'partyNum' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.partyNum)]
        [TzSelectField(selectable: true, defaultOrder: 4)]
        [TzOrderField(new object[] { TzReceivablesInvoiceDataView.currencyCode, TzReceivablesInvoiceDataView.invoiceNum })]
        [TzCriteriaField(TzFilterDependentType.Client)]
        partyNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'invoiceDate' of type Date
        /// </summary>
        [TzItem(TzInvoiceFilter.invoiceDate)]
        [TzSelectField(selectable: true, defaultOrder: 5)]
        [TzOrderField]
        [TzDateTimeJockerCriteria]
        invoiceDate,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'dueDate' of type Date
        /// </summary>
        [TzItem(TzInvoiceFilter.dueDate)]
        [TzSelectField(selectable: true, defaultOrder: 6)]
        [TzOrderField]
        [TzDateTimeJockerCriteria]
        dueDate,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'payTermCode' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.payTermCode)]
        [TzSelectField(selectable: true, defaultOrder: 7)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        payTermCode,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'accountCode' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.accountCode)]
        [TzSelectField(selectable: true, defaultOrder: 8)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        accountCode,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'text' of type String
        /// </summary>
        [TzItem(TzInvoiceFilter.text)]
        [TzSelectField(selectable: true, defaultOrder: 9)]
        [TzOrderField]
        [TzTextCriteria(TzFilterDependentType.Client)]
        text,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'totalAmount' of type Decimal2
        /// </summary>
        [TzItem(TzInvoiceFilter.totalAmount)]
        [TzSelectField(selectable: true, defaultOrder: 10)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        totalAmount,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'balance' of type Decimal2
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.balance)]
        [TzSelectField(selectable: true, defaultOrder: 11)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        balance,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'currencyCode' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.currencyCode)]
        [TzSelectField(selectable: false, defaultOrder: 12)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        currencyCode,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'totalAmountFC' of type Decimal2
        /// </summary>
        [TzItem(TzInvoiceFilter.totalAmountFC)]
        [TzSelectField(selectable: false, defaultOrder: 13)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        totalAmountFC,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'balanceFC' of type Decimal2
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.balanceFC)]
        [TzSelectField(selectable: false, defaultOrder: 14)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        balanceFC,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'exchangeRate' of type Decimal6
        /// </summary>
        [TzItem(TzInvoiceFilter.exchangeRate)]
        [TzSelectField(selectable: false, defaultOrder: 15)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        exchangeRate,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'modifyDate' of type Date
        /// </summary>
        [TzItem(TzInvoiceFilter.modifyDate)]
        [TzSelectField(selectable: false, defaultOrder: 18)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        modifyDate,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'userName' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.userName)]
        [TzSelectField(selectable: false, defaultOrder: 19)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        userName,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'docNum' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.docNum)]
        [TzSelectField(selectable: true, defaultOrder: 17)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        docNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'partyFID' of type Long0
        /// </summary>
        [TzItem(TzInvoiceFilter.partyFID)]
        [TzSelectField(selectable: true, editorVisible: false, defaultOrder: -1)]
        partyFID,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'freePartyNum' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.freePartyNum)]
        [TzSelectField(selectable: false, defaultOrder: 20)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        freePartyNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'barCode' of type String
        /// </summary>
        [TzItem(TzInvoiceFilter.barCode)]
        [TzSelectField(selectable: false, defaultOrder: 21)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        barCode,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'partyName' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.partyName)]
        [TzSelectField(selectable: false, defaultOrder: 3)]
        [TzOrderField(new object[] { TzReceivablesInvoiceDataView.currencyCode, TzReceivablesInvoiceDataView.invoiceNum })]
        [TzTextCriteria(TzFilterDependentType.Client)]
        partyName,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'lastReminderDate' of type Date
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.lastReminderDate)]
        [TzSelectField(selectable: false, defaultOrder: 23)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        lastReminderDate,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'isDeleted' of type True
        /// </summary>
        [TzItem(TzInvoiceFilter.isDeleted)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzCriteriaField(TzFilterDependentType.Client, false)]
        [TzOrderField]
        isDeleted,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'partyCity' of type String
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.partyCity)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        partyCity,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'inPaymentDate' of type Date
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.inPaymentDate)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzDateTimeJockerCriteria]
        [TzOrderField]
        inPaymentDate,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'hasDocument' of type Integer0
        /// </summary>
        [TzItem(TzInvoiceFilter.hasDocument)]
        [TzSelectField(selectable: false, editorVisible: true, defaultOrder: -1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        hasDocument,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'hasAccrual' of type Integer0
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.hasAccrual)]
        [TzSelectField(selectable: false, editorVisible: true, defaultOrder: 25)]
        hasAccrual,
        /// <summary>
        /// <see cref="TzView.ReceivablesInvoice"/> field 'hasValuation' of type Integer0
        /// </summary>
        [TzItem(TzInvoiceFrnFilter.hasValuation)]
        [TzSelectField(selectable: false, defaultOrder: 26)]
        hasValuation
    }
}
