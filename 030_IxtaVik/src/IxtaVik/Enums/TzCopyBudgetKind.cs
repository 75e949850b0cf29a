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
		CurrentBudget = 2
    }
}
