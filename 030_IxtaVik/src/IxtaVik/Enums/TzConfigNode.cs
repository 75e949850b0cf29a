namespace IxtaVik
{
	public enum TzConfigNodeType
	{
		None = 0,
		Folder = 1,
		Item = 2,
		Filter = 3,
		Group = Folder, // TzReportTreeBase (ZenveRa)
		Unknown = None, // TzReportTreeBase (ZenveRa)
	}
}
