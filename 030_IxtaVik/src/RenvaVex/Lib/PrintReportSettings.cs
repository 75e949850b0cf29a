/*
 * Holds the settings of the ReportAction type: report collection, language, name, export target
 * and storage. Details builds a one-line summary from localized labels plus StorageName and
 * ReportName.
 */
using System;
using IxtaVik;

namespace RenvaVex
{
	public class PrintReportSettings : Settings, IActionSettings
	{
		public int ReportCollectionID { get; set; }
		public int ReportLanguage { get; set; }
		public string ReportName { get; set; }
		public ListLabelExportTarget FileType { get; set; }
		public Guid StorageID { get; set; }
		public string StorageName { get; set; }

		public bool ClientDependent { get { return true; } }
		public bool MultiClientDependent { get { return false; } }
		public ActionType ActionType { get { return ActionType.ReportAction; } }
		public string Details { get { return TzLocalization.CreateText(307054, "Storage: ") + this.StorageName + TzLocalization.CreateText(307055, " Report Name: ") + this.ReportName; } }
		public bool InitSQL { get { return false; } }
	}
}
