/*
 * Exports one client to a backup file by sending an export query through the manager and moving
 * the returned attachment to the target path. OnProcessClient packs the client GUID, the template
 * name, the base file name and the zip flag into the query dataset. After a successful reply, the
 * server's waszipped flag picks the extension. GetFolders reduces to the single folder for
 * BackupDate when date subfolders are on. OnAfterProcess can run the file deleter and log its
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using PelvaTor;
using IxtaVik;

namespace TelbeNix
{
    public class TzXMLBackupWizard : TzXMLWizard
	{
		public TzXMLBackupWizard(TzBaseClientManager manager, bool isManagerOwner) : base(manager, isManagerOwner) { }

        public override TzCommandError OnProcessClient(Guid clientGUID, string fileName)
        {
			TzCommandError c = TzCommandError.OK;
			TzDataRow drSettings = new TzDataRow(TzTable.Client);
			drSettings[TzClientFilter.Guid].Value = clientGUID;

			using (TzQuery q = new TzQuery(TzCommand.ExportPEAToXml))
			{
				q.DS.Tables.Add(drSettings.ExportToDataTable(TzFilter.EmptyFilter | TzClientFilter.Guid));

				DataTable templateTable = q.DS.Tables.Add("TemplateSettings");
				templateTable.Columns.Add("name", typeof(string));

				DataRow dr = templateTable.NewRow();
                dr["name"] = TemplateName;
				templateTable.Rows.Add(dr);

				DataTable test = q.DS.Tables.Add("Settings");
				test.Columns.Add("fileName", typeof(string));
				test.Columns.Add("useZip", typeof(bool));
				DataRow r = test.NewRow();
				// Only the base name is sent, because the extension is decided after the reply: a
				// target of "ABC.zip" goes out as "ABC" and may come back as "ABC.xml".
				r["fileName"] = Path.GetFileNameWithoutExtension(fileName);
				r["useZip"] = Settings.UseZIPArchive;
				test.Rows.Add(r);
				using (TzQuery result = Manager.ProcessQuery(q))
				{
					c = result.Result;
					if (c == TzCommandError.OK)
					{
						string dirName = Path.GetDirectoryName(fileName);
						if (!Directory.Exists(dirName))
							Directory.CreateDirectory(dirName);

						TzQueryAttachment attach = result.Attachments["xmlbackup"];

						// The first Result row's waszipped value overrides the local UseZIPArchive
						// setting when the extension is chosen.
						if ((bool)result.DS.Tables["Result"].Rows[0]["waszipped"])
						{
							fileName = Path.ChangeExtension(fileName, ".zip");
						}
						else
						{
							fileName = Path.ChangeExtension(fileName, ".xml");
						}

						// An existing file is removed first because File.Move fails when the
						// destination already exists.
						if (File.Exists(fileName))
							TzUtils.DeleteFile(fileName);

						File.Move(attach.filePath, fileName);
					}
					else
					{
						ShowError(result);
					}
				}
			}
			return c;
        }

		

        public override TzCommand ClientListCommand => TzCommand.ExportClientList;

        public override TzXMLWizardType Type => TzXMLWizardType.Backup;

		public override List<TzDateFolder> GetFolders()
		{
			List<TzDateFolder> folders = new List<TzDateFolder>();
			if (UseDateSubFolder)
			{				
				// Unlike the base version, this lists only the BackupDate folder, whether or not
				// it exists on disk, and marks it valid. It also becomes CurrentFolder.
				folders.Add(new TzDateFolder(Path.Combine(BackupPath, BackupDate.ToString(TzXMLWizard.dateFormat)), BackupDate, true, true));
				CurrentFolder = folders[folders.Count - 1];
			}
			else
			{
				folders = base.GetFolders();
			}
			return folders;
		}

		protected override TzTemplateSettings OnCreateTemplateSettings()
		{
			return new TzExportSettings();
		}
		
		protected override void OnAfterProcess()
		{
			base.OnAfterProcess();

			// The deleter works from DeleterSettings and gets this wizard, so it runs only after
			// the base post-processing has finished.
			if (Settings.DeleteFiles)
			{
                LogMessage(TzLocalization.CreateText(281738, "Trying to delete files..."));
				TzFileDeleter fileDeleter = new TzFileDeleter(DeleterSettings, this);
				fileDeleter.Execute();
				LogMessage(TzLocalization.CreateText(281739, "Deleted files count: " + fileDeleter.DeletedFilesCount));
				LogMessage(TzLocalization.CreateText(281740, "Deleted folders count: " + fileDeleter.DeletedFoldersCount));
				LogMessage(Environment.NewLine + Environment.NewLine);
			}
		}
	}
}
