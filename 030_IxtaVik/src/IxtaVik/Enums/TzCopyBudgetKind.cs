namespace IxtaVik
{
	public enum TzCopyBudgetKind
	{
		/// <summary>
		/// don't copy
		/// </summary>
		NotCopy = -1,
		/// <summary>
		/// 0
		/// </summary>
		Zero = 0,
		/// <summary>
		/// PeriodBalance
		/// </summary>
		CurrentBalance = 1,
		/// <summary>
		/// CurrentBudget
		/// </summary>
		CurrentBudget = 2,

		// Geschäftsjahr-Assistent (015): Budget gleichmässig verteilt, aus dem Saldo bzw. aus dem Budget
		EquallyToHundretPercent = Zero,
		FromBalance = CurrentBalance,
		FromAmount = CurrentBudget,
		// Namen des Servers (009 TzNetClient.FiscalYear.cs, bllNewFY): Beträge aus dem Budget bzw. aus dem Saldo
		FiscalYearWithAmounts = CurrentBudget,
		BudgetWithAmountsSummarized = CurrentBalance,
    }
}
