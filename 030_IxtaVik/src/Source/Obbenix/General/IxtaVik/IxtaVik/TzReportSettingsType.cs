namespace IxtaVik
{
    /// <summary>
    /// Contains settings type which identifies report.
    /// </summary>
    public enum TzReportSettingsType
    {
        None,

        coa,
        coa_withPrevFY,
        coa_withPrevFYandBudget,
        VATOfficial,
        VATControl,
        COA_Budget,
        COA_Technical,
        COA_StartingBalance,
        PayablesInvoices,
        PayablesInvoicesWithDueDate,
        PayablesJournalList,
        ReceivablesInvoices,
        ReceivablesInvoicesWithDueDate,
        ReceivablesJournalList,
		Party,
		PartyAdressLabels,
		ClientList,
		TransactionList,
		AccountStatement,
		Payment,
		PaymentESR,
		TurnOver,
		CostCenter,
		CostCenterSingle,
		CostCenterStatement,
		PayablesOrder,
		PaymentRun,
		PaymentRunWithDetails,
		PartyStatementPayables,
		PartyStatementReceivables,
		InterestComputation,
		DepreciationTable,
		LiquidityLevels,
		CapitalStatement,
		FinancialRatio,
		CashFlow,
		COA_Periods,
		LiquidityPlanning,
		COA_MultiAmount,
		COA_CostCenterAmount,
		Valuation,
		ProjectSingle,
		ProjectStatement,
		Document,
		ReceivablesSingleInvoice,
		PayablesCostCenterInvoices,
		AccountStatementCostCenter,
		TransactionLog,
		AccountStatementBudget,
		FinancialStatement,
		COA_Generic,
		DocumentQRcode,
		/// <summary>Alle Einstellungen eines Berichts (Vorgabe von TzBaseReportPropertiesControl ohne Berichtsart).</summary>
		Complete,
		// Namen, unter denen die Berichtseigenschaften des PelvaTor (015) die Werte verwenden
		// TzReportCOAMultiAmountPropertiesControl: Salden/Budget (sonst Kostenstellenbeträge)
		BalanceSheet = COA_MultiAmount,
		// TzReportCOAPropertiesControl: Kontenplan ohne Daten, ohne Kontobereich
		CatalogCOA = COA_Technical,
		// nur Geschäftsjahr, ohne Vorjahr und Budget
		TrialBalance = coa,
		// mit Vorjahr, ohne Budget
		StartingExpensesOperations = coa_withPrevFY,
		// mit Vorjahr, Budget, Differenz und Fremdwährung
		EnhancedBudgetExtractNew = coa_withPrevFYandBudget,
		// Budget mit Quartalsbudget, ohne Geschäftsjahr
		EnhancedBudgetExtract = COA_Budget,
		// eine Kostenstelle mit Vorjahr und Budget
		StartingExpensesOperationsWithCostCenter = CostCenterSingle,
		// mehrere Kostenstellen
		CostCenterBudgetAndConsumption = CostCenter,
		// ein Projekt (Kostenstelle) über beliebige Daten
		AccountGroup = ProjectSingle,
		// TzReportInvoicePropertiesControl: Kunde = Debitoren, Lieferant = Kreditoren
		rsCustomerInvoicesForAuthorization = ReceivablesInvoices,
		rsSupplierInvoicesForAuthorization = PayablesInvoices,
		rsCustomerInvoicesSinceLimit = ReceivablesInvoicesWithDueDate,
		rsSupplierInvoicesSinceLimit = PayablesInvoicesWithDueDate,
		rsInvoicesForTimeSpan = ReceivablesJournalList,
		rsCashInvoicesSinceLimit = PayablesJournalList,
		// TzReportPaymentRunPropertiesControl: Avis (Adressposition), Liste mit Details, Zahlungsauftrag
		AvisoOutgoingPayments = PaymentRun,
		AvisoOutgoingPaymentsList = PaymentRunWithDetails,
		BookPaymentRunOdgo = PayablesOrder,
		// TzReportPartyStatementPropertiesControl: Kreditoren (mit Visum), Debitoren
		PartyStatement = PartyStatementPayables,
		PartyStatement_2_1 = PartyStatementReceivables,
		// TzReportAccStatementPropertiesControl
		AccountStatementCC = AccountStatementCostCenter,
	};
}
