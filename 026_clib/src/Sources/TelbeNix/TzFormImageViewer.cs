using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using IxtaVik;
using System.Data;

namespace TelbeNix
{
	/// <summary>
	/// Форма для отображения картинок.
	/// </summary>
	public class TzFormImageViewer : PelriDor.TzForm
	{
		/// <summary>
		/// Путь до файла.
		/// </summary>
		private string filePath;
		/// <summary>
		/// Необходимые оъекты.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Компонент, который отображает картинку.
		/// </summary>
		private ImageViewer imageViewer;
		/// <summary>
		/// Может ли быть удален файл?
		/// </summary>
		private bool removable = true;

		/// <summary>
		/// Инилиализация компонентов.
		/// </summary>
		public TzFormImageViewer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Локализация формы.
		/// </summary>
		protected override void Localization()
		{
			this.TextID = /*Документы*/ 306084;
			base.Localization();
		}

		/// <summary>
		/// Завершение формы.
		/// </summary>
		protected override void DoneForm()
		{
			base.DoneForm();
			if (imageViewer != null)
			{
				imageViewer.Dispose();
				imageViewer = null;
			}
			DeleteFile();
		}

		/// <summary>
		/// Загружает и выводит картинку для изображения.
		/// </summary>
		/// <param name="path">Fath to file.</param>
		public void LoadImage(string path)
		{
			this.DeleteFile();
			filePath = path;
			imageViewer.LoadImage(path, null);
		}

		private void DeleteFile()
		{
			if (removable)
				TzUtils.DeleteFile(filePath, false);
		}

		/// <summary>
		/// Shows to user documents from by client name.
		/// </summary>
		/// <param name="netClient">Net cliet instance.</param>
		/// <param name="clientName">Client name.</param>
		public static void ShowDocument(System.Windows.Forms.Form owner, IQueryManager netClient, string clientName, RenvaVex.ISettings fileSettings)
		{
			DataTable dt = new DataTable("FileSettings");
			dt.Columns.Add("fileSettings", typeof(string));
			dt.Columns.Add("clientName", typeof(string));
			DataRow r = dt.NewRow();
			dt.Rows.Add(r);
			r["clientName"] = clientName;
			r["fileSettings"] = RenvaVex.Settings.Serialize(fileSettings);

			ShowDocument(owner, netClient, dt, IxtaVik.TzCommand.DumpFileFromByText);
		}

		/// <summary>
		/// Shows to user the document of a transaction.
		/// </summary>
		/// <param name="netClient">Net cliet instance.</param>
		/// <param name="transactionID">Transaction ID.</param>
		public static void ShowDocument(Form owner, IQueryManager netClient, Guid transactionID, bool removable)
		{
			DataTable dt = new DataTable("Transaction");
			dt.Columns.Add("transactionID", typeof(Guid));
			dt.Columns.Add("invoiceID", typeof(Guid));
			DataRow r = dt.NewRow();
			dt.Rows.Add(r);
			r["transactionID"] =
			r["invoiceID"] = transactionID;

			ShowDocument(owner, netClient, dt, IxtaVik.TzCommand.DumpInvoiceFileById);
		}

		/// <summary>
		/// Запрашиывает документ у клиента БД.
		/// </summary>
		/// <param name="owner">Владелец диалога.</param>
		/// <param name="netClient">Клинт БД.</param>
		/// <param name="dt">Параметры запроса.</param>
		/// <param name="command">Команда запроса.</param>
		/// <param name="handleKnwonFormats">Показывать ли известные форматы во встроенном просмотрщике?</param>
		public static void ShowDocument(Form owner, IQueryManager netClient, DataTable dt, TzCommand command, bool handleKnwonFormats = true)
		{
			string path = string.Empty;

			using (TzQuery qu = new TzQuery(command))
			{
				qu.DS.Tables.Add(dt);
				using (TzQuery result = netClient.ProcessQuery(qu, true, null))
				{
					if (result.Result != TzCommandError.None)
						return;

					TzQueryAttachment attach = result.Attachments["documentFile"];
					string fileName = Path.GetFileName(TzUtils.GetRootEntryNames(attach.filePath)[0]);
					string newPath = TzTypesSettings.GetTempFileFullPath(string.Format("{0}{1}", Guid.NewGuid().ToString(), Path.GetExtension(fileName)), true);
					path = TzUtils.UnZipFile(attach.filePath, newPath, true);
					attach.Remove();
				}
			}

			ShowDocument(owner, path, true, handleKnwonFormats);
		}

		/// <summary>
		/// Показывает документ для пользователя.
		/// </summary>
		/// <param name="path">Путь к файлу для показа.</param>
		/// <param name="removable">Нужно ли удалять файл?</param>
		public static void ShowDocument(Form owner, string path, bool removable, bool handleKnownFormat = true)
		{
			if (string.IsNullOrEmpty(path))
				return;

			if (handleKnownFormat)
				if (path.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)
					|| path.EndsWith(".tif", StringComparison.OrdinalIgnoreCase)
					|| path.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase)
					|| path.EndsWith(".gif", StringComparison.OrdinalIgnoreCase)
					|| path.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase)
					|| path.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase)
					|| path.EndsWith(".jfif", StringComparison.OrdinalIgnoreCase)
					|| path.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
				{
					TzFormImageViewer form = new TzFormImageViewer();
					form.removable = removable;
					form.LoadImage(path);
					form.Show(owner);
					return;
				}

			// Open in Another programm
			if (File.Exists(path))
				System.Diagnostics.Process.Start(path);
		}

		/// <summary>
		/// Освобождает все необходимые ресурсы.
		/// </summary>
		/// <param name="disposing">Нужно ли освобождать все необходимые ресурсы?</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Требуемый метод для поддержки конструктора - не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageViewer = new ImageViewer();
			this.SuspendLayout();
			// 
			// imageViewer
			// 
			this.imageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imageViewer.Location = new System.Drawing.Point(0, 0);
			this.imageViewer.Name = "imageViewer";
			this.imageViewer.Size = new System.Drawing.Size(690, 529);
			this.imageViewer.TabIndex = 0;
			// 
			// TzFormImageViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(690, 529);
			this.Controls.Add(this.imageViewer);
			this.Name = "TzFormImageViewer";
			this.Text = "Documents Viewer";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
