namespace IxtaVik
{
	public enum TzCostCenterType
	{
		None = 0,
		CostCenter = 1,
		CostCenterGroup = 2,
		CostCenterMethod = 3,
		Project = 4,
		// Namen der Kostenstellen-Ansicht von 015 (CCTreeView, CCTreeItem, CCTreeItemChooser)
		Group = CostCenterGroup,
		CCMethod = CostCenterMethod,
		CC_Counter = CostCenter,
		CC_Group = CostCenterGroup,
		CC_Element = CostCenterMethod,
		// Name im Kostenstellen-Formular von 015 (CCElementForm)
		METHOD = CostCenterMethod,
	}
}
