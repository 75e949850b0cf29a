/*
 * Defines the columns of the posting list view. TzItem ties each member to a Posting column in
 * TzPostingFilter or to a referenced field in TzPostingFrnFilter. TzSelectField, TzOrderField and
 * the criteria attributes mark whether a column is selected, sortable and filterable, and in which
 * scope: Client for most members, FiscalYear for docNum. Member values run from 0 to 52 without
 * gaps.
 */
namespace IxtaVik
{
   public enum TzPostingDataView
   {
      /// <summary>
      /// Members using the three-argument TzSelectField with -1 have no position. Positioned
      /// members run without gaps from 0 (docNum) to 23 (hasValuation), so a new positioned column
      /// would take 24.
      /// </summary>
      [TzItem(TzPostingFilter.postingID)]
      [TzSelectField(true, false, -1)]
      postingID = 0,

      /// <summary>
      /// transactionFID is both a criterion and an order field, and docNum, docDate and modifyDate
      /// name it together with postingIndex in their TzOrderField arguments.
      /// </summary>
      [TzItem(TzPostingFilter.transactionFID)]
      [TzSelectField(true, false, -1)]
      [TzOrderField]
      [TzCriteriaField(TzFilterDependentType.Client)]
      transactionFID = 1,

      [TzItem(TzPostingFilter.invoiceFID)]
      [TzSelectField(true, false, -1)]
      invoiceFID = 2,

      /// <summary>
      /// vatFID and costCenterFID use TzLinkCriteria instead of TzCriteriaField, and costCenterFID
      /// has no TzSelectField at all.
      /// </summary>
      [TzItem(TzPostingFilter.vatFID)]
      [TzSelectField(true, false, -1)]
      [TzLinkCriteria(TzFilterDependentType.Client)]
      vatFID = 3,

      [TzItem(TzPostingFilter.costCenterFID)]
      [TzLinkCriteria(TzFilterDependentType.Client)]
      costCenterFID = 4,

      [TzItem(TzPostingFrnFilter.currencyFID)]
      [TzSelectField(true, false, -1)]
      currencyFID = 5,

      [TzItem(TzPostingFilter.amount)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzSelectField(true, false, -1)]      
      amount = 6,

      /// <summary>
      /// amount, fcAmount and vatFcAmount are selected and filterable but not sortable, whereas
      /// vatAmount and the gross columns also carry TzOrderField.
      /// </summary>
      [TzItem(TzPostingFilter.fcAmount)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzSelectField(true, false, -1)]
      fcAmount = 7,

      [TzItem(TzPostingFilter.vatFcAmount)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzSelectField(true, false, -1)]
      vatFcAmount = 8,

      [TzItem(TzPostingFilter.isDebit)]
      [TzSelectField(true, false, -1)]
      isDebit = 9,

      /// <summary>
      /// grossAmount, like isInvisible, can be filtered on but has no TzSelectField.
      /// </summary>
      [TzItem(TzPostingFrnFilter.grossAmount)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      grossAmount = 10,

      [TzItem(TzPostingFrnFilter.personRoleFID)]
      [TzCriteriaField(TzFilterDependentType.Client)]    
      [TzSelectField(false, false, -1)]
      [TzOrderField]
      personRoleFID = 11,

      [TzItem(TzPostingFilter.postingIndex)]
      [TzSelectField(true, false, -1)]
      [TzOrderField]
      postingIndex = 12,

      /// <summary>
      /// docNum is the only member whose criterion depends on FiscalYear rather than Client. Its
      /// TzOrderField names transactionFID and postingIndex after its two flags.
      /// </summary>
      [TzItem(TzPostingFrnFilter.docNum)]
      [TzSelectField(true, 0)]
      [TzCriteriaField(TzFilterDependentType.FiscalYear)]
      [TzOrderField(true, true, TzPostingDataView.transactionFID, TzPostingDataView.postingIndex)]
      docNum = 13,

      /// <summary>
      /// docDate's order list puts modifyDate before transactionFID and postingIndex. docDate,
      /// modifyDate and invoiceDate are the three members with TzDateTimeJockerCriteria.
      /// </summary>
      [TzItem(TzPostingFrnFilter.docDate)]
      [TzSelectField(true, 1)]
      [TzDateTimeJockerCriteria]
      [TzOrderField(TzPostingDataView.modifyDate,TzPostingDataView.transactionFID, TzPostingDataView.postingIndex)]
      docDate = 14,

      /// <summary>
      /// docType is the only text criterion that passes an extra true to TzTextCriteria.
      /// </summary>
      [TzItem(TzPostingFrnFilter.docType)]
      [TzSelectField(true, 2)]
      [TzTextCriteria(TzFilterDependentType.Client, true)]
      [TzOrderField]
      docType = 15,

      [TzItem(TzPostingFrnFilter.accountCode)]
      [TzSelectField(true, 3)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      accountCode = 16,

      [TzItem(TzPostingFrnFilter.contraAccount)]
      [TzSelectField(true, 4)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]             
      contraAccount = 17,

      [TzItem(TzPostingFrnFilter.costCenterCode)]
      [TzSelectField(false, 5)]
      [TzCriteriaField(TzFilterDependentType.Client)]      
      [TzOrderField]      
      costCenterCode = 18,

      [TzItem(TzPostingFrnFilter.partyNum)]
      [TzSelectField(false, 6)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      partyNum = 19,

      [TzItem(TzPostingFrnFilter.invoiceNum)]
      [TzSelectField(false, 7)]
      [TzCriteriaField(TzFilterDependentType.Client)]      
      [TzOrderField]      
      invoiceNum = 20,

      /// <summary>
      /// text is the positioned column 8 and is filtered through TzTextCriteria, as are docType,
      /// freeCode, partyName, freeInvoiceNum and freePartyNum.
      /// </summary>
      [TzItem(TzPostingFilter.text)]
      [TzSelectField(true, 8)]
      [TzTextCriteria(TzFilterDependentType.Client)]      
      [TzOrderField]      
      text = 21,

      [TzItem(TzPostingFrnFilter.debitGrossAmount)]
      [TzSelectField(true, 9)]
      [TzCriteriaField(TzFilterDependentType.Client)]      
      [TzOrderField]      
      debitGrossAmount = 22,

      [TzItem(TzPostingFrnFilter.creditGrossAmount)]
      [TzSelectField(true, 10)]
      [TzCriteriaField(TzFilterDependentType.Client)]      
      [TzOrderField]      
      creditGrossAmount = 23,

      [TzItem(TzPostingFilter.vatAmount)]
      [TzSelectField(true, 11)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]
      vatAmount = 24,

      [TzItem(TzPostingFrnFilter.vatCode)]
      [TzSelectField(true, 12)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      vatCode = 25,

      [TzItem(TzPostingFrnFilter.currencyCode)]
      [TzSelectField(false, 13)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      currencyCode = 26,

      [TzItem(TzPostingFrnFilter.grossFcAmount)]
      [TzSelectField(false, 14)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      grossFcAmount = 27,

      [TzItem(TzPostingFilter.exchangeRate)]
      [TzSelectField(false, 15)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      exchangeRate = 28,

      [TzItem(TzPostingFilter.freeCode)]
      [TzSelectField(false, 16)]
      [TzTextCriteria(TzFilterDependentType.Client)]
      [TzOrderField]      
      freeCode = 29,

      [TzItem(TzPostingFrnFilter.userName)]
      [TzSelectField(false, 17)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      userName = 30,

      [TzItem(TzPostingFrnFilter.modifyDate)]
      [TzSelectField(false, 18)]
      [TzDateTimeJockerCriteria]
      [TzOrderField(false, false, TzPostingDataView.transactionFID, TzPostingDataView.postingIndex)]      
      modifyDate = 31,

      /// <summary>
      /// isConfirmed and isDeleted are the only criteria that pass an explicit second argument:
      /// true and false respectively.
      /// </summary>
      [TzItem(TzPostingFrnFilter.isConfirmed)]
      [TzSelectField(false, 19)]
      [TzCriteriaField(TzFilterDependentType.Client, true)]
      [TzOrderField]      
      isConfirmed = 32,

      [TzItem(TzPostingFilter.isInvisible)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      isInvisible = 33,

      [TzItem(TzPostingFilter.vatPercent)]
      [TzSelectField(false, false, -1)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      [TzOrderField]      
      vatPercent = 34,

      [TzItem(TzPostingFrnFilter.invoiceDate)]
      [TzSelectField(false, false, -1)]
      [TzDateTimeJockerCriteria]
      [TzOrderField]      
      invoiceDate = 35,
    
      [TzItem(TzPostingFrnFilter.partyName)]
      [TzSelectField(false, false, -1)]
      [TzTextCriteria(TzFilterDependentType.Client)]
      [TzOrderField]      
      partyName = 36,
      
      [TzItem(TzPostingFrnFilter.transactionTypeFID)]
      [TzSelectField(true, false, -1)]                              
      transactionTypeFID = 37,

      [TzItem(TzPostingFrnFilter.freeInvoiceNum)]
      [TzSelectField(false, 20)]
      [TzTextCriteria(TzFilterDependentType.Client)]      
      [TzOrderField]      
      freeInvoiceNum = 38,

      [TzItem(TzPostingFrnFilter.freePartyNum)]
      [TzSelectField(false, 21)]
      [TzTextCriteria(TzFilterDependentType.Client)]      
      [TzOrderField]      
      freePartyNum = 39,

      /// <summary>
      /// debitFcAmount and creditFcAmount read the gross foreign-currency fields debitGrossFCAmount
      /// and creditGrossFCAmount, although their own names leave out "Gross".
      /// </summary>
      [TzItem(TzPostingFrnFilter.debitGrossFCAmount)]
      [TzSelectField(false,false, -1)]      
      debitFcAmount = 40,

      [TzItem(TzPostingFrnFilter.creditGrossFCAmount)]
      [TzSelectField(false,false, -1)]      
      creditFcAmount = 41,

      /// <summary>
      /// accountFID, vatAccountFID, userFID and postingTypeFID are selected only, with no criteria
      /// or order attribute, like postingID, invoiceFID, currencyFID, isDebit, transactionTypeFID
      /// and isOrigin.
      /// </summary>
      [TzItem(TzPostingFilter.accountFID)]
      [TzSelectField(true, false, -1)]
      accountFID = 42,

      [TzItem(TzPostingFilter.vatAccountFID)]
      [TzSelectField(true, false, -1)]
      vatAccountFID = 43,

      [TzItem(TzPostingFrnFilter.userFID)]
      [TzSelectField(true, false, -1)]
      userFID = 44,

      [TzItem(TzPostingFilter.postingTypeFID)]
      [TzSelectField(true, false, -1)]
      postingTypeFID = 45,

      /// <summary>
      /// isDeleted is read from TzPostingFrnFilter rather than from a Posting column.
      /// </summary>
      [TzItem(TzPostingFrnFilter.isDeleted)]      
      [TzSelectField(false, false, -1)]
      [TzCriteriaField(TzFilterDependentType.Client, false)]
      [TzOrderField]
      isDeleted = 46,

      [TzItem(TzPostingFrnFilter.followingCostCenterCode)]
      [TzSelectField(false, false, -1)]
      [TzCriteriaField(TzFilterDependentType.Client)]      
      [TzOrderField]      
      followingCostCenterCode = 47,

      /// <summary>
      /// hasAnyDocument and hasAccrual are the only members with true as the second TzSelectField
      /// argument.
      /// </summary>
      [TzItem(TzPostingFrnFilter.hasAnyDocument)]
      [TzSelectField(false, true, -1)]
      [TzCriteriaField(TzFilterDependentType.Client)]      
      [TzOrderField]
      hasAnyDocument = 48,

      [TzItem(TzPostingFrnFilter.bankLinked)]
      [TzSelectField(false, false, -1)]
      [TzCriteriaField(TzFilterDependentType.Client)]
      bankLinked = 49,

      [TzItem(TzPostingFrnFilter.isOrigin)]
      [TzSelectField(true, false, -1)]
      isOrigin = 50,

      [TzItem(TzPostingFrnFilter.hasAccrual)]
      [TzSelectField(false, true, 22)]
      hasAccrual = 51,

      /// <summary>
      /// hasValuation uses the two-argument TzSelectField like the other positioned columns,
      /// whereas hasAccrual, also positioned, uses the three-argument form with 22.
      /// </summary>
      [TzItem(TzPostingFrnFilter.hasValuation)]
      [TzSelectField(false, 23)]
      hasValuation = 52
      
      
   };
}
