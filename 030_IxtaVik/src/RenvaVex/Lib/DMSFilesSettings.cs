/*
 * Converts between generic local file proxy settings and document-management file settings,
 * copying the flags, path parts, name, date and cloned field values in each direction. Subclasses
 * override OnSetFileParts to read values out of the path parts (client name, mandate flag, fiscal
 * year, document or invoice number) and OnGetFileParts to adjust the parts on the way back. Those
 * derived values are filled only when FromProxyFileSettings runs.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO;
using System.Xml.Serialization;
using IxtaVik;
using TelbeNix;

namespace RenvaVex
{
	public class LocalDMSFileSettings : LocalFilesProxySettings, IDMSFileSettings
	{
		public Guid ID { get; set; }
		public Guid ProfileID { get; set; }
		public string Name { get; set; }

		public LocalDMSFileSettings()
		{
			this.FieldValues = new List<FieldValue>();
			this.ID = Guid.NewGuid();
		}

		#region IDMSFileSettings Members

		public void FromProxyFileSettings(IFileProxySettings proxyFileSettings)
		{
			// Any argument that is not a LocalFilesProxySettings becomes null here, and the next
			// line then throws.
			var settings = proxyFileSettings as LocalFilesProxySettings;
			this.UseClientRoot = settings.UseClientRoot;
			this.UseDatesSubFolder = settings.UseDatesSubFolder;
			this.FileParts = settings.FileParts;
			this.OnSetFileParts(settings.FileParts);
			this.FileName = settings.FileName;
			this.ModifyDate = settings.ModifyDate;
			// Clones are appended without clearing the list, so calling this twice duplicates the
			// field values.
			foreach (var item in settings.FieldValues)
				this.FieldValues.Add(item.Clone() as FieldValue);
		}

		public IFileProxySettings ToProxyFileSettings()
		{
			var settings = new LocalFilesProxySettings();
			settings.UseClientRoot = this.UseClientRoot;
			settings.UseDatesSubFolder = this.UseDatesSubFolder;
			// The list is passed by reference, so in-place edits by an override also change this
			// object's FileParts.
			settings.FileParts = this.OnGetFileParts(this.FileParts);
			settings.FileName = this.FileName;
			settings.ModifyDate = this.ModifyDate;
			foreach (var item in this.FieldValues)
				settings.FieldValues.Add(item.Clone() as FieldValue);

			return settings;
		}

		public string ClientName { get; set; }

		protected virtual void OnSetFileParts(List<string> fileParts)
		{
			// The first path part is taken as the client name; an empty list throws.
			this.ClientName = fileParts[0];
		}

		protected virtual List<string> OnGetFileParts(List<string> fileParts)
		{
			return fileParts;
		}

		#endregion

		public string GetFileName(string fileName)
		{
			throw new NotImplementedException();
		}

		public bool IsCorrect { get { return true; } }

		public void Minimize()
		{
		}
	}

	public class LocalDMSClientFileSettings : LocalDMSFileSettings, IDMSClientFileSettings
	{
		public bool IsMandate { get; set; }

		protected override void OnSetFileParts(List<string> fileParts)
		{
			// ClientNo\Client\...
			// or
			// MC\ClientNo\...
			this.IsMandate = (fileParts[1] != "Client");
			base.OnSetFileParts(fileParts);
		}

		protected override List<string> OnGetFileParts(List<string> fileParts)
		{
			// For example, a non-mandate [C1, a.pdf] becomes [C1, Client, a.pdf]; a single-part
			// list is left unchanged.
			if (fileParts.Count > 1)
			{
				if (!this.IsMandate && fileParts[1] != "Client")
					fileParts.Insert(1, "Client");

				if (this.IsMandate && fileParts[1] == "Client")
					fileParts.RemoveAt(1);
			}
			return base.OnGetFileParts(fileParts);
		}
	}

	public class LocalDMSTransactionFileSettings : LocalDMSFileSettings, IDMSTransactionFileSettings
	{
		public string FiscalYearName { get; set; }
		public int DocNum { get; set; }

		protected override void OnSetFileParts(List<string> fileParts)
		{
			// .\ClientNo\FiscalYear\Inbox\DocNum
			this.FiscalYearName = fileParts[1];
			// "Inbox" means no document number yet; otherwise "42.pdf" yields 42, and a
			// non-numeric name makes int.Parse throw.
			if (fileParts[2] != "Inbox")
				this.DocNum = int.Parse(Path.GetFileNameWithoutExtension(fileParts[2]));
			base.OnSetFileParts(fileParts);
		}
	}

	public class LocalDMSInvoiceFileSettings : LocalDMSFileSettings, IDMSInvoiceFileSettings
	{
		public LocalDMSInvoiceFileSettings()
		{
			// Used until OnSetFileParts derives a role from the path.
			this.PersonRole = TzPersonRole.PartyPerson;
		}

		public TzPersonRole PersonRole { get; set; }

		public int InvoiceNum { get; set; }

		protected override void OnSetFileParts(List<string> fileParts)
		{
			// .\ClientNo\Receivalbes\Inbox\InvoNum
			// or
			// .\ClientNo\Payables\Inbox\InvoNum
			this.PersonRole = fileParts[1] == "Receivalbes" ? TzPersonRole.Customer : TzPersonRole.Supplier;
			if (fileParts[2] != "Inbox")
				this.InvoiceNum = int.Parse(Path.GetFileNameWithoutExtension(fileParts[2]));
			base.OnSetFileParts(fileParts);
		}
	}

	public class LocalDMSReportFileSettings : LocalDMSFileSettings, IDMSReportFileSettings
	{
	}
}
