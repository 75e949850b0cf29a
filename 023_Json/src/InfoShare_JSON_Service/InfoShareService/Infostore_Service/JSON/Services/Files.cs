using System;
using System.Linq;
using System.IO;
using Com.Priterel.InfoShareService.Json;
using Com.Priterel;

namespace Com.Priterel.InfoShareService.Json
{
    public class FileServiceInf : ServiceBase
    {
		public FileServiceInf(string baseURL)
		 { 
		    SetBaseURL(baseURL);	
            interfaceName = "File"; 
		 }
		public FileServiceInf(string baseURL, bool windowsAuthentication)
		 { 
		    SetBaseURL(baseURL, windowsAuthentication);	
            interfaceName = "File"; 
		 }
		public FileServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
		 { 
		    SetBaseURL(baseURL, windowsAuthentication, useNtlm);	
            interfaceName = "File"; 
		 }
		#region Services
		/// <summary>
        /// Gets the length of the file.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">ID of the document.</param>
        /// <param name="versionId">ID of the version.</param>
        public long MainFileLength(
			string connectionId,
			string documentId,
			string versionId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			
			return CallServiceWithAnswer<long>(methodParameter);
		}
		/// <summary>
        /// Downloads a file from Infostore.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.</param>
        /// <param name="accessTypeEnum">File access type.</param>
        /// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
        public System.IO.Stream DownloadFile(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			bool ignoreHashValidation) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter);
		}
		/// <summary>
        /// Downloads parts of a file from Infostore as a byte field.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.</param>
        /// <param name="accessTypeEnum">File access type.</param>
        /// <param name="from">Index in bytes of the file to download from.</param>
        /// <param name="count">Number of bytes to be loaded.</param>
        /// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
        public byte[] DownloadFileBytes(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			long from,
			int count,
			bool ignoreHashValidation) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("from", from);
			methodParameter.AddParameter("count", count);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			
			return CallServiceWithAnswer<byte[]>(methodParameter);
		}
		/// <summary>
        /// Uploads a file as parts into the Infostore.
        /// 
        /// </summary>
        /// <remarks>
        /// Returns the file ID.
        /// 
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="fileId">File ID.</param>
        /// <param name="bytes">File parts as a byte field.</param>
        /// <param name="from">Offset in bytes of the file part in this upload relative to the beginning of the file.</param>
        public string UploadFileBytes(
			string connectionId,
			string fileId,
			byte[] bytes,
			int from) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("bytes", bytes);
			methodParameter.AddParameter("from", from);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		/// <summary>
        /// Uploads a file as parts into the Infostore (extended file size).
        /// 
        /// </summary>
        /// <remarks>
        /// Returns the file ID.
        /// 
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="fileId">File ID.</param>
        /// <param name="bytes">File parts as a byte field.</param>
        /// <param name="from">Offset in bytes of the file part in this upload relative to the beginning of the file.</param>
        public string UploadFileBytesLarge(
			string connectionId,
			string fileId,
			byte[] bytes,
			long from) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("bytes", bytes);
			methodParameter.AddParameter("from", from);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		/// <summary>
        /// Downloads the signature file if any.
        /// </summary>
        /// <param name="connectionId">Connection handle.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.<br /> <br /></param>
        /// <param name="contentProtectionId">File protection id.</param>
        /// <returns>
        /// A stream with the file
        /// </returns>
        public System.IO.Stream DownloadSignatureFile(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string contentProtectionId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("contentProtectionId", contentProtectionId);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter);
		}
		/// <summary>
        /// Downloads the signature file if any.
        /// </summary>
        /// <param name="connectionId">Connection handle.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.<br /> <br /></param>
        /// <param name="contentProtectionId">File protection id.</param>
        /// <param name="from">Offset in bytes of the file part in this upload relative to the beginning of the file.</param>
        /// <param name="count">Number of bytes to be loaded.</param>
        /// <returns>
        /// The requested file part as a byte field
        /// </returns>
        public byte[] DownloadSignatureFileBytes(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string contentProtectionId,
			int from,
			int count) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("contentProtectionId", contentProtectionId);
			methodParameter.AddParameter("from", from);
			methodParameter.AddParameter("count", count);
			
			return CallServiceWithAnswer<byte[]>(methodParameter);
		}
		/// <summary>
        /// Downloads the signature report file if any.
        /// </summary>
        /// <param name="connectionId">Connection handle.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.<br /> <br /></param>
        /// <param name="contentProtectionId">File protection id. Can be found in the file properties.</param>
        /// <returns>
        /// A stream with the file
        /// </returns>
        public System.IO.Stream DownloadSignatureReportFile(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string contentProtectionId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("contentProtectionId", contentProtectionId);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter);
		}
		/// <summary>
        /// Downloads the signature report file if any.
        /// </summary>
        /// <param name="connectionId">Connection handle.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.<br /> <br /></param>
        /// <param name="contentProtectionId">File protection id.</param>
        /// <param name="from">Offset in bytes of the file part in this upload relative to the beginning of the file.</param>
        /// <param name="count">Number of bytes to be loaded.</param>
        /// <returns>
        /// The requested file part as a byte field
        /// </returns>
        public byte[] DownloadSignatureReportFileBytes(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string contentProtectionId,
			int from,
			int count) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("contentProtectionId", contentProtectionId);
			methodParameter.AddParameter("from", from);
			methodParameter.AddParameter("count", count);
			
			return CallServiceWithAnswer<byte[]>(methodParameter);
		}
		/// <summary>
        /// Downloads a file from Infostore with the specified target format.
        /// 
        /// </summary>
        /// <remarks>
        /// Supported file formats to write and read can be found in Document Converting Documentation.
        /// 
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="convertingOptions">Converting options.</param>
        public System.IO.Stream DownloadFileConverted(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			ConvertingOptionsContract convertingOptions) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("convertingOptions", convertingOptions);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter);
		}
		/// <summary>
        /// Downloads parts of a file from Infostore as a byte field with the specified target format.
        /// 
        /// </summary>
        /// <remarks>
        /// Supported file formats to write and read can be found in Document Converting Documentation.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="convertingOptions">Converting options.</param>
        /// <param name="from">Index in bytes of the file to download from.</param>
        /// <param name="count">Number of bytes to be loaded.</param>
        public byte[] DownloadFileConvertedBytes(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			ConvertingOptionsContract convertingOptions,
			int from,
			int count) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("convertingOptions", convertingOptions);
			methodParameter.AddParameter("from", from);
			methodParameter.AddParameter("count", count);
			
			return CallServiceWithAnswer<byte[]>(methodParameter);
		}
		/// <summary>
		/// Downloads a single thumbnail from Infostore as a byte field.
		/// 
		/// </summary>
		/// <remarks>
		/// Throws RemoteExceptionWithMessage with reason 'FileHasMultipleParts' if the document has more than 1 part.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="documentId">Id of the document that contains the file to download.</param>
		/// <param name="documentDataId">Documentdataid of the file to download.</param>
		/// <param name="renditionId">Renditionid of the file to download.</param>
		/// <param name="pageNumber">Page number of document.</param>
		public byte[] DownloadThumbnailBytes(
			string connectionId,
			string documentId,
			string documentDataId,
			string renditionId,
			int pageNumber) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("pageNumber", pageNumber);
			
			return CallServiceWithAnswer<byte[]>(methodParameter);
		}
		/// <summary>
        /// Downloads a single thumbnail from Infostore.
        /// 
        /// </summary>
        /// <remarks>
        /// Throws RemoteExceptionWithMessage with reason 'FileHasMultipleParts' if the document has more than 1 part.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.</param>
        /// <param name="pageNumber">Page number of document.</param>
        public System.IO.Stream DownloadThumbnail(
			string connectionId,
			string documentId,
			string documentDataId,
			string renditionId,
			int pageNumber) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("pageNumber", pageNumber);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter);
		}
		/// <summary>
        /// Downloads the specified thumbnails.
        /// 
        /// </summary>
        /// <remarks>
        ///  Returns all thumbnails in the specified frame. In case of a downloading the thumbnail of a single-page
        ///  document, set both for the parameters one as 1.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.</param>
        /// <param name="pageNumberFrom">Page number of document from.</param>
        /// <param name="pageNumberTo">Page number of document to.</param>
        public System.IO.Stream[] DownloadThumbnails(
			string connectionId,
			string documentId,
			string documentDataId,
			string renditionId,
			int pageNumberFrom,
			int pageNumberTo) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("pageNumberFrom", pageNumberFrom);
			methodParameter.AddParameter("pageNumberTo", pageNumberTo);
			
			return CallServiceWithAnswer<System.IO.Stream[]>(methodParameter);
		}
		/// <summary>
        /// Gets the number of the thumbnail for the documents.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document.</param>
        /// <param name="documentDataId">Documentdataid of the file.</param>
        /// <param name="renditionId">Renditionid of the file.</param>
        /// <returns>
        /// Number of thumbnails.
        /// </returns>
        public int GetThumbnailCount(
			string connectionId,
			string documentId,
			string documentDataId,
			string renditionId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			
			return CallServiceWithAnswer<int>(methodParameter);
		}
		/// <summary>
        /// Releases an existing file downloaded or uploaded using the file services or file transaction services.
        /// </summary>
        /// <remarks>
        /// It is recommended to release the file directly after it no longer is required.
        /// In case that the file is not released, it is still closed during service call pooling after 10
        /// minutes by default. Starting from release 6.13 'Released' parameter is returned with file info.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="fileId">File ID to release.</param>
        public void ReleaseFile(
			string connectionId,
			string fileId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			
			CallServiceRaw("ReleaseFile", methodParameter.GetJsonInput());
		}
		/// <summary>
        /// Copies a file from a document and makes it locally available in a temp-file for exclusive use by
        /// the calling session.
        /// 
        /// </summary>
        /// <remarks>
        /// Returns the file ID.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Id of the document that contains the file to download.</param>
        /// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
        /// <param name="documentDataId">Documentdataid of the file to download.</param>
        /// <param name="renditionId">Renditionid of the file to download.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        public string GetFileFromDocument(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		/// <summary>
        /// Get transformation information on infoshare document converter. Currently it returns possible
        /// transformations to PDF.
        /// 
        /// </summary>
        /// <remarks>
        /// Returns available transformations.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        public DocumentTransformationContract[] GetDocumentTransformation(
			string connectionId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			
			return CallServiceWithAnswer<DocumentTransformationContract[]>(methodParameter);
		}
		/// <summary>
        /// Gets the document converting settings which allow for format transformations.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <returns>
        /// Document converting settings.
        /// </returns>
        public DocumentConvertingContract[] GetDocumentConvertingSettings(
			string connectionId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			
			return CallServiceWithAnswer<DocumentConvertingContract[]>(methodParameter);
		}
		/// <summary>
        /// Sets the document converting settings.
        /// 
        /// </summary>
        /// <remarks>
        /// Requires Write All Rights for Document Converting (Group: System; Entity: Document converting)
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentConvertingList">Lists of supported conversion formats.</param>
        public void SetDocumentConvertingSettings(
			string connectionId,
			DocumentConvertingContract[] documentConvertingList) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentConvertingList", documentConvertingList);
			
			CallServiceRaw("SetDocumentConvertingSettings", methodParameter.GetJsonInput());
		}
		/// <summary>
        /// Gets the document converting options of the server.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <returns>
        /// Converting options contract
        /// </returns>
        public ConvertingSettingsContract GetConvertingSettings(
			string connectionId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			
			return CallServiceWithAnswer<ConvertingSettingsContract>(methodParameter);
		}
		/// <summary>
		/// Downloads a file from Infostore.
		/// 
		/// </summary>
		/// <remarks>
		/// If an additional ContentType is specified, a HTTP-header for download of this type is returned instead of the default values. Otherwise the returned HTTP-header is retrieved from the document.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="documentId">Id of the document that contains the file to download.</param>
		/// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
		/// <param name="documentDataId">Documentdataid of the file to download.</param>
		/// <param name="renditionId">Renditionid of the file to download.</param>
		/// <param name="accessTypeEnum">File access type.</param>
		/// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
		/// <param name="contentType">Content type for file download.</param>
		public System.IO.Stream GetFile(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			bool ignoreHashValidation,
			string contentType) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			methodParameter.AddParameter("contentType", contentType);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter, true);
		}
		/// <summary>
		/// Downloads a file from Infostore with the specified target format.
		/// 
		/// </summary>
		/// <remarks>
		/// Supported file formats to write and read can be found in Document Converting Documentation. If an additional ContentType is specified, a HTTP-header for download of this type is returned instead of the default values. Otherwise the returned HTTP-header is retrieved from the document
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="documentId">Id of the document that contains the file to download.</param>
		/// <param name="versionId">Version id of the file. If empty the current version will be loaded.</param>
		/// <param name="documentDataId">Documentdataid of the file to download.</param>
		/// <param name="renditionId">Renditionid of the file to download.</param>
		/// <param name="accessTypeEnum">Document access type.</param>
		/// <param name="targetFormat">Specifies target format.</param>
		/// <param name="addAnnotatins">Returns document with page annotations if set to 'true'.</param>
		/// <param name="addOverlay">Returns document with watermarks if set to 'true'.</param>
		/// <param name="contentType">Content type for file download.</param>
		public System.IO.Stream GetFileConverted(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			string targetFormat,
			bool addAnnotatins,
			bool addOverlay,
			string contentType) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("targetFormat", targetFormat);
			methodParameter.AddParameter("addAnnotatins", addAnnotatins);
			methodParameter.AddParameter("addOverlay", addOverlay);
			methodParameter.AddParameter("contentType", contentType);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter, true);
		}
		/// <summary>
		/// Downloads a single thumbnail from Infostore.
		/// 
		/// </summary>
		/// <remarks>
		/// Throws RemoteExceptionWithMessage with reason 'FileHasMultipleParts' if the document has more than 1 part. If an additional ContentType is specified, a HTTP-header for download of this type is returned instead of the default values. Otherwise the returned HTTP-header is retrieved from the document
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="documentId">Id of the document that contains the file to download.</param>
		/// <param name="documentDataId">Documentdataid of the file to download.</param>
		/// <param name="renditionId">Renditionid of the file to download.</param>
		/// <param name="pageNumber">Page number of document.</param>
		public System.IO.Stream GetThumbnail(
			string connectionId,
			string documentId,
			string documentDataId,
			string renditionId,
			int pageNumber) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("pageNumber", pageNumber);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter, true);
		}
		/// <summary>
        /// Downloads parts of a file from Infostore as a temporary file.
        /// 
        /// </summary>
        /// <remarks>
        /// This method does not provide a stream so it can be called using asynchronous communication via REST as well as using SOAP.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="fileId">Id of the tempfile that contains the file to download.</param>
        /// <param name="from">Index in bytes of the file to download from.</param>
        /// <param name="count">Number of bytes to be loaded.</param>
        public byte[] DownloadTempFileBytes(
			string connectionId,
			string fileId,
			long from,
			int count) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("from", from);
			methodParameter.AddParameter("count", count);
			
			return CallServiceWithAnswer<byte[]>(methodParameter);
		}
		/// <summary>
        /// Downloads a file from Infostore as a stream.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="fileId">Id of the tempfile that contains the file to download.</param>
        public System.IO.Stream DownloadTempFile(
			string connectionId,
			string fileId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter);
		}
		/// <summary>
		/// Downloads a file from Infostore as a stream.
		/// 
		/// </summary>
		/// <remarks>
		/// If an additional ContentType is specified, a HTTP-header for download of this type is returned instead of the default values. Otherwise the returned HTTP-header is set to application/octet-stream
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">Id of the tempfile that contains the file to download.</param>
		/// <param name="contentType">Content type for file download.</param>
		public System.IO.Stream GetTempFile(
			string connectionId,
			string fileId,
			string contentType) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("contentType", contentType);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter, true);
		}
		/// <summary>
        /// Creates file id for a document.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Document ID.</param>
        /// <param name="versionId">Document version ID.</param>
        /// <param name="documentDataId">Document data ID.</param>
        /// <param name="renditionId">Rendition ID.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
        public string GetFileIdFromDocument(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			bool ignoreHashValidation) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		/// <summary>
        /// DEPRICATED. USE StartFileTransactionInfo.
        /// 
        /// </summary>
        /// <remarks>
        /// Starts a new 'DownloadFile' transaction for the given document ID. The version ID may be left empty, in which
        /// case the current version is downloaded.
        /// 
        /// This method returns the ID of a temporary file that belongs to the specified connection. Once the transaction
        /// is no longer required, it is important to release the temporary file by calling 'ReleaseTempFile'.
        /// 
        /// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
        /// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
        /// 'fileId' parameter of streaming methods.
        /// 
        /// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
        /// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
        /// be called.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Document ID.</param>
        /// <param name="versionId">Document version ID.</param>
        /// <param name="documentDataId">Document data ID.</param>
        /// <param name="renditionId">Rendition ID.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
        public string StartFileTransaction(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			bool ignoreHashValidation) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		/// <summary>
        /// Starts a new 'DownloadFile' transaction for the given document ID. The version ID may be left empty, in which
        /// case the current version is downloaded.
        /// 
        /// This method returns the ID of a temporary file and documentDataId that belongs to the specified connection.
        /// Once the transaction is no longer required, it is important to release the temporary file by calling
        /// 'ReleaseTempFile'.
        /// 
        /// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
        /// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
        /// 'fileId' parameter of streaming methods.
        /// 
        /// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
        /// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
        /// be called.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Document ID.</param>
        /// <param name="versionId">Document version ID.</param>
        /// <param name="documentDataId">Document data ID.</param>
        /// <param name="renditionId">Rendition ID.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
        public FileTransactionResultContract StartFileTransactionInfo(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			bool ignoreHashValidation) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
        /// DEPRICATED. USE StartFileTransactionInfoConverted.
        /// 
        /// </summary>
        /// <remarks>
        /// Starts a new converting 'DownloadFile' transaction for the given document ID. The document can be converted
        /// in both page annotation and picture format using
        /// addAnnotations flag and applied watermarks with the addOverlay flag. The version ID may be left empty, in which
        /// case the current version is downloaded.
        /// 
        /// This method returns the ID of a temporary file that belongs to the specified connection. Once the transaction is
        /// no longer required, it is important to release the temporary file by calling 'ReleaseTempFile'.
        /// 
        /// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
        /// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
        /// 'fileId' parameter  of streaming methods.
        /// 
        /// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
        /// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
        /// be called.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Document ID.</param>
        /// <param name="versionId">Document version ID.</param>
        /// <param name="documentDataId">Document data ID.</param>
        /// <param name="renditionId">Rendition ID.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="targetFormat">Specifies target format.</param>
        /// <param name="addAnnotations">Returns document with page annotations if set to 'true'.</param>
        /// <param name="addOverlay">Returns document with watermarks if set to 'true'.</param>
        public string StartFileTransactionConverted(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			string targetFormat,
			bool addAnnotations,
			bool addOverlay) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("targetFormat", targetFormat);
			methodParameter.AddParameter("addAnnotations", addAnnotations);
			methodParameter.AddParameter("addOverlay", addOverlay);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		/// <summary>
        /// Starts a new converting 'DownloadFile' transaction for the given document ID. The document can be converted
        /// in both page annotation and picture format using
        /// addAnnotations flag and applied watermarks with the addOverlay flag. The version ID may be left empty, in which
        /// case the current version is downloaded.
        /// 
        /// This method returns the ID of a temporary file and documentDataId that belongs to the specified connection.
        /// Once the transaction is no longer required, it is important to release the temporary file by calling
        /// 'ReleaseTempFile'.
        /// 
        /// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
        /// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
        /// 'fileId' parameter  of streaming methods.
        /// 
        /// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
        /// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
        /// be called.
        /// </summary>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Document ID.</param>
        /// <param name="versionId">Document version ID.</param>
        /// <param name="documentDataId">Document data ID.</param>
        /// <param name="renditionId">Rendition ID.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="targetFormat">Specifies target format.</param>
        /// <param name="addAnnotations">Returns document with page annotations if set to 'true'.</param>
        /// <param name="addOverlay">Returns document with watermarks if set to 'true'.</param>
        public FileTransactionResultContract StartFileTransactionInfoConverted(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string accessTypeEnum,
			string targetFormat,
			bool addAnnotations,
			bool addOverlay) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("targetFormat", targetFormat);
			methodParameter.AddParameter("addAnnotations", addAnnotations);
			methodParameter.AddParameter("addOverlay", addOverlay);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Uploads a file as base64 string into the Infostore.
		/// 
		/// </summary>
		/// <remarks>
		/// Returns the file ID.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileContentbase64">File base64 content.</param>
		public string UploadFileBase64(
			string connectionId,
			string fileContentbase64) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileContentbase64", fileContentbase64);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		/// <summary>
		/// Returns thumbnail counts for given documents.
		/// 
		/// </summary>
		/// <remarks>
		/// Number of thumbnails.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="documents">Documents to get thumbnail count for.</param>
		public ThumbnailCountsResultContract[] GetThumbnailCounts(
			string connectionId,
			DocumentIdContract[] documents) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documents", documents);
			
			return CallServiceWithAnswer<ThumbnailCountsResultContract[]>(methodParameter);
		}
		/// <summary>
		/// Downloads a file from Infostore as a stream.
		/// 
		/// </summary>
		/// <remarks>
		/// If an additional ContentType is specified, a HTTP-header for download of this type is returned instead of the default values. Otherwise the returned HTTP-header is set to application/octet-stream
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">Id of the tempfile that contains the file to download.</param>
		/// <param name="contentType">Content type for file download.</param>
		/// <param name="name">File download name for HTTP-header target filename.</param>
		public System.IO.Stream GetTempFileNamed(
			string connectionId,
			string fileId,
			string contentType,
			string name) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("contentType", contentType);
			methodParameter.AddParameter("name", name);
			
			return CallServiceWithAnswer<System.IO.Stream>(methodParameter, true);
		}
		/// <summary>
		/// Signs or verifies a temporary file created by 'GetFileFromDocument', 'UploadFileString', 'UploadFileStream'
		/// or 'UploadFileBytes'.
		/// 
		/// </summary>
		/// <remarks>
		/// If the operation fails, the file remains untouched. The input file can be signed repeatedly.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">Id of the tempfile that contains the file to process.</param>
		/// <param name="verifyOptions">Information on the cryptographic credentials to be used for signing/verifying.</param>
		public void VerifyFile(
			string connectionId,
			string fileId,
			VerifyOptionsContract verifyOptions) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("verifyOptions", verifyOptions);
			
			CallServiceRaw("VerifyFile", methodParameter.GetJsonInput());
		}
		/// <summary>
        /// DEPRICATED. USE StartFileTransactionInfoConverted.
        /// Starts a new 'DownloadFile' transaction for the given document ID and attachment Id. The version ID may be
        /// left empty, in which case the current version is downloaded.
        /// </summary>
        /// <remarks>
        /// Attachment id supports both file ids and document data ids.
        /// 
        /// This method returns the ID of a temporary file that belongs to the specified connection. Once the transaction
        /// is no longer required, it is important to release the temporary file by calling 'ReleaseTempFile'.
        /// 
        /// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
        /// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
        /// 'fileId' parameter of streaming methods.
        /// 
        /// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
        /// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
        /// be called.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Document ID.</param>
        /// <param name="versionId">Document version ID.</param>
        /// <param name="documentDataId">Document data ID.</param>
        /// <param name="renditionId">Rendition ID.</param>
        /// <param name="attachmentId">File ID or documentdataid.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
        public FileTransactionResultContract StartFileTransactionAttachment(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string attachmentId,
			string accessTypeEnum,
			bool ignoreHashValidation) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("attachmentId", attachmentId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
        /// Starts a new converting 'DownloadFile' transaction for the given document ID and attachment Id. The document
        /// can be converted in both page annotation and picture format using addAnnotations flag and applied watermarks
        /// with the addOverlay flag. The version ID may be left empty, in which case the current version is downloaded.
        /// </summary>
        /// <remarks>
        /// Attachment id supports both file ids and document data ids.
        /// 
        /// This method returns the ID of a temporary file and documentDataId that belongs to the specified connection.
        /// Once the transaction is no longer required, it is important to release the temporary file by calling
        /// 'ReleaseTempFile'.
        /// 
        /// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
        /// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
        /// 'fileId' parameter of streaming methods.
        /// 
        /// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
        /// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
        /// be called.
        /// </remarks>
        /// <param name="connectionId">Connection ID.</param>
        /// <param name="documentId">Document ID.</param>
        /// <param name="versionId">Document version ID.</param>
        /// <param name="documentDataId">Document data ID.</param>
        /// <param name="renditionId">Rendition ID.</param>
        /// <param name="attachmentId">File ID or documentdataid.</param>
        /// <param name="accessTypeEnum">Document access type.</param>
        /// <param name="targetFormat">Specifies target format.</param>
        /// <param name="addAnnotations">Returns document with page annotations if set to 'true'.</param>
        /// <param name="addOverlay">Returns document with watermarks if set to 'true'.</param>
        public FileTransactionResultContract StartFileTransactionConvertedAttachment(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string attachmentId,
			string accessTypeEnum,
			string targetFormat,
			bool addAnnotations,
			bool addOverlay) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("attachmentId", attachmentId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("targetFormat", targetFormat);
			methodParameter.AddParameter("addAnnotations", addAnnotations);
			methodParameter.AddParameter("addOverlay", addOverlay);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Starts a new 'DownloadAttachment' transaction for the given file ID and attachment Id.
		/// 
		/// </summary>
		/// <remarks>
		/// Attachment id supports both file ids and document data ids. DownloadFile and DownloadAttachment are optimized for TempFile transactions. For all other usage use xxxFileId methods (e.g.: GetFileIdFromDocument(Attachment))
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">Id of the tempfile that contains the file to download.</param>
		/// <param name="attachmentId">File ID or documentdataid.</param>
		public FileTransactionResultContract StartFileTransactionFileAttachment(
			string connectionId,
			string fileId,
			string attachmentId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("attachmentId", attachmentId);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Starts a new converting 'DownloadAttachment' transaction for the given file ID and attachment Id.
		/// 
		/// </summary>
		/// <remarks>
		/// Attachment id supports both file ids and document data ids. DownloadFile and DownloadAttachment are optimized for TempFile transactions. For all other usage use xxxFileId methods (e.g.: GetFileIdFromDocument(Attachment))
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">Id of the tempfile that contains the file to download.</param>
		/// <param name="attachmentId">File ID or documentdataid.</param>
		/// <param name="targetFormat">Specifies target format.</param>
		public FileTransactionResultContract StartFileTransactionFileConvertedAttachment(
			string connectionId,
			string fileId,
			string attachmentId,
			string targetFormat) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("attachmentId", attachmentId);
			methodParameter.AddParameter("targetFormat", targetFormat);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Starts a new 'DownloadFile' transaction for the given document ID and ZIP file Id. The version ID may be left
		/// empty, in which case the current version is downloaded.
		/// 
		/// </summary>
		/// <remarks>
		/// Zip archive supports document data on document and file id on TempFiles.
		/// 
		/// This method returns the ID of a temporary file that belongs to the specified connection. Once the transaction
		/// is no longer required, it is important to release the temporary file by calling 'ReleaseTempFile'.
		/// 
		/// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
		/// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
		/// 'fileId' parameter of streaming methods.
		/// 
		/// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
		/// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
		/// be called.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="documentId">Document ID.</param>
		/// <param name="versionId">Document version ID.</param>
		/// <param name="documentDataId">Document data ID.</param>
		/// <param name="renditionId">Rendition ID.</param>
		/// <param name="zipFileId">Document data ID or Details of file.</param>
		/// <param name="accessTypeEnum">Document access type.</param>
		/// <param name="ignoreHashValidation">Skips hash validation after file download if set to 'true'.</param>
		/// <param name="password">AES password used for zipping, null for no encryption.</param>
		public FileTransactionResultContract StartFileTransactionZIP(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string zipFileId,
			string accessTypeEnum,
			bool ignoreHashValidation,
			string password) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("zipFileId", zipFileId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("ignoreHashValidation", ignoreHashValidation);
			methodParameter.AddParameter("password", password);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Starts a new ConvertingDownloadFile transaction for the given document ID and ZIP file Id. The document can be
		/// converted in both page annotation and picture format using addAnnotations flag and applied watermarks with
		/// the addOverlay flag. The version ID may be left empty, in which case the current version is downloaded.
		/// 
		/// </summary>
		/// <remarks>
		/// Zip archive supports document data on document and file id on TempFiles.
		/// 
		/// This method returns the ID of a temporary file that belongs to the specified connection. Once the transaction
		/// is no longer required, it is important to release the temporary file by calling 'ReleaseTempFile'.
		/// 
		/// Alternatively it is possible to download the transaction's temporary file as stream within 'DownloadTempFile'
		/// or 'GetTempFile'. However, to avoid ambiguity always use distinct variables for the temp file ID and the
		/// 'fileId' parameter of streaming methods.
		/// 
		/// The temp file can also be downloaded within parts using 'DownloadTempFileBytes'. Note that consecutive calls
		/// upload from consecutive parts of the same temporary file and to realease the temp file 'ReleaseTempFile' must
		/// be called.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="documentId">Document ID.</param>
		/// <param name="versionId">Document version ID.</param>
		/// <param name="documentDataId">Document data ID.</param>
		/// <param name="renditionId">Rendition ID.</param>
		/// <param name="zipFileId">Document data ID or Details of file.</param>
		/// <param name="accessTypeEnum">Document access type.</param>
		/// <param name="targetFormat">Specifies target format.</param>
		/// <param name="addAnnotations">Returns document with page annotations if set to 'true'.</param>
		/// <param name="addOverlay">Returns document with watermarks if set to 'true'.</param>
		/// <param name="password">AES password used for zipping, null for no encryption.</param>
		public FileTransactionResultContract StartFileTransactionConvertedZIP(
			string connectionId,
			string documentId,
			string versionId,
			string documentDataId,
			string renditionId,
			string zipFileId,
			string accessTypeEnum,
			string targetFormat,
			bool addAnnotations,
			bool addOverlay,
			string password) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("zipFileId", zipFileId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			methodParameter.AddParameter("targetFormat", targetFormat);
			methodParameter.AddParameter("addAnnotations", addAnnotations);
			methodParameter.AddParameter("addOverlay", addOverlay);
			methodParameter.AddParameter("password", password);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Starts a new 'DownloadFile' transaction for the given file ID and ZIP file Id.
		/// 
		/// </summary>
		/// <remarks>
		/// Zip archive supports document data on document and file id on TempFiles.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">Id of the tempfile that contains the file to download.</param>
		/// <param name="zipFileId">Document data ID or Details of file.</param>
		/// <param name="password">AES password used for zipping, null for no encryption.</param>
		public FileTransactionResultContract StartFileTransactionFileZIP(
			string connectionId,
			string fileId,
			string zipFileId,
			string password) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("zipFileId", zipFileId);
			methodParameter.AddParameter("password", password);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Starts a new ConvertingDownloadFile transaction for the given file ID and ZIP file Id.
		/// 
		/// </summary>
		/// <remarks>
		/// Zip archive supports document data on document and file id on TempFiles.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">Id of the tempfile that contains the file to download.</param>
		/// <param name="zipFileId">Document data ID or Details of file.</param>
		/// <param name="targetFormat">Specifies target format.</param>
		/// <param name="password">AES password used for zipping, null for no encryption.</param>
		public FileTransactionResultContract StartFileTransactionFileConvertedZIP(
			string connectionId,
			string fileId,
			string zipFileId,
			string targetFormat,
			string password) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("zipFileId", zipFileId);
			methodParameter.AddParameter("targetFormat", targetFormat);
			methodParameter.AddParameter("password", password);
			
			return CallServiceWithAnswer<FileTransactionResultContract>(methodParameter);
		}
		/// <summary>
		/// Creates a copy of fileId and returns the result. This is useful for message templates that require distinct
		/// MIME messages for each recipient.
		/// 
		/// </summary>
		/// <remarks>
		/// The caller is responsible for releasing the resulting file using 'ReleaseFile'.
		/// </remarks>
		/// <param name="connectionId">Connection ID.</param>
		/// <param name="fileId">File to copy.</param>
		public string StartFileTransactionCopy(
			string connectionId,
			string fileId) {

			MethodParameter methodParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
			
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("fileId", fileId);
			
			return CallServiceWithAnswer<string>(methodParameter);
		}
		#endregion
    }

}
