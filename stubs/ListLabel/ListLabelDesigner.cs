// Stand-in for combit List & Label 28 (report renderer, not served): the designer members that 015's
// TzReportManagerCoreExt calls (TzReportManager.DesignReport). The designer of List & Label (its window, in which the
// report project is edited and saved back to the project file) is not part of the stand-in: Design() refuses with
// ListLabelException, and the project file stays as it was.
namespace combit.Reporting
{
	public partial class ListLabel
	{
		// Projektdatei, die der Designer öffnet und speichert
		public string AutoProjectFile { get; set; }
		// Art des Projekts (Liste, Etikett)
		public LlProject AutoProjectType { get; set; }

		// Öffnet den Designer für AutoProjectFile
		public void Design()
		{
			throw new ListLabelException("The List & Label report designer is not available (stand-in): the report project " +
				(string.IsNullOrEmpty(AutoProjectFile) ? string.Empty : System.IO.Path.GetFileName(AutoProjectFile) + " ") + "cannot be edited");
		}
	}
}
