/*
 * Defines the columns of a posting view. Each member points through TzItem at a column of
 * TzPostingFilter or TzPostingFrnFilter. Further attributes mark whether and where the member is
 * selected, which kind of criteria it offers and whether it can be ordered by. A member's name
 * need not match its target: debitFcAmount points at debitGrossFCAmount. The aliases at the end
 * add names for existing values, so Enum.Parse on "PST_DOCNUM" returns docNum.
 */
namespace IxtaVik
{

	/// <summary>
	/// Values run implicitly from postingID = 0: transactionFID is 1, docNum 13 and docDate 14.
	/// Inserting a member renumbers every later one, while attribute references and aliases follow
	/// by name.
	/// </summary>
	public enum TzPostingDataView
	{
		[TzItem(TzPostingFilter.postingID)]
		[TzSelectField(true,informPosition: -1)]
		postingID=0,

		/// <summary>
		/// The ordering attributes of docNum, docDate and modifyDate name transactionFID and
		/// postingIndex, so removing or renaming either of these stops those attributes from
		/// compiling.
		/// </summary>
		[TzItem(TzPostingFilter.transactionFID)]
		[TzSelectField(true,informPosition:-1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		transactionFID,

		[TzItem(TzPostingFilter.invoiceFID)]
		[TzSelectField(true, informPosition: -1)]
		invoiceFID,

		[TzItem(TzPostingFilter.vatFID)]
		[TzSelectField(true,informPosition:-1)]
		[TzLinkCriteria(TzFilterDependentType.Client)]
		vatFID,

		/// <summary>
		/// Like grossAmount and isInvisible, costCenterFID has no TzSelectField. Like vatFID, it
		/// uses TzLinkCriteria instead of TzCriteriaField.
		/// </summary>
		[TzItem(TzPostingFilter.costCenterFID)]
		[TzLinkCriteria(TzFilterDependentType.Client)]
		costCenterFID,

		[TzItem(TzPostingFrnFilter.currencyFID)]
		[TzSelectField(true, informPosition: -1)]
		currencyFID,

		[TzItem(TzPostingFilter.amount)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzSelectField(true, informPosition: -1)]
		amount,

		[TzItem(TzPostingFilter.fcAmount)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzSelectField(true, informPosition: -1)]
		fcAmount,

		[TzItem(TzPostingFilter.vatFcAmount)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzSelectField(true, informPosition: -1)]
		vatFcAmount,

		[TzItem(TzPostingFilter.isDebit)]
		[TzSelectField(true, informPosition: -1)]
		isDebit,

		[TzItem(TzPostingFrnFilter.grossAmount)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		grossAmount,

		[TzItem(TzPostingFrnFilter.personRoleFID)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzSelectField(false, informPosition: -1)]
		[TzOrderField]
		personRoleFID,

		[TzItem(TzPostingFilter.postingIndex)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzSelectField(true, informPosition: -1)]
		[TzOrderField]
		postingIndex,

		/// <summary>
		/// From here, the second TzSelectField argument numbers members in declaration order:
		/// docNum 0, docDate 1, accountCode 3, up to invoiceRemarks 26. Members in between that
		/// pass -1 stay outside this numbering. docNum is the only member whose criteria depend on
		/// FiscalYear rather than Client.
		/// </summary>
		[TzItem(TzPostingFrnFilter.docNum)]
		[TzSelectField(true,0)]
		[TzCriteriaField(TzFilterDependentType.FiscalYear)]
		[TzOrderField(true,true, new object[] { transactionFID, postingIndex })]
		docNum,

		/// <summary>
		/// The order attribute names modifyDate before its declaration, which compiles because
		/// attribute arguments are constant enum members. Like modifyDate and invoiceDate, docDate
		/// uses TzDateTimeJockerCriteria instead of TzCriteriaField.
		/// </summary>
		[TzItem(TzPostingFrnFilter.docDate)]
		[TzSelectField(true,1)]
		[TzDateTimeJockerCriteria]
		[TzOrderField(modifyDate, transactionFID, postingIndex)]
		docDate,

		/// <summary>
		/// This TzTextCriteria carries an extra true that text, freeCode and the other
		/// TzTextCriteria members do not.
		/// </summary>
		[TzItem(TzPostingFrnFilter.docType)]
		[TzSelectField(true,2)]
		[TzTextCriteria(TzFilterDependentType.Client, true)]
		[TzOrderField]
		docType,

		[TzItem(TzPostingFrnFilter.accountCode)]
		[TzSelectField(true,3)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		accountCode,

		[TzItem(TzPostingFrnFilter.contraAccount)]
		[TzSelectField(true,4)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		contraAccount,

		[TzItem(TzPostingFrnFilter.costCenterCode)]
		[TzSelectField(false,5)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		costCenterCode,

		[TzItem(TzPostingFrnFilter.partyNum)]
		[TzSelectField(false,6)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		partyNum,

		[TzItem(TzPostingFrnFilter.invoiceNum)]
		[TzSelectField(false,7)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		invoiceNum,

		[TzItem(TzPostingFilter.text)]
		[TzSelectField(true,8)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		text,

		[TzItem(TzPostingFrnFilter.debitDisplayAmount)]
		[TzSelectField(true,9)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		debitDisplayAmount,

		[TzItem(TzPostingFrnFilter.creditDisplayAmount)]
		[TzSelectField(true,10)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		creditDisplayAmount,

		[TzItem(TzPostingFilter.vatAmount)]
		[TzSelectField(true,11)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		vatAmount,

		[TzItem(TzPostingFrnFilter.vatCode)]
		[TzSelectField(true,12)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		vatCode,

		[TzItem(TzPostingFrnFilter.currencyCode)]
		[TzSelectField(false,13)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		currencyCode,

		[TzItem(TzPostingFrnFilter.grossFcAmount)]
		[TzSelectField(false,14)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		grossFcAmount,

		[TzItem(TzPostingFilter.exchangeRate)]
		[TzSelectField(false,15)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		exchangeRate,

		[TzItem(TzPostingFilter.freeCode)]
		[TzSelectField(false,16)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		freeCode,

		[TzItem(TzPostingFrnFilter.userName)]
		[TzSelectField(false,17)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		userName,

		/// <summary>
		/// Its TzOrderField passes false, false where docNum passes true, true, with the same
		/// transactionFID and postingIndex list.
		/// </summary>
		[TzItem(TzPostingFrnFilter.modifyDate)]
		[TzSelectField(false,18)]
		[TzDateTimeJockerCriteria]
		[TzOrderField(false,false, new object[] { transactionFID, postingIndex })]
		modifyDate,

		/// <summary>
		/// The second TzCriteriaField argument is true here and false on isDeleted; all other
		/// members omit it.
		/// </summary>
		[TzItem(TzPostingFrnFilter.isConfirmed)]
		[TzSelectField(false,19)]
		[TzCriteriaField(TzFilterDependentType.Client,true)]
		[TzOrderField]
		isConfirmed,

		[TzItem(TzPostingFilter.isInvisible)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		isInvisible,

		[TzItem(TzPostingFilter.vatPercent)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzSelectField(false, informPosition: -1)]
		[TzOrderField]
		vatPercent,

		[TzItem(TzPostingFrnFilter.invoiceDate)]
		[TzSelectField(false, informPosition: -1)]
		[TzDateTimeJockerCriteria]
		[TzOrderField]
		invoiceDate,

		[TzItem(TzPostingFrnFilter.partyName)]
		[TzSelectField(false,informPosition: -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		partyName,

		[TzItem(TzPostingFrnFilter.transactionTypeFID)]
		[TzSelectField(true, informPosition: -1)]
		transactionTypeFID,

		[TzItem(TzPostingFrnFilter.freeInvoiceNum)]
		[TzSelectField(false,20)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		freeInvoiceNum,

		[TzItem(TzPostingFrnFilter.freePartyNum)]
		[TzSelectField(false,21)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		freePartyNum,

		/// <summary>
		/// Despite their names, debitFcAmount and creditFcAmount point at the gross FC amount
		/// columns of TzPostingFrnFilter, and they have no criteria or order attribute.
		/// </summary>
		[TzItem(TzPostingFrnFilter.debitGrossFCAmount)]
		[TzSelectField(false, informPosition: -1)]
		debitFcAmount,

		[TzItem(TzPostingFrnFilter.creditGrossFCAmount)]
		[TzSelectField(false, informPosition: -1)]
		creditFcAmount,

		/// <summary>
		/// accountFID and vatAccountFID set sendFlagOnly to true, as do hasAnyDocument, hasAccrual,
		/// debitGrossAmount, creditGrossAmount and barCode.
		/// </summary>
		[TzItem(TzPostingFilter.accountFID)]
		[TzSelectField(true,informPosition:-1, sendFlagOnly:true)]
		accountFID,

		[TzItem(TzPostingFilter.vatAccountFID)]
		[TzSelectField(true,informPosition: -1, sendFlagOnly:true)]
		vatAccountFID,

		[TzItem(TzPostingFrnFilter.userFID)]
		[TzSelectField(true, informPosition: -1)]
		userFID,

		[TzItem(TzPostingFilter.postingTypeFID)]
		[TzSelectField(true, informPosition: -1)]
		postingTypeFID,

		[TzItem(TzPostingFrnFilter.isDeleted)]
		[TzSelectField(false, informPosition: -1)]
		[TzCriteriaField(TzFilterDependentType.Client, false)]
		[TzOrderField]
		isDeleted,

		[TzItem(TzPostingFrnFilter.followingCostCenterCode)]
		[TzSelectField(false, informPosition: -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		followingCostCenterCode,

		[TzItem(TzPostingFrnFilter.hasAnyDocument)]
		[TzSelectField(false,informPosition: -1, sendFlagOnly: true)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		hasAnyDocument,

		[TzItem(TzPostingFrnFilter.bankLinked)]
		[TzSelectField(false,informPosition: -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		bankLinked,

		[TzItem(TzPostingFrnFilter.isOrigin)]
		[TzSelectField(true, informPosition: -1)]
		isOrigin,

		/// <summary>
		/// hasAccrual passes informPosition 22 by name because it also sets sendFlagOnly;
		/// hasValuation continues with 23 positionally.
		/// </summary>
		[TzItem(TzPostingFrnFilter.hasAccrual)]
		[TzSelectField(false,informPosition: 22, sendFlagOnly: true)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		hasAccrual,

		[TzItem(TzPostingFrnFilter.hasValuation)]
		[TzSelectField(false, 23)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		hasValuation,

		[TzItem(TzPostingFrnFilter.debitGrossAmount)]
		[TzSelectField(false,informPosition: -1, sendFlagOnly: true)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		debitGrossAmount,

		[TzItem(TzPostingFrnFilter.creditGrossAmount)]
		[TzSelectField(false,informPosition:-1, sendFlagOnly: true)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		creditGrossAmount,

		[TzItem(TzPostingFrnFilter.barCode)]
		[TzSelectField(false,informPosition: -1, sendFlagOnly: true)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		barCode,

		[TzItem(TzPostingFrnFilter.anyBarCode)]
		[TzSelectField(false,25)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		anyBarCode,

		[TzItem(TzPostingFrnFilter.invoiceRemarks)]
		[TzSelectField(false,26)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		invoiceRemarks,

		[TzItem(TzPostingFrnFilter.isInCostCenterTransaction)]
		[TzSelectField(false,informPosition: -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isInCostCenterTransaction,

		// Name, unter dem 009 (TzPostingDVManager.UseCCFilter) das Kriterium der Kostenstelle anspricht
		CompanyContact = costCenterCode,
		// Namen der Gruppen des Auswahlfensters der Buchungsansicht (015 TzFormPostingDataView)
		PST_DOCNUM = docNum,
		/// <summary>
		/// Each alias shares its target's value: PST_DATE is 14, like docDate, and costCenterCode
		/// has two aliases, CompanyContact and PST_COST1. For shared values, Enum.ToString may
		/// return any of the names and Enum.GetValues lists the value once per name, so code that
		/// goes from a value to a name should not rely on which name it gets.
		/// </summary>
		PST_DATE = docDate,
		PST_MODIFIED = modifyDate,
		PST_ACCOUNT = accountCode,
		PST_C_ACC = contraAccount,
		PST_PERSONROLE = personRoleFID,
		PST_PERS = partyNum,
		PST_AUSGNUM = invoiceNum,
		PST_BETRAG = amount,
		PST_MWSTBETRAG = vatAmount,
		PST_F_MWSTBETRAG = vatFcAmount,
		PST_F_BETRAG = fcAmount,
		PST_GROSSFCAMOUNT = grossFcAmount,
		/// <summary>
		/// PST_GROSSAMOUNT names grossAmount, which points at TzPostingFrnFilter.grossAmount, not
		/// at amount.
		/// </summary>
		PST_GROSSAMOUNT = grossAmount,
		PST_TEXT = text,
		PST_BELEGGATTUNG = docType,
		PST_FREE_CODE1 = freeCode,
		PST_MWST = vatCode,
		PST_COST1 = costCenterCode,
		/// <summary>
		/// PST_ISINVISIBLE resolves to isInvisible, a member that has criteria but no
		/// TzSelectField.
		/// </summary>
		PST_ISINVISIBLE = isInvisible,
	}
}
