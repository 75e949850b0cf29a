using DradaVel;

namespace COAMigrationTool
{
	/// <summary>
	/// Art einer Position des Kontenplans (Spalte "type" von COATreeView), wie sie der Baum der Kontenplan-Migration
	/// (COATree) für die Bilder und die Auswahl der Gruppen unterscheidet.
	/// </summary>
	public enum COATypes
	{
		ACCOUNT = COATreeViewType.Account,
		GROUP = COATreeViewType.AccountGroup,
		COUNTER = COATreeViewType.Counter,
		MIRRORMINUS = COATreeViewType.AccountMirror,
		ACCOUNTALIAS = COATreeViewType.AccountCopy,
		RESULT = COATreeViewType.Result,
		COMMENT = COATreeViewType.Comment,
	}
}
