namespace IxtaVik
{
    /// <summary>
    /// Defines view <see cref="TzView.ReceivablesESRPayment"/><br/>
    /// 
    /// </summary>
    public enum TzReceivablesESRPaymentDataView
    {
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'paymentID' of type Long0
        /// </summary>
        [TzItem(TzPaymentFilter.paymentID)]
        [TzSelectField(selectable: true, editorVisible: false, defaultOrder: -1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        paymentID,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'currencyFID' of type Long0
        /// </summary>
        [TzItem(TzPaymentFrnFilter.currencyFID)]
        [TzSelectField(selectable: true, editorVisible: false, defaultOrder: -1)]
        currencyFID,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'personRoleFID' of type Integer3m
        /// </summary>
        [TzItem(TzPaymentFilter.personRoleFID)]
        [TzCriteriaField(TzFilterDependentType.Client, 2)]
        personRoleFID,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'paymentTransactionTypeFID' of type Integer1m
        /// </summary>
        [TzItem(TzPaymentFilter.paymentTransactionTypeFID)]
        [TzCriteriaField(TzFilterDependentType.Client, 2)]
        paymentTransactionTypeFID,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'paymentNum' of type String
        /// </summary>
        [TzItem(TzPaymentFrnFilter.paymentNum)]
        [TzSelectField(selectable: true, defaultOrder: 0)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.FiscalYear)]
        paymentNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'docDate' of type Date
        /// </summary>
        [TzItem(TzPaymentFrnFilter.docDate)]
        [TzSelectField(selectable: true, defaultOrder: 1)]
        [TzOrderField]
        [TzDateTimeJockerCriteria]
        docDate,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'text' of type String
        /// </summary>
        [TzItem(TzPaymentFilter.text)]
        [TzSelectField(selectable: true, defaultOrder: 3)]
        [TzOrderField]
        [TzTextCriteria(TzFilterDependentType.Client)]
        text,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'accountCode' of type String
        /// </summary>
        [TzItem(TzPaymentFrnFilter.accountCode)]
        [TzSelectField(selectable: true, defaultOrder: 4)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        accountCode,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'amount' of type Decimal2
        /// </summary>
        [TzItem(TzPaymentFilter.amount)]
        [TzSelectField(selectable: true, defaultOrder: 5)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        amount,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'currencyCode' of type String
        /// </summary>
        [TzItem(TzPaymentFrnFilter.currencyCode)]
        [TzSelectField(selectable: false, defaultOrder: 6)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        currencyCode,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'fcAmount' of type Decimal2
        /// </summary>
        [TzItem(TzPaymentFilter.fcAmount)]
        [TzSelectField(selectable: false, defaultOrder: 7)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        fcAmount,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'paymentRate' of type Decimal6
        /// </summary>
        [TzItem(TzPaymentFilter.paymentRate)]
        [TzSelectField(selectable: false, defaultOrder: 8)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        paymentRate,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'invoiceCount' of type Integer0
        /// </summary>
        [TzItem(TzPaymentFrnFilter.invoiceCount)]
        [TzSelectField(selectable: true, defaultOrder: 9)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        invoiceCount,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'partyName' of type String
        /// </summary>
        [TzItem(TzPaymentFrnFilter.partyName)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        partyName,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'modifyDate' of type Date
        /// </summary>
        [TzItem(TzPaymentFrnFilter.modifyDate)]
        [TzSelectField(selectable: false, defaultOrder: 10)]
        [TzOrderField]
        [TzDateTimeJockerCriteria]
        modifyDate,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'userName' of type String
        /// </summary>
        [TzItem(TzPaymentFrnFilter.userName)]
        [TzSelectField(selectable: false, defaultOrder: 11)]
        [TzOrderField]
        [TzTextCriteria(TzFilterDependentType.Client)]
        userName,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'isKCAccount' of type True
        /// </summary>
        [TzItem(TzPaymentFrnFilter.isKCAccount)]
        [TzSelectField(selectable: true, editorVisible: false, defaultOrder: -1)]
        isKCAccount,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'freePartyNum' of type String
        /// </summary>
        [TzItem(TzPaymentFrnFilter.freePartyNum)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client)]
        freePartyNum,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'isConfirmed' of type True
        /// </summary>
        [TzItem(TzPaymentFrnFilter.isConfirmed)]
        [TzCriteriaField(TzFilterDependentType.Client, true)]
        isConfirmed,
        /// <summary>
        /// <see cref="TzView.ReceivablesESRPayment"/> field 'isDeleted' of type True
        /// </summary>
        [TzItem(TzPaymentFrnFilter.isDeleted)]
        [TzSelectField(selectable: false, editorVisible: false, defaultOrder: -1)]
        [TzOrderField]
        [TzCriteriaField(TzFilterDependentType.Client, false)]
        isDeleted
    }
}
