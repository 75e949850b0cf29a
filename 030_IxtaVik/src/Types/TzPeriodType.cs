namespace IxtaVik
{
	public enum TzPeriodType
	{
		Days=0,
		Monthes=1
	}
}
