using System;
using System.Collections.Generic;
using System.Linq;
using TelbeNix;
using IxtaVik;

namespace RenvaVex
{
	public class PriterelFilesProxy : FilesProxy
	{
		private IPriterelClient _priterelService;

		/// <summary>
		/// Creates a new instance of ERP files proxy.
		/// </summary>
		/// <param name="generalSettings">General links settings.</param>
		public PriterelFilesProxy(ISettings generalSettings, INetClient netClient) : base(generalSettings)
		{
			// ------
			PriterelLoginSettings loginSettings = generalSettings as PriterelLoginSettings;
			// ------
			string url = loginSettings.Url.Trim();
			// ------
			if (url.TrimEnd('/').EndsWith("json", StringComparison.OrdinalIgnoreCase))
			{
				_priterelService = new PriterelJsonClient();
			}
			else if (url.ContainsIgnoreCase("KXWebservice40"))
			{
				_priterelService = new Priterel4Client();
			}
			else
			{
				_priterelService = new Priterel5Client();
			}
			// ------
			_priterelService.CreateService(loginSettings);
		}

		///////
		public override List<IFileProxySettings> GetFileSettings(ISettings generalSettings, List<IFileProxySettings> cachedSettingsList, INetClient netClient)
		{
			try
			{
				// recupero il client session id, all'interno della user cache
				PriterelFilesProxySettings recentFrn = cachedSettingsList.Cast<PriterelFilesProxySettings>().OrderByDescending(i => i.ModifyDate).FirstOrDefault();
				// ----
				string clientSessionID = string.Empty;
				if (recentFrn != null)
				{
					clientSessionID = recentFrn?.SubItems == null || recentFrn.SubItems.Length == 0 ? string.Empty : recentFrn.SubItems[0].Value;
				}
				return _priterelService.GetFileSettings(generalSettings as PriterelLoginSettings, recentFrn, clientSessionID);

			}
			catch (Exception ex)
			{
				return _priterelService.HandleAndThrowException<List<IFileProxySettings>>("PriterelFilesProxy.GetFileSettings", ex);
			}
		}

		/// <summary>
		/// Searches for all the documents having the given filename.
		/// </summary>
		/// <param name="targetFileName">The file name.</param>
		/// <returns>Returns all the files having the given name.</returns>
		public override IFileProxySettings[] FindFiles(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
		{
			// -----
			try
			{
				return _priterelService.FindDocuments(generalSettings as PriterelLoginSettings, fileProxySettings as PriterelFilesProxySettings);
			}
			catch (Exception ex)
			{
				return _priterelService.HandleAndThrowException<IFileProxySettings[]>("PriterelFilesProxy.FindFiles", ex);
			}
		}


		/// <summary>
		/// Uploads the given file to the repository.
		/// </summary>
		/// <param name="localFilePath">The file to upload.</param>
		/// <param name="targetFileName">The file name to use.</param>
		/// <param name="withReplace">A flag indicating if the document with the same name must be replaced if existing.</param>
		public override bool UploadFile(string localFilePath, string targetFileName, bool withReplace, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
		{
			// ------
			try
			{
				return _priterelService.UploadFile(localFilePath, targetFileName, generalSettings as PriterelLoginSettings, fileProxySettings as PriterelFilesProxySettings);
			}
			catch (Exception ex)
			{
				return _priterelService.HandleAndThrowException<bool>("PriterelFilesProxy.UploadFile", ex);
			}
		}

		/// <summary>
		/// Downloads the given file to the given folder. 
		/// </summary>
		/// <param name="localFolderPath">The local folder path which the file must be downloaded.</param>
		/// <param name="targetFileName">The file to download.</param>
		public override bool DownloadFile(string localFolderPath, string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
		{
			// -----
			try
			{
				return _priterelService.DownloadFile(localFolderPath, generalSettings as PriterelLoginSettings, fileProxySettings as PriterelFilesProxySettings);
			}
			catch (Exception ex)
			{
				return _priterelService.HandleAndThrowException<bool>("PriterelFilesProxy.DownloadFile", ex);
			}
		}

		/// <summary>
		/// Deletes a file from the repository.
		/// </summary>
		public override bool DeleteFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, INetClient netClient)
		{
			// -----
			try
			{
				return _priterelService.DeleteDocument(generalSettings as PriterelLoginSettings, fileProxySettings as PriterelFilesProxySettings);
			}
			catch (Exception ex)
			{
				return _priterelService.HandleAndThrowException<bool>("PriterelFilesProxy.DeleteFile", ex);
			}
		}

		/// <summary>
		/// Change a file from the repository
		/// </summary>
		public override bool ChangeFile(string targetFileName, ISettings generalSettings, IFileProxySettings fileProxySettings, string newFileName, IFileProxySettings newFileProxySettings, INetClient netClient)
		{
			// -----
			try
			{
				return _priterelService.ChangeFile(newFileName, generalSettings as PriterelLoginSettings, fileProxySettings as PriterelFilesProxySettings, newFileProxySettings as PriterelFilesProxySettings);
			}
			catch (Exception ex)
			{
				return _priterelService.HandleAndThrowException<bool>("PriterelFilesProxy.ChangeFile", ex);
			}
		}

		#region IDisposable Members

		/// <summary>
		///   Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
			if (_priterelService != null)
			{
				_priterelService.Dispose();
				_priterelService = null;
			}
		}

		#endregion
	}
}
