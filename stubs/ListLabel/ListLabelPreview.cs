// Stand-in for combit List & Label 28 (report renderer, not served): the print-to-preview members, the preview file
// and the preview control that 015's TzReportSeparateWindow calls. The renderer is not here, so a "print" does not lay
// out the report project: it writes the report's data (variables, then one page per table of the data source, the main
// data member first, and a picture per designer object) into the preview file (HTML, extension .ll beside the project),
// raising the page events; the preview control shows that file page by page.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace combit.Reporting
{
	// Optionen des Renderers (LlCore.LlSetOption)
	public enum LlOption
	{
		// 1: Zeilenumbrüche der Werte bleiben Zeilenumbrüche
		ConvertCRLF,
		// Masseinheit der Koordinaten (LlUnits)
		Units,
		// 1: die Vorschau zeigt das Inhaltsverzeichnis der Seiten
		LL_OPTION_PREVIEW_USEDOCUMENTMAP,
	}

	// Masseinheiten (Werte wie LL_UNITS_*)
	public enum LlUnits
	{
		Millimeter_1_10 = 0,
		Inch_1_100 = 1,
		Inch_1_1000 = 2,
		Millimeter_1_100 = 5,
		Millimeter_1_1000 = 6,
	}

	// Art einer Ausgabe
	[Flags]
	public enum LlPrintMode
	{
		LL_PRINT_PREVIEW = 1,
		LL_PRINT_NOJOB = 2,
	}

	// Herkunft der Daten einer Etikette (Felder) oder Liste (Variablen) aus dem Hauptdatenbereich
	public enum LlAutoMasterMode
	{
		AsFields,
		AsVariables,
	}

	public enum LlZoomMode
	{
		CustomZoom,
	}

	public enum LlZoomPredefined
	{
		PageWidth,
		WholePage,
	}

	// Abbruch eines Drucks durch LlPrintAbort
	public class LL_User_Aborted_Exception : ListLabelException
	{
		public LL_User_Aborted_Exception() : base("The print was aborted") { }
	}

	public partial class LlCore
	{
		readonly Dictionary<LlOption, int> options = new Dictionary<LlOption, int>();
		volatile bool abort;

		public void LlSetOption(LlOption option, int value)
		{
			options[option] = value;
		}

		internal int GetOption(LlOption option, int defaultValue) =>
			options.TryGetValue(option, out int value) ? value : defaultValue;

		// true, solange ListLabel.Print läuft
		public bool IsPrinting { get; internal set; }

		// bricht den laufenden Druck vor der nächsten Seite ab
		public void LlPrintAbort()
		{
			abort = true;
		}

		internal bool TakeAbort()
		{
			bool value = abort;
			abort = false;
			return value;
		}
	}

	#region Ereignisse

	public class DrawPageEventArgs : EventArgs
	{
		public DrawPageEventArgs(int page, bool isBeforePaint)
		{
			Page = page;
			IsBeforePaint = isBeforePaint;
		}

		public int Page { get; }
		public bool IsBeforePaint { get; }
	}

	public delegate void DrawPageHandler(object sender, DrawPageEventArgs e);

	public class ExpressionErrorEventArgs : EventArgs
	{
		public ExpressionErrorEventArgs(string errorText)
		{
			ErrorText = errorText;
		}

		public string ErrorText { get; }
	}

	public delegate void ExpressionErrorHandler(object sender, ExpressionErrorEventArgs e);

	public delegate void DefinePrintOptionsHandler(object sender, EventArgs e);

	public class AutoDefineNewPageEventArgs : EventArgs
	{
		public AutoDefineNewPageEventArgs(bool isDesignMode)
		{
			IsDesignMode = isDesignMode;
		}

		public bool IsDesignMode { get; }
	}

	public delegate void AutoDefineNewPageHandler(object sender, AutoDefineNewPageEventArgs e);

	public class DrawDesignerObjectEventArgs : EventArgs
	{
		public DrawDesignerObjectEventArgs(Graphics graphics, Rectangle clipRectangle)
		{
			Graphics = graphics;
			ClipRectangle = clipRectangle;
		}

		public Graphics Graphics { get; }
		// Fläche des Objekts in der Masseinheit des Renderers
		public Rectangle ClipRectangle { get; }
	}

	#endregion

	#region Variablen, Parameter, Designer-Objekte

	// Variablen des Projekts (Name, Wert)
	public class VariableCollection
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void Add(string name, object value)
		{
			values[name] = value;
		}

		public void Clear()
		{
			values.Clear();
		}
	}

	public class ProjectParameter
	{
		public string Value { get; set; }
	}

	// Projektparameter (z.B. SaveAs.Format); die Vorschaudatei nennt sie in ihrem Kopf
	public class ProjectParameterCollection
	{
		internal readonly Dictionary<string, ProjectParameter> parameters = new Dictionary<string, ProjectParameter>();

		public ProjectParameter this[string name]
		{
			get
			{
				if (!parameters.TryGetValue(name, out ProjectParameter parameter))
					parameters[name] = parameter = new ProjectParameter();
				return parameter;
			}
		}
	}

	// Objekt, das die Anwendung selbst zeichnet (Bild eines Dokuments); Print zeichnet es in ein Bild der Vorschau
	public class DesignerObject
	{
		// Masseinheit der ClipRectangle beim Zeichnen
		public LlUnits UnitSystem { get; internal set; }

		protected virtual void OnDrawDesignerObject(DrawDesignerObjectEventArgs e)
		{
		}

		internal void Draw(DrawDesignerObjectEventArgs e) => OnDrawDesignerObject(e);
	}

	public class DesignerObjectCollection : List<DesignerObject>
	{
	}

	#endregion

	public partial class ListLabel
	{
		// Bildfläche eines Designer-Objekts in der Vorschau: 180 x 120 mm, 10 Bildpunkte je mm
		const int ObjectWidthMm = 180, ObjectHeightMm = 120, PixelsPerMm = 10;

		public ListLabel() : this(LlLanguage.Default) { }

		public LlCore Core { get; }
		public string LicensingInfo { get; set; }
		public VariableCollection Variables { get; } = new VariableCollection();
		public ProjectParameterCollection ProjectParameters { get; } = new ProjectParameterCollection();
		public DesignerObjectCollection DesignerObjects { get; } = new DesignerObjectCollection();
		public LlAutoMasterMode AutoMasterMode { get; set; }
		public ListLabelPreviewControl PreviewControl { get; set; }

		// Masseinheit (Option Units)
		public LlUnits Unit => (LlUnits)Core.GetOption(LlOption.Units, (int)LlUnits.Millimeter_1_10);

		public event DrawPageHandler DrawPage;
		public event ExpressionErrorHandler ExpressionError;
		public event DefinePrintOptionsHandler DefinePrintOptions;
		public event AutoDefineNewPageHandler AutoDefineNewPage;

		public void SetDataBinding(object dataSource, string dataMember)
		{
			DataSource = dataSource;
			DataMember = dataMember;
		}

		protected virtual void OnDrawPage(DrawPageEventArgs e)
		{
			DrawPage?.Invoke(this, e);
		}

		/// <summary>
		/// Druckt das Projekt projectFile in die Vorschaudatei (projectFile mit der Endung .ll) und zeigt sie im PreviewControl
		/// </summary>
		public void Print(object userData, LlProject projectType, string projectFile, bool showFileSelect, LlPrintMode printMode,
			LlBoxType boxType, IntPtr windowHandle, string printWindowTitle, bool showPrintOptions, string tempPath)
		{
			if ((printMode & LlPrintMode.LL_PRINT_PREVIEW) == 0)
				throw new ListLabelException("Only the preview is supported by the List & Label stand-in");
			if (!(DataSource is DataSet ds))
				throw new ListLabelException("No data source");
			if (!string.IsNullOrEmpty(DataMember) && !ds.Tables.Contains(DataMember))
			{
				string error = "Unknown table '" + DataMember + "'";
				ExpressionError?.Invoke(this, new ExpressionErrorEventArgs(error));
				throw new ListLabelException(error);
			}

			Core.TakeAbort();
			Core.IsPrinting = true;
			try
			{
				DefinePrintOptions?.Invoke(this, EventArgs.Empty);
				bool convertCrLf = Core.GetOption(LlOption.ConvertCRLF, 0) == 1;

				var pages = new List<string>();
				DataTable[] tables = ds.Tables.Cast<DataTable>()
					.OrderBy(t => string.Equals(t.TableName, DataMember, StringComparison.OrdinalIgnoreCase) ? 0 : 1).ToArray();
				foreach (DataTable table in tables)
				{
					if (Core.TakeAbort())
						throw new LL_User_Aborted_Exception();
					int page = pages.Count + 1;
					OnDrawPage(new DrawPageEventArgs(page, true));
					if (AutoMasterMode == LlAutoMasterMode.AsVariables)
						AutoDefineNewPage?.Invoke(this, new AutoDefineNewPageEventArgs(false));

					var sb = new StringBuilder();
					sb.Append("<h2>").Append(WebUtility.HtmlEncode(table.TableName)).Append("</h2>");
					if (page == 1 || AutoMasterMode == LlAutoMasterMode.AsVariables)
						AppendVariables(sb, convertCrLf);
					if (page == 1)
						foreach (DesignerObject obj in DesignerObjects)
							AppendDesignerObject(sb, obj);
					sb.Append("<table><tr>");
					foreach (DataColumn c in table.Columns)
						sb.Append("<th>").Append(WebUtility.HtmlEncode(c.ColumnName)).Append("</th>");
					sb.Append("</tr>");
					foreach (DataRow r in table.Rows)
					{
						sb.Append("<tr>");
						foreach (DataColumn c in table.Columns)
							sb.Append("<td>").Append(Encode(Value(r[c]), convertCrLf)).Append("</td>");
						sb.Append("</tr>");
					}
					sb.Append("</table>");
					pages.Add(sb.ToString());
					OnDrawPage(new DrawPageEventArgs(page, false));
				}

				string previewFile = Path.ChangeExtension(projectFile, ".ll");
				PreviewFile.Write(previewFile, ds.DataSetName, ProjectParameters.parameters.ToDictionary(p => p.Key, p => p.Value.Value), pages);
				ListLabelPreviewControl control = PreviewControl;
				if (control != null && !control.IsDisposed)
				{
					if (control.InvokeRequired)
						control.Invoke(new Action(() => control.FileName = previewFile));
					else
						control.FileName = previewFile;
					control.ShowDocumentMap = Core.GetOption(LlOption.LL_OPTION_PREVIEW_USEDOCUMENTMAP, 0) == 1;
				}
			}
			finally
			{
				Core.IsPrinting = false;
			}
		}

		static string Encode(string value, bool convertCrLf)
		{
			string text = WebUtility.HtmlEncode(value);
			return convertCrLf ? text.Replace("\r\n", "<br/>").Replace("\n", "<br/>") : text;
		}

		void AppendVariables(StringBuilder sb, bool convertCrLf)
		{
			if (Variables.values.Count == 0)
				return;
			sb.Append("<table class=\"variables\">");
			foreach (KeyValuePair<string, object> v in Variables.values)
				sb.Append("<tr><th>").Append(WebUtility.HtmlEncode(v.Key)).Append("</th><td>")
					.Append(Encode(Value(v.Value), convertCrLf)).Append("</td></tr>");
			sb.Append("</table>");
		}

		// zeichnet das Objekt in ein Bild (Masseinheit des Renderers, 10 Bildpunkte je mm) und bettet es als PNG ein
		void AppendDesignerObject(StringBuilder sb, DesignerObject obj)
		{
			LlUnits unit = Unit;
			obj.UnitSystem = unit;
			double perMm;
			switch (unit)
			{
				case LlUnits.Millimeter_1_100: perMm = 100; break;
				case LlUnits.Millimeter_1_1000: perMm = 1000; break;
				case LlUnits.Inch_1_100: perMm = 100 / 25.4; break;
				case LlUnits.Inch_1_1000: perMm = 1000 / 25.4; break;
				default: perMm = 10; break;
			}
			var clip = new Rectangle(0, 0, (int)(ObjectWidthMm * perMm), (int)(ObjectHeightMm * perMm));
			using (var bitmap = new Bitmap(ObjectWidthMm * PixelsPerMm, ObjectHeightMm * PixelsPerMm))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					g.ScaleTransform((float)(PixelsPerMm / perMm), (float)(PixelsPerMm / perMm));
					obj.Draw(new DrawDesignerObjectEventArgs(g, clip));
				}
				using (var ms = new MemoryStream())
				{
					bitmap.Save(ms, ImageFormat.Png);
					sb.Append("<img src=\"data:image/png;base64,").Append(Convert.ToBase64String(ms.ToArray())).Append("\"/>");
				}
			}
		}
	}

	/// <summary>
	/// Vorschaudatei: HTML, eine Seite je &lt;div class="page"&gt;; Append hängt die Seiten einer anderen Vorschaudatei an
	/// </summary>
	public class PreviewFile
	{
		internal const string PageStart = "<div class=\"page\">", PageEnd = "</div><!--page-->";
		static readonly Regex PageRegex = new Regex(Regex.Escape(PageStart) + "(.*?)" + Regex.Escape(PageEnd), RegexOptions.Singleline);

		readonly string fileName;
		readonly List<string> pages;
		readonly bool readOnly;
		bool changed;

		public PreviewFile(string fileName, bool readOnly)
		{
			this.fileName = fileName;
			this.readOnly = readOnly;
			pages = File.Exists(fileName) ? ReadPages(fileName) : new List<string>();
		}

		// hängt die Seiten der Vorschaudatei file an
		public void Append(string file)
		{
			if (readOnly)
				throw new ListLabelException("The preview file " + fileName + " is opened read-only");
			if (!File.Exists(file))
				throw new ListLabelException("Preview file not found: " + file);
			pages.AddRange(ReadPages(file));
			changed = true;
		}

		public void Close()
		{
			if (changed)
				Write(fileName, Path.GetFileNameWithoutExtension(fileName), null, pages);
			changed = false;
		}

		// Seiten der Datei; eine HTML-Datei ohne Seiten (Export) ist eine Seite: ihr Inhalt
		internal static List<string> ReadPages(string file)
		{
			string text = File.ReadAllText(file, Encoding.UTF8);
			List<string> pages = PageRegex.Matches(text).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
			if (pages.Count == 0)
			{
				Match body = Regex.Match(text, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				pages.Add(body.Success ? body.Groups[1].Value : text);
			}
			return pages;
		}

		internal static void Write(string file, string title, IDictionary<string, string> parameters, IEnumerable<string> pages)
		{
			var sb = new StringBuilder();
			sb.Append("<html><head><meta charset=\"utf-8\"/><title>").Append(WebUtility.HtmlEncode(title)).Append("</title>");
			if (parameters != null)
				foreach (KeyValuePair<string, string> p in parameters)
					sb.Append("<meta name=\"").Append(WebUtility.HtmlEncode(p.Key)).Append("\" content=\"")
						.Append(WebUtility.HtmlEncode(p.Value)).Append("\"/>");
			sb.Append("</head><body>");
			foreach (string page in pages)
				sb.Append(PageStart).Append(page).Append(PageEnd);
			sb.Append("</body></html>");
			File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
		}
	}
}
