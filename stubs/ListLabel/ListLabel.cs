// Stand-in for combit List & Label 28 (report renderer, not served): the members that 009's TzReportManagerCore and 015's TzReportManagerCoreExt call
// (the preview and print members of 015's TzReportSeparateWindow are in ListLabelPreview.cs).
// The renderer is not here, so the stand-in does not lay out the report project (the "reportBody" of the report): an
// export writes the report's data, the tables of its data source, in the chosen target format (XML, CSV, text, HTML),
// so that a run can be read. Other targets are refused with ListLabelException.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace combit.Reporting
{
	// Sprache der Oberfläche des Renderers (Designer, Vorschau)
	public enum LlLanguage
	{
		Default,
		English,
		German,
		French,
		Russian,
	}

	// Exportziel (Dateiformat) eines Drucks
	public enum LlExportTarget
	{
		Pdf,
		Html,
		Mhtml,
		Xhtml,
		Rtf,
		Xls,
		Xlsx,
		Excel,
		Excel12Stream,
		Excel12DataStream,
		Excel14Stream,
		Excel14DataStream,
		Word12Stream,
		Word14Stream,
		Word14OpenXml,
		Xps,
		Text,
		Txt,
		Csv,
		Xml,
		Bmp,
		Png,
		Jpeg,
		Tif,
		MultiTiff,
		Svg,
		Xrm,
		XrmGzip,
		XrmGzipBase64,
	}

	// Fortschrittsfenster während einer Ausgabe: keines oder das Standardfenster mit Abbrechen
	public enum LlBoxType
	{
		None,
		StandardAbort,
	}

	// Art des Projekts (Liste, Etikett, Karteikarte)
	public enum LlProject
	{
		List,
		Label,
		Card,
	}

	// Teil der Versionsnummer des Renderers (LlCore.LlGetVersion)
	public enum LlVersion
	{
		Major,
		Minor,
	}

	// Kern des Renderers: seine Version (das Info-Fenster des PelvaTor zeigt sie); hier die der Ersatz-Implementierung,
	// die für List & Label 28 steht. Optionen und Abbruch eines Drucks: ListLabelPreview.cs
	public partial class LlCore
	{
		public static int LlGetVersion(LlVersion part)
		{
			return part == LlVersion.Major ? 28 : 0;
		}
	}

	public class ListLabelException : Exception
	{
		public ListLabelException(string message) : base(message) { }
	}

	// Ziel, Datei und Projekt eines Exports
	public class ExportConfiguration
	{
		public ExportConfiguration(LlExportTarget exportTarget, string exportFile, string projectFile)
		{
			ExportTarget = exportTarget;
			ExportFile = exportFile;
			ProjectFile = projectFile;
		}

		public LlExportTarget ExportTarget { get; }
		public string ExportFile { get; }
		public string ProjectFile { get; }
		public LlProject ProjectType { get; set; }
		public bool ShowResult { get; set; }
		// Fortschrittsfenster des Exports; der Stand-in schreibt ohne Fenster
		public LlBoxType BoxType { get; set; }
	}

	// Der Renderer: Datenquelle (ein DataSet), Hauptdatenbereich, Export
	public partial class ListLabel : IDisposable
	{
		public ListLabel(LlLanguage language)
		{
			Language = language;
			Core = new LlCore();
		}

		public LlLanguage Language { get; set; }
		public object DataSource { get; set; }
		public string DataMember { get; set; }

		// Schreibt die Tabellen der Datenquelle (der Hauptdatenbereich zuerst) in die Exportdatei
		public void Export(ExportConfiguration configuration)
		{
			if (!(DataSource is DataSet ds))
				throw new ListLabelException("No data source");
			if (string.IsNullOrEmpty(configuration.ExportFile))
				throw new ListLabelException("No export file");

			DataTable[] tables = ds.Tables.Cast<DataTable>()
				.OrderBy(t => string.Equals(t.TableName, DataMember, StringComparison.OrdinalIgnoreCase) ? 0 : 1).ToArray();

			switch (configuration.ExportTarget)
			{
				case LlExportTarget.Xml:
					ds.WriteXml(configuration.ExportFile, XmlWriteMode.WriteSchema);
					break;
				case LlExportTarget.Csv:
					File.WriteAllText(configuration.ExportFile, Delimited(tables, ";", Csv), Encoding.UTF8);
					break;
				case LlExportTarget.Text:
				case LlExportTarget.Txt:
					File.WriteAllText(configuration.ExportFile, Delimited(tables, "\t", v => v), Encoding.UTF8);
					break;
				case LlExportTarget.Html:
				case LlExportTarget.Xhtml:
					File.WriteAllText(configuration.ExportFile, Html(ds.DataSetName, tables), Encoding.UTF8);
					break;
				default:
					throw new ListLabelException("Export target " + configuration.ExportTarget + " is not supported by the List & Label stand-in");
			}
		}

		internal static string Value(object value) =>
			value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);

		static string Csv(string value) =>
			value.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;

		// je Tabelle: Name, Kopfzeile, Zeilen; Leerzeile dazwischen
		static string Delimited(IEnumerable<DataTable> tables, string separator, Func<string, string> quote)
		{
			var sb = new StringBuilder();
			foreach (DataTable t in tables)
			{
				if (sb.Length > 0)
					sb.AppendLine();
				sb.AppendLine(quote(t.TableName));
				sb.AppendLine(string.Join(separator, t.Columns.Cast<DataColumn>().Select(c => quote(c.ColumnName))));
				foreach (DataRow r in t.Rows)
					sb.AppendLine(string.Join(separator, t.Columns.Cast<DataColumn>().Select(c => quote(Value(r[c])))));
			}
			return sb.ToString();
		}

		internal static string Html(string title, IEnumerable<DataTable> tables)
		{
			var sb = new StringBuilder();
			sb.Append("<html><head><meta charset=\"utf-8\"/><title>").Append(WebUtility.HtmlEncode(title)).Append("</title></head><body>");
			foreach (DataTable t in tables)
			{
				sb.Append("<h2>").Append(WebUtility.HtmlEncode(t.TableName)).Append("</h2><table><tr>");
				foreach (DataColumn c in t.Columns)
					sb.Append("<th>").Append(WebUtility.HtmlEncode(c.ColumnName)).Append("</th>");
				sb.Append("</tr>");
				foreach (DataRow r in t.Rows)
				{
					sb.Append("<tr>");
					foreach (DataColumn c in t.Columns)
						sb.Append("<td>").Append(WebUtility.HtmlEncode(Value(r[c]))).Append("</td>");
					sb.Append("</tr>");
				}
				sb.Append("</table>");
			}
			sb.Append("</body></html>");
			return sb.ToString();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			DataSource = null;
		}
	}
}
