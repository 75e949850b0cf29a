/*
 * Restores client data from XML backup files by sending one import query per client to the
 * manager. Each query carries the client's GUID, the file's bare name, the ZIP flag and the
 * template name as tables, with the file itself attached. A client counts as processable only when
 * its file exists, and that file's creation time serves as its date.
 */
using System.Data;
using System.IO;
using PelvaTor;
using IxtaVik;

namespace TelbeNix

{
    public class TzXMLRestoreWizard : TzXMLWizard
	{
		public TzXMLRestoreWizard(TzBaseClientManager manager, bool isManagerOwner) : base(manager, isManagerOwner) { }

		public override TzXMLWizardType Type => TzXMLWizardType.Restore;

		public override TzCommand ClientListCommand => TzCommand.ImportClientList;

		public override TzCommandError OnProcessClient(System.Guid clientGUID, string fileName)
		{
			TzCommandError c = TzCommandError.OK;

			TzDataRow drSettings = new TzDataRow(TzTable.Client);
			drSettings[TzClientFilter.Guid].Value = clientGUID;
			using (TzQuery q = new TzQuery(TzCommand.ImportXML))
			{
				// The filter limits the exported client row to its GUID column.
				q.DS.Tables.Add(drSettings.ExportToDataTable(TzFilter.EmptyFilter | TzClientFilter.Guid));
				DataTable test = q.DS.Tables.Add("Settings");
				test.Columns.Add("fileName", typeof(string));
				test.Columns.Add("useZip", typeof(bool));
				DataRow r = test.NewRow();
				// The query carries only the bare name, so "C:\Backup\a1.xml" becomes "a1"; the
				// attachment holds the full path.
				r["fileName"] = Path.GetFileNameWithoutExtension(fileName);
				r["useZip"] = Settings.UseZIPArchive;
				test.Rows.Add(r);

				DataTable templateTable = q.DS.Tables.Add("TemplateSettings");
				templateTable.Columns.Add("name", typeof(string));

				DataRow dr = templateTable.NewRow();
				dr["name"] = TemplateName;
				templateTable.Rows.Add(dr);

				//Add attachment!
				TzQueryAttachment attach = new TzQueryAttachment("xmlrestore", fileName, false, 0L);
				attach.removable = false;
				q.Attachments.Add(attach);
				using (TzQuery result = Manager.ProcessQuery(q))
				{
					// A failing result is shown to the user and still returned to the caller.
					c = result.Result;
					if (c != TzCommandError.OK)
					{
						ShowError(result);
					}
				}
			}
			return c;
		}

		protected override bool OnGetProcessable(TzDataRow drClient, string fileName)
		{
			return File.Exists(fileName);
		}

        protected override System.DateTime OnGetFileDate(TzDataRow drClient, string fileName)
        {
			if (File.Exists(fileName))
				return File.GetCreationTime(fileName);
			// A missing file falls back to the base class's date.
			return base.OnGetFileDate(drClient, fileName);
        }

        public override string OnGetFileName()
		{
			string path = BackupPath;
			if (UseDateSubFolder && CurrentFolder != null)
                path = CurrentFolder.Name;
			return path;
		}

		protected override TzTemplateSettings OnCreateTemplateSettings()
		{
			return new TzImportSettings();
		}
    }
}
