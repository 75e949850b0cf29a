/*
 * Client-side document and invoice requests: each public method fills one-row DataTables in a
 * TzQuery's DataSet, sends it through ProcessQuery, and reads the reply's tables or "documentFile"
 * attachment. Results come back as a TzCommandError, with the data in out parameters. Client.Name
 * and FiscalYear.Name supply the client context. Uploads and downloads move file content as zip
 * archives in temporary files. Most methods turn exceptions into INTERNAL_API_EXCEPTION, but
 * DeleteDocument(Guid) and DownloadDocument(Guid) let them reach the caller. A private
 * ParamManager checks named values against stored base64 SHA-1 digests.
 */
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using PelvaTor;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
	public partial class TzClientManager : TzBaseClientManager, DradaVel.IClientQueryManager
	{
		#region IClientQueryManager methods

		/// <summary>
		/// Lists transaction documents. The request is a single Settings row with the client and
		/// fiscal year names, showAll false and an empty fileSettings. On OK, each row of the
		/// reply's Transaction table becomes a Document. documents is created before the try, so
		/// the caller gets an empty list, not null, on a failed result or an exception.
		/// </summary>
		public TzCommandError GetTransactionDocuments(bool onlyNotLinked, out IList<Document> documents)
		{
			documents = new List<Document>();
			try
			{
				TzCommandError result = TzCommandError.OK;
				using (TzQuery sendQuery = new TzQuery(this, TzCommand.CommandManager_GetTransactionDocuments))
				{
					DataTable table = sendQuery.DS.Tables.Add("Settings");
					table.Columns.Add("onlyNotLinked", typeof(bool));
					table.Columns.Add("clientName", typeof(string));
					table.Columns.Add("fiscalYearName", typeof(string));
					table.Columns.Add("fileSettings", typeof(string));
					table.Columns.Add("showAll", typeof(bool));

					DataRow r = table.NewRow();
					// The row is attached to the table before its fields are set; the values
					// assigned afterwards still end up in the request.
					table.Rows.Add(r);

					r["clientName"] = Client.Name;
					r["showAll"] = false;
					r["fileSettings"] = string.Empty;
					r["onlyNotLinked"] = onlyNotLinked;
					r["fiscalYearName"] = FiscalYear.Name;
					using (TzQuery receiveQuery = ProcessQuery(sendQuery))
					{
						result = receiveQuery.Result;
						if (result == TzCommandError.OK)
						{
							foreach (DataRow rt in receiveQuery.DS.Tables["Transaction"].Rows)
							{
								var fileName = rt["fileName"].ToString();
								// A DBNull modifyDate makes this cast throw, which the catch
								// reports as INTERNAL_API_EXCEPTION instead of returning a partial
								// list.
								var modifyDate = (DateTime)rt["modifyDate"];
								// The fileSettings string becomes Document.Id.
								// DownloadDocument(Document) and DeleteDocument(Document) later
								// send it back to name the file.
								var id = (string)rt["fileSettings"];
								var document = new Document { FileName = fileName, ModifyDate = modifyDate, Id = id };
								documents.Add(document);
							}
						}
					}
				}
				return result;
			}
			catch (Exception x)
			{
				OnExceptionCatched("TzClientManager.LoadFrTree", x);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Uploads a local file as an invoice document. Only the bare file name, without its
		/// directory, and the role as an int go in the Invoice row. The content travels as an
		/// attachment. The first row of the server's Invoice reply becomes doc.
		/// </summary>
		public TzCommandError UploadInvoiceDocument(TzPersonRole personRole, string fileName, out Document doc)
		{
			doc = null;
			try
			{
				using (TzQuery sendQuery = new TzQuery(this, TzCommand.CommandManager_UploadInvoiceDocument))
				{
					DataTable table;

					table = new DataTable("Invoice");
					table.Columns.Add("personRoleFID", typeof(int));
					table.Columns.Add("fileName", typeof(string));
					DataRow r = table.NewRow();
					table.Rows.Add(r);

					r["personRoleFID"] = (int)personRole;
					r["fileName"] = Path.GetFileName(fileName);

					sendQuery.DS.Tables.Add(table);

					string tempFileName = TzTypesSettings.GetTempFileName(false);
					// The local file is zipped into a fresh temp file, and that archive, not the
					// original file, is what gets attached under the name "documentFile".
					TzUtils.ZipFile(1, fileName, tempFileName);
					TzQueryAttachment attachment = new TzQueryAttachment("documentFile", tempFileName, false, 0L);
					attachment.removable = true;
					sendQuery.Attachments.Add(attachment);

					using (TzQuery receiveQuery = ProcessQuery(sendQuery))
					{
						if (receiveQuery.Result != TzCommandError.OK)
						{
							// doc is left null whenever the server result is not OK.
							return receiveQuery.Result;
						}

						table = receiveQuery.DS.Tables["Invoice"];
						// Only the first reply row is read; an empty Invoice table throws here and
						// ends in the catch below.
						r = table.Rows[0];
						fileName = r["fileName"].ToString();
						var modifyDate = (DateTime)r["modifyDate"];
						var id = (string)r["fileSettings"];
						doc = new Document { FileName = fileName, ModifyDate = modifyDate, Id = id };
						return TzCommandError.OK;
					}
				}
			}
			catch (Exception x)
			{
				OnExceptionCatched("TzClientManager.LoadFrTree", x);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Same listing flow as GetTransactionDocuments, but filtered by person role, with no
		/// fiscal year, and read from the reply's Invoice table.
		/// </summary>
		public TzCommandError GetInvoiceDocuments(TzPersonRole personRole, bool onlyNotLinked, out IList<Document> documents)
		{
			documents = new List<Document>();
			try
			{
				TzCommandError result = TzCommandError.OK;
				using (TzQuery sendQuery = new TzQuery(this, TzCommand.CommandManager_GetInvoiceDocuments))
				{
					DataTable table = sendQuery.DS.Tables.Add("Settings");
					table.Columns.Add("personRole", typeof(int));
					table.Columns.Add("onlyNotLinked", typeof(bool));
					table.Columns.Add("clientName", typeof(string));
					table.Columns.Add("fileSettings", typeof(string));
					table.Columns.Add("showAll", typeof(bool));

					DataRow r = table.NewRow();
					table.Rows.Add(r);

					r["clientName"] = Client.Name;

					r["showAll"] = false;
					r["fileSettings"] = string.Empty;
					r["personRole"] = (int)personRole;
					r["onlyNotLinked"] = onlyNotLinked;
					using (TzQuery receiveQuery = ProcessQuery(sendQuery))
					{
						result = receiveQuery.Result;
						if (result == TzCommandError.OK)
						{
							foreach (DataRow rt in receiveQuery.DS.Tables["Invoice"].Rows)
							{
								var fileName = rt["fileName"].ToString();
								var modifyDate = (DateTime)rt["modifyDate"];
								var id = (string)rt["fileSettings"];
								var document = new Document { FileName = fileName, ModifyDate = modifyDate, Id = id };
								documents.Add(document);
							}
						}
					}
				}
				return result;
			}
			catch (Exception x)
			{
				OnExceptionCatched("TzClientManager.LoadFrTree", x);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// The same Guid goes into both the transactionID and invoiceID columns. This overload has
		/// no try/catch, so exceptions while building or processing the query reach the caller.
		/// </summary>
		public TzCommandError DeleteDocument(Guid transactionID)
		{
			using (TzQuery sendQuery = new TzQuery(this, TzCommand.CommandManager_DeleteDocument))
			{
				DataTable table;

				table = new DataTable("Transaction");
				table.Columns.Add("transactionID", typeof(Guid));
				table.Columns.Add("invoiceID", typeof(Guid));
				DataRow r = table.NewRow();
				table.Rows.Add(r);

				r["transactionID"] = transactionID;
				r["invoiceID"] = transactionID;

				sendQuery.DS.Tables.Add(table);

				using (TzQuery receiveQuery = ProcessQuery(sendQuery))
				{
					return receiveQuery.Result;
				}
			}
		}

		/// <summary>
		/// On OK, takes the "documentFile" attachment, reads the first root entry name of the
		/// archive only for its extension, and unzips into a temp path named by a new Guid plus
		/// that extension. For example, a root entry "scan.pdf" gives a path like "&lt;new
		/// guid&gt;.pdf", returned through fileName. The received attachment is then removed.
		/// </summary>
		public TzCommandError DownloadDocument(Guid transactionID, out string fileName)
		{
			fileName = null;
			using (TzQuery sendQuery = new TzQuery(this, TzCommand.CommandManager_DownloadDocument))
			{
				DataTable table;

				table = new DataTable("Transaction");
				table.Columns.Add("transactionID", typeof(Guid));
				table.Columns.Add("invoiceID", typeof(Guid));
				DataRow r = table.NewRow();
				table.Rows.Add(r);

				r["transactionID"] = transactionID;
				r["invoiceID"] = transactionID;

				sendQuery.DS.Tables.Add(table);

				using (TzQuery receiveQuery = ProcessQuery(sendQuery))
				{
					if (receiveQuery.Result != TzCommandError.OK)
					{
						return receiveQuery.Result;
					}


					TzQueryAttachment attachment = receiveQuery.Attachments["documentFile"];
					var rootFiles = TzUtils.GetRootEntryNames(attachment.filePath);
					// Requires at least one root entry in the archive; with none, indexing throws
					// and, in this overload, propagates to the caller.
					var originalFileName = rootFiles[0];
					string tempFileName = TzTypesSettings.GetTempFileFullPath(Guid.NewGuid().ToString() + Path.GetExtension(originalFileName), true);
					fileName = TzUtils.UnZipFile(attachment.filePath, tempFileName, true);
					attachment.Remove();
					return TzCommandError.OK;
				}
			}
		}

		/// <summary>
		/// Identifies the file by document.Id, sent as fileSettings together with the client name,
		/// and uses the invoice download command. The attachment handling matches the Guid
		/// overload, but exceptions are caught here.
		/// </summary>
		public TzCommandError DownloadDocument(Document document, out string fileName)
		{
			fileName = null;
			try
			{
				using (TzQuery sendQuery = new TzQuery(this, TzCommand.CommandManager_DownloadInvoiceDocument))
				{
					DataTable table;

					table = new DataTable("FileSettings");
					table.Columns.Add("fileSettings", typeof(string));
					table.Columns.Add("clientName", typeof(string));
					DataRow r = table.NewRow();
					table.Rows.Add(r);

					r["fileSettings"] = document.Id;
					r["clientName"] = Client.Name;

					sendQuery.DS.Tables.Add(table);

					using (TzQuery receiveQuery = ProcessQuery(sendQuery))
					{
						if (receiveQuery.Result != TzCommandError.OK)
						{
							return receiveQuery.Result;
						}

						TzQueryAttachment attachment = receiveQuery.Attachments["documentFile"];
						var rootFiles = TzUtils.GetRootEntryNames(attachment.filePath);
						var originalFileName = rootFiles[0];
						string tempFileName = TzTypesSettings.GetTempFileFullPath(Guid.NewGuid().ToString() + Path.GetExtension(originalFileName), true);
						fileName = TzUtils.UnZipFile(attachment.filePath, tempFileName, true);
						attachment.Remove();
						return TzCommandError.OK;
					}
				}
			}
			catch (Exception x)
			{
				OnExceptionCatched("TzClientManager.DownloadDocument", x);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}

		/// <summary>
		/// Sends the same FileSettings row as DownloadDocument(Document) and returns only the
		/// server's result code.
		/// </summary>
		public	TzCommandError	DeleteDocument(Document document)
		{
			try
			{
				using (TzQuery sendQuery = new TzQuery(this, TzCommand.CommandManager_DeleteInvoiceDocument))
				{
					DataTable table;

					table = new DataTable("FileSettings");
					table.Columns.Add("fileSettings", typeof(string));
					table.Columns.Add("clientName", typeof(string));
					DataRow r = table.NewRow();
					table.Rows.Add(r);

					r["fileSettings"] = document.Id;
					r["clientName"] = Client.Name;

					sendQuery.DS.Tables.Add(table);

					using (TzQuery receiveQuery = ProcessQuery(sendQuery))
					{
						return receiveQuery.Result;
					}
				}
			}
			catch (Exception x)
			{
				OnExceptionCatched("TzClientManager.DownloadDocument", x);
				return TzCommandError.INTERNAL_API_EXCEPTION;
			}
		}


		// request for loading an invoice
		private		TzCommandError	OnLoadInvoice(Invoice invoice, TzQuery sendQuery)
		{
			// Runs an already prepared query. On OK it resets invoice first, so a reload does not
			// pile up old postings. It then imports the first Invoice and Transaction rows and
			// appends one Posting per Posting row. The PaymentPosting table is optional and only
			// read when present. On any other result the invoice is left untouched.
			using (TzQuery receiveQuery = ProcessQuery(sendQuery))
			{
				TzCommandError result = receiveQuery.Result;
				if (result == TzCommandError.OK)
				{
					invoice.Reset();
					DataTable ti = receiveQuery.DS.Tables["Invoice"];
					DataTable tt = receiveQuery.DS.Tables["Transaction"];
					DataTable tp = receiveQuery.DS.Tables["Posting"];
					DataTable pp = receiveQuery.DS.Tables["PaymentPosting"];
					invoice.Import(ti.Rows[0], false);
					invoice.Transaction.Import(tt.Rows[0], false);
					foreach (DataRow r in tp.Rows)
					{
						Posting p = new Posting();
						p.Import(r, false);
						invoice.Transaction.Postings.Add(p);
					}
					if (pp != null)
						foreach (DataRow r in pp.Rows)
						{
							Posting p = new Posting();
							p.Import(r, false);
							invoice.PaymentPostings.Add(p);
						}
				}
				return result;
			}

		}

		#endregion IClientQueryManager methods

		#region Execute commands section
		#region Private definitions
		/// <summary>
		/// Maps parameter names to expected base64 SHA-1 digests; Check hashes a supplied value and
		/// compares it with the stored digest for that name.
		/// </summary>
		[ComVisible(false)]
		private class ParamManager
		{
			/// <summary>
			/// Each value is the base64 form of a 20-byte SHA-1 digest, which is 28 characters long
			/// (seven 4-character groups, the last padded).
			/// </summary>
			internal Dictionary<string, string> values = new Dictionary<string, string>();

			#region Constructor(s)
			internal ParamManager()
				: base()
			{
				// isAPILogin 
				values.Add("isAPILogin", "<API_LOGIN_HASH>");
			}
			#endregion Constructor(s)

			#region Internal functions
			internal bool Check(string name, string value)
			{
				// An unknown name yields false instead of throwing a KeyNotFoundException.
				if (!values.ContainsKey(name))
					return false;

				// string.Equals is ordinal and case-sensitive, so the base64 text must match
				// exactly.
				return GetString(value).Equals(values[name]);
			}

			internal	byte[]	GetBytes(string value)
			{
				// The value is encoded as UTF-8 before hashing, so the same text always gives the
				// same digest. A new provider is created and disposed on each call.
				using (HashAlgorithm h = new SHA1CryptoServiceProvider())
					return h.ComputeHash(System.Text.Encoding.UTF8.GetBytes(value));
			}

			internal string GetString(string value)
			{
				return System.Convert.ToBase64String(GetBytes(value));
			}
			#endregion Internal functions
		}
		#endregion Private definitions
		#endregion Execute commands section
	}
}
