namespace JalraRex.Priterel5 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FileClient : System.ServiceModel.ClientBase<JalraRex.Priterel5.File>, JalraRex.Priterel5.File {
        
        public FileClient() {
        }
        
        public FileClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FileClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public long MainFileLength(string connectionId, string documentId, string versionId) {
            return base.Channel.MainFileLength(connectionId, documentId, versionId);
        }
        
        public System.Threading.Tasks.Task<long> MainFileLengthAsync(string connectionId, string documentId, string versionId) {
            return base.Channel.MainFileLengthAsync(connectionId, documentId, versionId);
        }
        
        public System.IO.Stream DownloadFile(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, bool ignoreHashValidation) {
            return base.Channel.DownloadFile(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, ignoreHashValidation);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DownloadFileAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, bool ignoreHashValidation) {
            return base.Channel.DownloadFileAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, ignoreHashValidation);
        }
        
        public byte[] DownloadFileBytes(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, long from, int count, bool ignoreHashValidation) {
            return base.Channel.DownloadFileBytes(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, from, count, ignoreHashValidation);
        }
        
        public System.Threading.Tasks.Task<byte[]> DownloadFileBytesAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, long from, int count, bool ignoreHashValidation) {
            return base.Channel.DownloadFileBytesAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, from, count, ignoreHashValidation);
        }
        
        public string UploadFileBytes(string connectionId, string fileId, byte[] bytes, int from) {
            return base.Channel.UploadFileBytes(connectionId, fileId, bytes, from);
        }
        
        public System.Threading.Tasks.Task<string> UploadFileBytesAsync(string connectionId, string fileId, byte[] bytes, int from) {
            return base.Channel.UploadFileBytesAsync(connectionId, fileId, bytes, from);
        }
        
        public System.IO.Stream DownloadSignatureFile(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId) {
            return base.Channel.DownloadSignatureFile(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DownloadSignatureFileAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId) {
            return base.Channel.DownloadSignatureFileAsync(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId);
        }
        
        public byte[] DownloadSignatureFileBytes(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId, int from, int count) {
            return base.Channel.DownloadSignatureFileBytes(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId, from, count);
        }
        
        public System.Threading.Tasks.Task<byte[]> DownloadSignatureFileBytesAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId, int from, int count) {
            return base.Channel.DownloadSignatureFileBytesAsync(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId, from, count);
        }
        
        public System.IO.Stream DownloadSignatureReportFile(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId) {
            return base.Channel.DownloadSignatureReportFile(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DownloadSignatureReportFileAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId) {
            return base.Channel.DownloadSignatureReportFileAsync(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId);
        }
        
        public byte[] DownloadSignatureReportFileBytes(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId, int from, int count) {
            return base.Channel.DownloadSignatureReportFileBytes(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId, from, count);
        }
        
        public System.Threading.Tasks.Task<byte[]> DownloadSignatureReportFileBytesAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string contentProtectionId, int from, int count) {
            return base.Channel.DownloadSignatureReportFileBytesAsync(connectionId, documentId, versionId, documentDataId, renditionId, contentProtectionId, from, count);
        }
        
        public System.IO.Stream DownloadFileConverted(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, JalraRex.Priterel5.ConvertingOptionsContract convertingOptions) {
            return base.Channel.DownloadFileConverted(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, convertingOptions);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DownloadFileConvertedAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, JalraRex.Priterel5.ConvertingOptionsContract convertingOptions) {
            return base.Channel.DownloadFileConvertedAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, convertingOptions);
        }
        
        public byte[] DownloadFileConvertedBytes(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, JalraRex.Priterel5.ConvertingOptionsContract convertingOptions, int from, int count) {
            return base.Channel.DownloadFileConvertedBytes(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, convertingOptions, from, count);
        }
        
        public System.Threading.Tasks.Task<byte[]> DownloadFileConvertedBytesAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, JalraRex.Priterel5.ConvertingOptionsContract convertingOptions, int from, int count) {
            return base.Channel.DownloadFileConvertedBytesAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, convertingOptions, from, count);
        }
        
        public byte[] DownloadThumbnailBytes(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumber) {
            return base.Channel.DownloadThumbnailBytes(connectionId, documentId, documentDataId, renditionId, pageNumber);
        }
        
        public System.Threading.Tasks.Task<byte[]> DownloadThumbnailBytesAsync(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumber) {
            return base.Channel.DownloadThumbnailBytesAsync(connectionId, documentId, documentDataId, renditionId, pageNumber);
        }
        
        public System.IO.Stream DownloadThumbnail(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumber) {
            return base.Channel.DownloadThumbnail(connectionId, documentId, documentDataId, renditionId, pageNumber);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DownloadThumbnailAsync(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumber) {
            return base.Channel.DownloadThumbnailAsync(connectionId, documentId, documentDataId, renditionId, pageNumber);
        }
        
        public System.IO.Stream[] DownloadThumbnails(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumberFrom, int pageNumberTo) {
            return base.Channel.DownloadThumbnails(connectionId, documentId, documentDataId, renditionId, pageNumberFrom, pageNumberTo);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream[]> DownloadThumbnailsAsync(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumberFrom, int pageNumberTo) {
            return base.Channel.DownloadThumbnailsAsync(connectionId, documentId, documentDataId, renditionId, pageNumberFrom, pageNumberTo);
        }
        
        public int GetThumbnailCount(string connectionId, string documentId, string documentDataId, string renditionId) {
            return base.Channel.GetThumbnailCount(connectionId, documentId, documentDataId, renditionId);
        }
        
        public System.Threading.Tasks.Task<int> GetThumbnailCountAsync(string connectionId, string documentId, string documentDataId, string renditionId) {
            return base.Channel.GetThumbnailCountAsync(connectionId, documentId, documentDataId, renditionId);
        }
        
        public void ReleaseFile(string connectionId, string fileId) {
            base.Channel.ReleaseFile(connectionId, fileId);
        }
        
        public System.Threading.Tasks.Task ReleaseFileAsync(string connectionId, string fileId) {
            return base.Channel.ReleaseFileAsync(connectionId, fileId);
        }
        
        public string GetFileFromDocument(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum) {
            return base.Channel.GetFileFromDocument(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum);
        }
        
        public System.Threading.Tasks.Task<string> GetFileFromDocumentAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum) {
            return base.Channel.GetFileFromDocumentAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum);
        }
        
        public JalraRex.Priterel5.DocumentTransformationContract[] GetDocumentTransformation(string connectionId) {
            return base.Channel.GetDocumentTransformation(connectionId);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentTransformationContract[]> GetDocumentTransformationAsync(string connectionId) {
            return base.Channel.GetDocumentTransformationAsync(connectionId);
        }
        
        public JalraRex.Priterel5.DocumentConvertingContract[] GetDocumentConvertingSettings(string connectionId) {
            return base.Channel.GetDocumentConvertingSettings(connectionId);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentConvertingContract[]> GetDocumentConvertingSettingsAsync(string connectionId) {
            return base.Channel.GetDocumentConvertingSettingsAsync(connectionId);
        }
        
        public void SetDocumentConvertingSettings(string connectionId, JalraRex.Priterel5.DocumentConvertingContract[] documentConvertingList) {
            base.Channel.SetDocumentConvertingSettings(connectionId, documentConvertingList);
        }
        
        public System.Threading.Tasks.Task SetDocumentConvertingSettingsAsync(string connectionId, JalraRex.Priterel5.DocumentConvertingContract[] documentConvertingList) {
            return base.Channel.SetDocumentConvertingSettingsAsync(connectionId, documentConvertingList);
        }
        
        public System.IO.Stream GetFile(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, bool ignoreHashValidation, string contentType) {
            return base.Channel.GetFile(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, ignoreHashValidation, contentType);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetFileAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, bool ignoreHashValidation, string contentType) {
            return base.Channel.GetFileAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, ignoreHashValidation, contentType);
        }
        
        public System.IO.Stream GetFileConverted(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, string targetFormat, bool addAnnotatins, bool addOverlay, string contentType) {
            return base.Channel.GetFileConverted(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, targetFormat, addAnnotatins, addOverlay, contentType);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetFileConvertedAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, string targetFormat, bool addAnnotatins, bool addOverlay, string contentType) {
            return base.Channel.GetFileConvertedAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, targetFormat, addAnnotatins, addOverlay, contentType);
        }
        
        public System.IO.Stream GetThumbnail(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumber) {
            return base.Channel.GetThumbnail(connectionId, documentId, documentDataId, renditionId, pageNumber);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetThumbnailAsync(string connectionId, string documentId, string documentDataId, string renditionId, int pageNumber) {
            return base.Channel.GetThumbnailAsync(connectionId, documentId, documentDataId, renditionId, pageNumber);
        }
        
        public byte[] DownloadTempFileBytes(string connectionId, string fileId, long from, int count) {
            return base.Channel.DownloadTempFileBytes(connectionId, fileId, from, count);
        }
        
        public System.Threading.Tasks.Task<byte[]> DownloadTempFileBytesAsync(string connectionId, string fileId, long from, int count) {
            return base.Channel.DownloadTempFileBytesAsync(connectionId, fileId, from, count);
        }
        
        public System.IO.Stream DownloadTempFile(string connectionId, string fileId) {
            return base.Channel.DownloadTempFile(connectionId, fileId);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> DownloadTempFileAsync(string connectionId, string fileId) {
            return base.Channel.DownloadTempFileAsync(connectionId, fileId);
        }
        
        public System.IO.Stream GetTempFile(string connectionId, string fileId, string contentType) {
            return base.Channel.GetTempFile(connectionId, fileId, contentType);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetTempFileAsync(string connectionId, string fileId, string contentType) {
            return base.Channel.GetTempFileAsync(connectionId, fileId, contentType);
        }
        
        public string GetFileIdFromDocument(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, bool ignoreHashValidation) {
            return base.Channel.GetFileIdFromDocument(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, ignoreHashValidation);
        }
        
        public System.Threading.Tasks.Task<string> GetFileIdFromDocumentAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId, string accessTypeEnum, bool ignoreHashValidation) {
            return base.Channel.GetFileIdFromDocumentAsync(connectionId, documentId, versionId, documentDataId, renditionId, accessTypeEnum, ignoreHashValidation);
        }
    }
}
