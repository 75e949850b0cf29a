using System;

using combit.Reporting;

namespace TelbeNix
{
	/// <summary>
	/// Dateiendung und Beschreibung (Dateifilter) der Exportziele von List &amp; Label: für die Auswahl des Formats im
	/// Exportdialog (TzFormReportExport) und den Namen der Exportdatei (TzReportManagerCoreExt).
	/// </summary>
	public static class TzListLabelUtils
	{
		/// <summary>Dateiendung mit Punkt, z.B. ".pdf"</summary>
		public static string GetExtention(LlExportTarget target)
		{
			switch (target)
			{
				case LlExportTarget.Pdf: return ".pdf";
				case LlExportTarget.Html: return ".html";
				case LlExportTarget.Mhtml: return ".mht";
				case LlExportTarget.Xhtml: return ".xhtml";
				case LlExportTarget.Rtf: return ".rtf";
				case LlExportTarget.Xls:
				case LlExportTarget.Excel: return ".xls";
				case LlExportTarget.Xlsx:
				case LlExportTarget.Excel12Stream:
				case LlExportTarget.Excel12DataStream:
				case LlExportTarget.Excel14Stream:
				case LlExportTarget.Excel14DataStream: return ".xlsx";
				case LlExportTarget.Word12Stream:
				case LlExportTarget.Word14Stream:
				case LlExportTarget.Word14OpenXml: return ".docx";
				case LlExportTarget.Xps: return ".xps";
				case LlExportTarget.Text:
				case LlExportTarget.Txt: return ".txt";
				case LlExportTarget.Csv: return ".csv";
				case LlExportTarget.Xml: return ".xml";
				case LlExportTarget.Bmp: return ".bmp";
				case LlExportTarget.Png: return ".png";
				case LlExportTarget.Jpeg: return ".jpg";
				case LlExportTarget.Tif:
				case LlExportTarget.MultiTiff: return ".tif";
				case LlExportTarget.Svg: return ".svg";
				case LlExportTarget.Xrm:
				case LlExportTarget.XrmGzip:
				case LlExportTarget.XrmGzipBase64: return ".xrm";
				default: throw new ArgumentOutOfRangeException("target", target, null);
			}
		}

		/// <summary>Dateifilter eines Dateidialogs, z.B. "PDF (*.pdf)|*.pdf"</summary>
		public static string GetExtentionDescription(LlExportTarget target)
		{
			string ext = GetExtention(target);
			return ext.Substring(1).ToUpper() + " (*" + ext + ")|*" + ext;
		}
	}
}
