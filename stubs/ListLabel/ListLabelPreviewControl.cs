// Stand-in for combit List & Label 28 (report renderer, not served): the preview control that 015's
// TzReportSeparateWindow shows. It shows a preview file (PreviewFile, HTML) page by page as text with the page's
// pictures, with a toolbar (first, previous, next, last page, save as, close) and, if wanted, the list of pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace combit.Reporting
{
	public class ListLabelPreviewControl : UserControl
	{
		// Kennungen der Schaltflächen (ButtonPressEventArgs.ButtonID), wie im Renderer
		public const int ButtonFirst = 102, ButtonPrevious = 103, ButtonNext = 104, ButtonLast = 105, ButtonSaveAs = 110, ButtonClose = 114;

		public delegate void ButtonPressHandler(object sender, ButtonPressEventArgs e);

		public class ButtonPressEventArgs : EventArgs
		{
			public ButtonPressEventArgs(int buttonID)
			{
				ButtonID = buttonID;
			}

			public int ButtonID { get; }
			// true: die Schaltfläche tut nichts weiter
			public bool Handled { get; set; }
		}

		// Sichtbarkeit der Schaltflächen (0: verborgen); die Vorschau hat von ihnen die Schaltfläche "Speichern unter"
		public class ToolbarButtonSettings
		{
			readonly ListLabelPreviewControl owner;
			int saveAs = 1;

			internal ToolbarButtonSettings(ListLabelPreviewControl owner)
			{
				this.owner = owner;
			}

			public int PrintAllPages { get; set; } = 1;
			public int PrintCurrentPage { get; set; } = 1;
			public int PrintToFax { get; set; } = 1;
			public int SendTo { get; set; } = 1;

			public int SaveAs
			{
				get { return saveAs; }
				set { saveAs = value; owner.saveAsButton.Visible = value != 0; }
			}
		}

		readonly ToolStrip toolStrip = new ToolStrip();
		readonly ToolStripButton saveAsButton;
		readonly ToolStripLabel pageLabel = new ToolStripLabel();
		readonly ListBox documentMap = new ListBox();
		readonly TextBox pageText = new TextBox();
		readonly FlowLayoutPanel pictures = new FlowLayoutPanel();
		readonly List<ToolStripButton> buttons = new List<ToolStripButton>();
		readonly float baseFontSize;

		List<string> pages = new List<string>();
		int currentPage;
		string fileName;
		LlLanguage language;

		public ListLabelPreviewControl()
		{
			AddButton(ButtonFirst, "|<");
			AddButton(ButtonPrevious, "<");
			AddButton(ButtonNext, ">");
			AddButton(ButtonLast, ">|");
			saveAsButton = AddButton(ButtonSaveAs, "");
			AddButton(ButtonClose, "");
			toolStrip.Items.Add(pageLabel);
			ToolbarButtons = new ToolbarButtonSettings(this);

			pageText.Multiline = true;
			pageText.ReadOnly = true;
			pageText.ScrollBars = ScrollBars.Both;
			pageText.WordWrap = false;
			pageText.Dock = DockStyle.Fill;
			baseFontSize = pageText.Font.Size;
			pictures.Dock = DockStyle.Bottom;
			pictures.AutoSize = true;
			documentMap.Dock = DockStyle.Left;
			documentMap.Width = 160;
			documentMap.Visible = false;
			documentMap.SelectedIndexChanged += (s, e) => { if (documentMap.SelectedIndex >= 0) ShowPage(documentMap.SelectedIndex); };
			toolStrip.Dock = DockStyle.Top;

			Controls.Add(pageText);
			Controls.Add(pictures);
			Controls.Add(documentMap);
			Controls.Add(toolStrip);
			Language = LlLanguage.Default;
		}

		public event ButtonPressHandler ButtonPress;

		public ToolbarButtonSettings ToolbarButtons { get; }

		// Sprache der Schaltflächen
		public LlLanguage Language
		{
			get { return language; }
			set
			{
				language = value;
				bool german = value == LlLanguage.German;
				saveAsButton.Text = german ? "Speichern unter..." : "Save as...";
				buttons[buttons.Count - 1].Text = german ? "Schliessen" : "Close";
				ShowPageLabel();
			}
		}

		// Vorschaudatei, die die Vorschau zeigt
		public string FileName
		{
			get { return fileName; }
			set
			{
				fileName = value;
				pages = string.IsNullOrEmpty(value) ? new List<string>() : PreviewFile.ReadPages(value);
				documentMap.Items.Clear();
				foreach (string page in pages)
				{
					Match title = Regex.Match(page, "<h2>(.*?)</h2>", RegexOptions.Singleline);
					documentMap.Items.Add(title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value) : (documentMap.Items.Count + 1).ToString());
				}
				ShowPage(0);
			}
		}

		// Inhaltsverzeichnis der Seiten links
		public bool ShowDocumentMap
		{
			get { return documentMap.Visible; }
			set { documentMap.Visible = value; }
		}

		public int CurrentPage => currentPage;
		public int PageCount => pages.Count;

		public void SetZoom(LlZoomMode mode, int percent)
		{
			pageText.Font = new Font(pageText.Font.FontFamily, Math.Max(1f, baseFontSize * percent / 100f));
		}

		// ganze Seite: die Schrift so klein, dass die Zeilen der Seite in die Höhe passen; Seitenbreite: Grundgrösse
		public void SetZoom(LlZoomPredefined zoom)
		{
			int percent = 100;
			if (zoom == LlZoomPredefined.WholePage && pageText.Lines.Length > 0)
			{
				int fit = pageText.ClientSize.Height * 100 / (pageText.Lines.Length * pageText.Font.Height);
				percent = Math.Max(10, Math.Min(100, fit));
			}
			SetZoom(LlZoomMode.CustomZoom, percent);
		}

		public void GotoFirst() => ShowPage(0);
		public void GotoPrevious() => ShowPage(currentPage - 1);
		public void GotoNext() => ShowPage(currentPage + 1);
		public void GotoLast() => ShowPage(pages.Count - 1);

		ToolStripButton AddButton(int id, string text)
		{
			var button = new ToolStripButton(text) { Tag = id };
			button.Click += (s, e) => OnButton(id);
			toolStrip.Items.Add(button);
			buttons.Add(button);
			return button;
		}

		void OnButton(int id)
		{
			var args = new ButtonPressEventArgs(id);
			ButtonPress?.Invoke(this, args);
			if (args.Handled)
				return;
			switch (id)
			{
				case ButtonFirst: GotoFirst(); break;
				case ButtonPrevious: GotoPrevious(); break;
				case ButtonNext: GotoNext(); break;
				case ButtonLast: GotoLast(); break;
				case ButtonSaveAs: SaveAs(); break;
			}
		}

		void SaveAs()
		{
			if (string.IsNullOrEmpty(fileName))
				return;
			using (var dialog = new SaveFileDialog { Filter = "HTML (*.html)|*.html", FileName = Path.GetFileNameWithoutExtension(fileName) + ".html" })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					// die gezeigten Seiten: die Vorschaudatei löscht der Bericht schon mit seinen temporären Dateien (TzListLabel.Dispose)
					PreviewFile.Write(dialog.FileName, Path.GetFileNameWithoutExtension(fileName), null, pages);
		}

		void ShowPage(int index)
		{
			foreach (Control c in pictures.Controls)
				((PictureBox)c).Image?.Dispose();
			pictures.Controls.Clear();
			if (pages.Count == 0)
			{
				currentPage = 0;
				pageText.Text = string.Empty;
				ShowPageLabel();
				return;
			}
			currentPage = Math.Max(0, Math.Min(pages.Count - 1, index));
			string page = pages[currentPage];

			foreach (Match img in Regex.Matches(page, "<img src=\"data:image/png;base64,([^\"]*)\"/>"))
				using (var ms = new MemoryStream(Convert.FromBase64String(img.Groups[1].Value)))
					pictures.Controls.Add(new PictureBox { Image = new Bitmap(ms), SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(360, 240) });

			// Text der Seite: Überschriften und Zeilen je eine Zeile, Zellen durch Tabulatoren getrennt
			string text = Regex.Replace(page, "<img[^>]*>", string.Empty);
			text = Regex.Replace(text, "<br/>|</h2>|</tr>|</table>", "\r\n");
			text = Regex.Replace(text, "</t[hd]>", "\t");
			text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", string.Empty));
			pageText.Text = text;
			if (documentMap.SelectedIndex != currentPage && currentPage < documentMap.Items.Count)
				documentMap.SelectedIndex = currentPage;
			ShowPageLabel();
		}

		void ShowPageLabel()
		{
			pageLabel.Text = pages.Count == 0 ? string.Empty
				: string.Format(language == LlLanguage.German ? "Seite {0} von {1}" : "Page {0} of {1}", currentPage + 1, pages.Count);
		}
	}
}
