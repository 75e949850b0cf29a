namespace IxtaVik
{
	public enum TzCostCenterType
	{
		None = 0,
		CostCenter = 1,
		CostCenterGroup = 2,
		CostCenterMethod = 3,
		Project = 4
	}
}
