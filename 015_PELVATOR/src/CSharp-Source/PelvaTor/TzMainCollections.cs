namespace PelvaTor
{
	#region TzMainCollection

	/// <summary>
	/// Eine Tabelle der Antworten des Servers, unter deren Namen der Client sie im DataSet sucht.
	/// </summary>
	public class TzMainCollection
	{
		public string TableName { get; private set; }

		public TzMainCollection(string tableName)
		{
			TableName = tableName;
		}
	}

	#endregion

	#region TzMainCollections

	/// <summary>
	/// Die Tabellen der Budget-Antworten (009 OnBudget: CMD_BUDGET_PROPERTIES_GET, CMD_BUDGET_ACCOUNTS_GET, CMD_BUDGET_SET),
	/// die die Budget-Eigenschaften (TzFormBudgetProperties) lesen und schicken.
	/// </summary>
	public static class TzMainCollections
	{
		public static readonly TzMainCollection Budget = new TzMainCollection("Budget");
		public static readonly TzMainCollection BudgetAccounts = new TzMainCollection("BudgetAccounts");
		public static readonly TzMainCollection FiscalYears = new TzMainCollection("FiscalYear");
		public static readonly TzMainCollection AccountArea = new TzMainCollection("AccountArea");
		/// <summary>Die Konten des Mandanten</summary>
		public static readonly TzMainCollection COA = new TzMainCollection("Account");
		public static readonly TzMainCollection CostCenter = new TzMainCollection("CostCenter");
	}

	#endregion

	#region TzAuxiliaryDataSet

	/// <summary>
	/// Namen der Hilfstabellen des Kontenplan-Baums in den Antworten (Knoten und ihr Zustand).
	/// </summary>
	public static class TzAuxiliaryDataSet
	{
		public const string cetvCOATreeView = "COATreeView";
		public const string cetvCOATreeViewState = "COATreeViewState";
	}

	#endregion

	#region TzBudgetAccountsFilter

	/// <summary>
	/// Spalten der Tabelle BudgetAccounts (Konto und Kostenstelle mit geplantem Budget, 009 OnBudget).
	/// </summary>
	public enum TzBudgetAccountsFilter
	{
		accountFID,
		costCenterFID,
	}

	#endregion
}
