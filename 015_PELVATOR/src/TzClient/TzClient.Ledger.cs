#region Using directives

using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradeRia.Types.DTO;
using IxtaVik;
using PelvaTor.Forms;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Der Teil des Clients, den die Seiten des Hauptbuchs rufen: Scan eines auf die Seite gezogenen Belegs und der
	/// HRM2-Export des Kontenplans.
	/// </summary>
	public partial class TzClient
	{
		#region Scan

		/// <summary>
		/// Liest die Rechnung (QR-Rechnung, Einzahlungsschein) der Datei file mit dem Scan-Dienst (TordaVo). Die Aufgabe
		/// endet, wenn der Dienst die Datei gelesen hat (OCREventArg mit Invoice und Zustand), wenn er sie nicht lesen
		/// konnte (Zustand Cancelled, ErrorMessage) oder wenn token den Scan abbricht.
		/// </summary>
		public Task<OCREventArg> ScanDocument(string file, CancellationToken token)
		{
			OCREventArg arg = new OCREventArg(file);
			TaskCompletionSource<OCREventArg> result = new TaskCompletionSource<OCREventArg>();
			ScanServiceClient scanService = new ScanServiceClient();

			scanService.ScanCompleted += delegate (OCREventArg scanned)
			{
				if (scanned != arg)
					return;
				if (arg.Invoice != null)
					arg.FillInvoiceData();
				result.TrySetResult(arg);
			};
			// der Dienst hat alle Dateien bearbeitet, ohne diese zu melden
			scanService.ScanFilesCompleted += delegate { result.TrySetResult(arg); };

			CancellationTokenRegistration registration = token.Register(delegate
			{
				scanService.Cancel();
				result.TrySetCanceled();
			});
			try
			{
				scanService.ScanFiles(new OCREventArg[] { arg });
			}
			catch (Exception ex)
			{
				LogException("TzClient.ScanDocument", ex);
				arg.ErrorMessage = ex.Message;
				arg.State = OCRState.Cancelled;
				result.TrySetResult(arg);
			}

			result.Task.ContinueWith(delegate
			{
				registration.Dispose();
				scanService.Dispose();
			}, TaskScheduler.Default);
			return result.Task;
		}

		#endregion
		#region HRM2

		/// <summary>
		/// HRM2-Export des Kontenplans: der Server schlägt die Kontobereiche der Bilanz, Erfolgs- und Investitionsrechnung
		/// vor (CMD_COA_EXPORT_HRM2_PREPARE), der Benutzer wählt sie (FormHRM2ExportDialog), der Server erzeugt die
		/// HRM2-Datei (CMD_COA_EXPORT_HRM2, Anhang "hrm2"), die der Benutzer speichert.
		/// </summary>
		public void ExportHRM2()
		{
			ExportHRM2Dto dto;
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_COA_EXPORT_HRM2_PREPARE))
			using (TzQuery answer = ProcessQuery(query))
			{
				if (answer.Result != TzCommandError.OK)
				{
					ShowQueryMessage(answer);
					return;
				}
				dto = answer.DS.GetObject<ExportHRM2Dto>();
			}
			if (dto == null || dto.Areas == null)
				return;
			if (dto.Settings == null)
				dto.Settings = new ExportHRM2SettingsDto();

			using (FormHRM2ExportDialog dialog = new FormHRM2ExportDialog(dto))
			{
				if (dialog.ShowDialog(MainForm) != DialogResult.OK || !dto.Settings.IsValid())
					return;
			}

			using (TzQuery query = new TzQuery(this, TzCommand.CMD_COA_EXPORT_HRM2))
			{
				query.AddObject(dto);
				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return;
					}
					TzQueryAttachment attachment = answer.Attachments["hrm2"];
					if (attachment == null)
						return;
					using (SaveFileDialog saveDialog = new SaveFileDialog())
					{
						saveDialog.Filter = "HRM2 (*.xml)|*.xml";
						saveDialog.FileName = "HRM2.xml";
						if (saveDialog.ShowDialog(MainForm) != DialogResult.OK)
							return;
						File.Copy(attachment.filePath, saveDialog.FileName, true);
					}
				}
			}
		}

		#endregion
	}
}
