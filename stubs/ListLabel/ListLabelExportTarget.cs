// Stand-in for combit List & Label (report renderer, not served): the export target of a report, the type of
// PrintReportSettings.FileType (the automation's print action hands it to the renderer's export). No built file
// names a member of it; the value is kept and written as a number.
namespace IxtaVik
{
	public enum ListLabelExportTarget
	{
	}
}
