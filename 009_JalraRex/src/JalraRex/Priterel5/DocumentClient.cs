namespace JalraRex.Priterel5
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DocumentClient : System.ServiceModel.ClientBase<JalraRex.Priterel5.Document>, JalraRex.Priterel5.Document
    {
        
        public DocumentClient() : 
                base()
        {
        }

        public DocumentClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public DocumentClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public DocumentClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public DocumentClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public JalraRex.Priterel5.DocumentContract GetDocument(string connectionId, string documentId)
        {
            return base.Channel.GetDocument(connectionId, documentId);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract> GetDocumentAsync(string connectionId, string documentId)
        {
            return base.Channel.GetDocumentAsync(connectionId, documentId);
        }
        
        public void DeleteDocument(string connectionId, string documentId, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles)
        {
            base.Channel.DeleteDocument(connectionId, documentId, ignoreRecycleBin, doNotDeletePhysicalFiles);
        }

        public System.Threading.Tasks.Task DeleteDocumentAsync(string connectionId, string documentId, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles)
        {
            return base.Channel.DeleteDocumentAsync(connectionId, documentId, ignoreRecycleBin, doNotDeletePhysicalFiles);
        }
        
        public string[] DeleteDocuments(string connectionId, string[] documentIds, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles)
        {
            return base.Channel.DeleteDocuments(connectionId, documentIds, ignoreRecycleBin, doNotDeletePhysicalFiles);
        }

        public System.Threading.Tasks.Task<string[]> DeleteDocumentsAsync(string connectionId, string[] documentIds, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles)
        {
            return base.Channel.DeleteDocumentsAsync(connectionId, documentIds, ignoreRecycleBin, doNotDeletePhysicalFiles);
        }
        
        public JalraRex.Priterel5.DocumentContract MoveDocument(string connectionId, string documentId, string newInfoStoreId, bool doNotDeleteFiles, bool doNotMoveFilesPhysically)
        {
            return base.Channel.MoveDocument(connectionId, documentId, newInfoStoreId, doNotDeleteFiles, doNotMoveFilesPhysically);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract> MoveDocumentAsync(string connectionId, string documentId, string newInfoStoreId, bool doNotDeleteFiles, bool doNotMoveFilesPhysically)
        {
            return base.Channel.MoveDocumentAsync(connectionId, documentId, newInfoStoreId, doNotDeleteFiles, doNotMoveFilesPhysically);
        }
        
        public JalraRex.Priterel5.DocumentContract CreateDocumentComplex(string connectionId, JalraRex.Priterel5.DocumentContract document, JalraRex.Priterel5.DocumentFileParameterContract documentFileParameter, JalraRex.Priterel5.CreateDocumentOptionsContract options)
        {
            return base.Channel.CreateDocumentComplex(connectionId, document, documentFileParameter, options);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract> CreateDocumentComplexAsync(string connectionId, JalraRex.Priterel5.DocumentContract document, JalraRex.Priterel5.DocumentFileParameterContract documentFileParameter, JalraRex.Priterel5.CreateDocumentOptionsContract options)
        {
            return base.Channel.CreateDocumentComplexAsync(connectionId, document, documentFileParameter, options);
        }
        
        public int GetAccessLogItemsCount(string connectionId, string documentId)
        {
            return base.Channel.GetAccessLogItemsCount(connectionId, documentId);
        }

        public System.Threading.Tasks.Task<int> GetAccessLogItemsCountAsync(string connectionId, string documentId)
        {
            return base.Channel.GetAccessLogItemsCountAsync(connectionId, documentId);
        }
        
        public JalraRex.Priterel5.AccessLogItemContract[] GetAccessLogItems(string connectionId, string documentId, int startIndex, int endIndex)
        {
            return base.Channel.GetAccessLogItems(connectionId, documentId, startIndex, endIndex);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.AccessLogItemContract[]> GetAccessLogItemsAsync(string connectionId, string documentId, int startIndex, int endIndex)
        {
            return base.Channel.GetAccessLogItemsAsync(connectionId, documentId, startIndex, endIndex);
        }
        
        public void AddAccessLogEntry(string connectionId, string documentId, string accessTypeEnum)
        {
            base.Channel.AddAccessLogEntry(connectionId, documentId, accessTypeEnum);
        }

        public System.Threading.Tasks.Task AddAccessLogEntryAsync(string connectionId, string documentId, string accessTypeEnum)
        {
            return base.Channel.AddAccessLogEntryAsync(connectionId, documentId, accessTypeEnum);
        }
        
        public int GetChangeLogItemsCount(string connectionId, string documentId)
        {
            return base.Channel.GetChangeLogItemsCount(connectionId, documentId);
        }

        public System.Threading.Tasks.Task<int> GetChangeLogItemsCountAsync(string connectionId, string documentId)
        {
            return base.Channel.GetChangeLogItemsCountAsync(connectionId, documentId);
        }
        
        public JalraRex.Priterel5.ChangeLogItemContract[] GetChangeLogItems(string connectionId, string documentId, int startIndex, int endIndex)
        {
            return base.Channel.GetChangeLogItems(connectionId, documentId, startIndex, endIndex);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.ChangeLogItemContract[]> GetChangeLogItemsAsync(string connectionId, string documentId, int startIndex, int endIndex)
        {
            return base.Channel.GetChangeLogItemsAsync(connectionId, documentId, startIndex, endIndex);
        }
        
        public int GetVersionListItemsCount(string connectionId, string documentId)
        {
            return base.Channel.GetVersionListItemsCount(connectionId, documentId);
        }

        public System.Threading.Tasks.Task<int> GetVersionListItemsCountAsync(string connectionId, string documentId)
        {
            return base.Channel.GetVersionListItemsCountAsync(connectionId, documentId);
        }
        
        public JalraRex.Priterel5.VersionItemContract[] GetVersionListItems(string connectionId, string documentId, int startIndex, int endIndex)
        {
            return base.Channel.GetVersionListItems(connectionId, documentId, startIndex, endIndex);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.VersionItemContract[]> GetVersionListItemsAsync(string connectionId, string documentId, int startIndex, int endIndex)
        {
            return base.Channel.GetVersionListItemsAsync(connectionId, documentId, startIndex, endIndex);
        }
        
        public JalraRex.Priterel5.DocumentContract GetDocumentVersion(string connectionId, string documentId, string versionId)
        {
            return base.Channel.GetDocumentVersion(connectionId, documentId, versionId);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract> GetDocumentVersionAsync(string connectionId, string documentId, string versionId)
        {
            return base.Channel.GetDocumentVersionAsync(connectionId, documentId, versionId);
        }
        
        public void RemoveDocumentVersion(string connectionId, string documentId, string versionId)
        {
            base.Channel.RemoveDocumentVersion(connectionId, documentId, versionId);
        }

        public System.Threading.Tasks.Task RemoveDocumentVersionAsync(string connectionId, string documentId, string versionId)
        {
            return base.Channel.RemoveDocumentVersionAsync(connectionId, documentId, versionId);
        }
        
        public string GetDocumentFulltext(string connectionId, string documentId, string versionId)
        {
            return base.Channel.GetDocumentFulltext(connectionId, documentId, versionId);
        }

        public System.Threading.Tasks.Task<string> GetDocumentFulltextAsync(string connectionId, string documentId, string versionId)
        {
            return base.Channel.GetDocumentFulltextAsync(connectionId, documentId, versionId);
        }
        
        public JalraRex.Priterel5.DocumentContract UpdateDocumentComplex(string connectionId, JalraRex.Priterel5.DocumentContract document, JalraRex.Priterel5.DocumentFileParameterContract documentFileParameter, JalraRex.Priterel5.CheckInParameterContract checkInParameter)
        {
            return base.Channel.UpdateDocumentComplex(connectionId, document, documentFileParameter, checkInParameter);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract> UpdateDocumentComplexAsync(string connectionId, JalraRex.Priterel5.DocumentContract document, JalraRex.Priterel5.DocumentFileParameterContract documentFileParameter, JalraRex.Priterel5.CheckInParameterContract checkInParameter)
        {
            return base.Channel.UpdateDocumentComplexAsync(connectionId, document, documentFileParameter, checkInParameter);
        }
        
        public void UndoCheckOutDocument(string connectionId, string documentId)
        {
            base.Channel.UndoCheckOutDocument(connectionId, documentId);
        }

        public System.Threading.Tasks.Task UndoCheckOutDocumentAsync(string connectionId, string documentId)
        {
            return base.Channel.UndoCheckOutDocumentAsync(connectionId, documentId);
        }
        
        public void CheckOutDocument(string connectionId, string documentId)
        {
            base.Channel.CheckOutDocument(connectionId, documentId);
        }

        public System.Threading.Tasks.Task CheckOutDocumentAsync(string connectionId, string documentId)
        {
            return base.Channel.CheckOutDocumentAsync(connectionId, documentId);
        }
        
        public JalraRex.Priterel5.LinkInfoContract[] GetDocumentLinks(string connectionId, string documentId)
        {
            return base.Channel.GetDocumentLinks(connectionId, documentId);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.LinkInfoContract[]> GetDocumentLinksAsync(string connectionId, string documentId)
        {
            return base.Channel.GetDocumentLinksAsync(connectionId, documentId);
        }
        
        public void AddLinkToDocument(string connectionId, string documentId, string targetId)
        {
            base.Channel.AddLinkToDocument(connectionId, documentId, targetId);
        }

        public System.Threading.Tasks.Task AddLinkToDocumentAsync(string connectionId, string documentId, string targetId)
        {
            return base.Channel.AddLinkToDocumentAsync(connectionId, documentId, targetId);
        }
        
        public void DeleteLinkFromDocument(string connectionId, string documentId, string targetId)
        {
            base.Channel.DeleteLinkFromDocument(connectionId, documentId, targetId);
        }

        public System.Threading.Tasks.Task DeleteLinkFromDocumentAsync(string connectionId, string documentId, string targetId)
        {
            return base.Channel.DeleteLinkFromDocumentAsync(connectionId, documentId, targetId);
        }
        
        public JalraRex.Priterel5.DocumentContract CreateDocument(string connectionId, JalraRex.Priterel5.DocumentContract document, string fileId, JalraRex.Priterel5.CreateDocumentOptionsContract options)
        {
            return base.Channel.CreateDocument(connectionId, document, fileId, options);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract> CreateDocumentAsync(string connectionId, JalraRex.Priterel5.DocumentContract document, string fileId, JalraRex.Priterel5.CreateDocumentOptionsContract options)
        {
            return base.Channel.CreateDocumentAsync(connectionId, document, fileId, options);
        }
        
        public JalraRex.Priterel5.DocumentContract UpdateDocument(string connectionId, JalraRex.Priterel5.DocumentContract document, string fileId, JalraRex.Priterel5.CheckInParameterContract checkInParameter)
        {
            return base.Channel.UpdateDocument(connectionId, document, fileId, checkInParameter);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract> UpdateDocumentAsync(string connectionId, JalraRex.Priterel5.DocumentContract document, string fileId, JalraRex.Priterel5.CheckInParameterContract checkInParameter)
        {
            return base.Channel.UpdateDocumentAsync(connectionId, document, fileId, checkInParameter);
        }
        
        public JalraRex.Priterel5.DocumentContract[] GetDocuments(string connectionId, string[] documentIds)
        {
            return base.Channel.GetDocuments(connectionId, documentIds);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentContract[]> GetDocumentsAsync(string connectionId, string[] documentIds)
        {
            return base.Channel.GetDocumentsAsync(connectionId, documentIds);
        }
        
        public void UpdateDocumentFulltext(string connectionId, string documentId, string fulltext, string[] autoSuggestWords, string[] fulltextPropertyWords)
        {
            base.Channel.UpdateDocumentFulltext(connectionId, documentId, fulltext, autoSuggestWords, fulltextPropertyWords);
        }

        public System.Threading.Tasks.Task UpdateDocumentFulltextAsync(string connectionId, string documentId, string fulltext, string[] autoSuggestWords, string[] fulltextPropertyWords)
        {
            return base.Channel.UpdateDocumentFulltextAsync(connectionId, documentId, fulltext, autoSuggestWords, fulltextPropertyWords);
        }
        
        public void RemoveDocumentAnalyzerStatus(string connectionId, string documentId)
        {
            base.Channel.RemoveDocumentAnalyzerStatus(connectionId, documentId);
        }

        public System.Threading.Tasks.Task RemoveDocumentAnalyzerStatusAsync(string connectionId, string documentId)
        {
            return base.Channel.RemoveDocumentAnalyzerStatusAsync(connectionId, documentId);
        }
        
        public void SetDocumentAnalyzerStatus(string connectionId, string documentId, int status)
        {
            base.Channel.SetDocumentAnalyzerStatus(connectionId, documentId, status);
        }

        public System.Threading.Tasks.Task SetDocumentAnalyzerStatusAsync(string connectionId, string documentId, int status)
        {
            return base.Channel.SetDocumentAnalyzerStatusAsync(connectionId, documentId, status);
        }
        
        public void SetDocumentPageCount(string connectionId, string documentId, string renditionId, int pageCount)
        {
            base.Channel.SetDocumentPageCount(connectionId, documentId, renditionId, pageCount);
        }

        public System.Threading.Tasks.Task SetDocumentPageCountAsync(string connectionId, string documentId, string renditionId, int pageCount)
        {
            return base.Channel.SetDocumentPageCountAsync(connectionId, documentId, renditionId, pageCount);
        }
        
        public void RemoveThumbnails(string connectionId, string documentId)
        {
            base.Channel.RemoveThumbnails(connectionId, documentId);
        }

        public System.Threading.Tasks.Task RemoveThumbnailsAsync(string connectionId, string documentId)
        {
            return base.Channel.RemoveThumbnailsAsync(connectionId, documentId);
        }
        
        public void AddThumbnails(string connectionId, string documentId, string renditionId, string[] fileIds)
        {
            base.Channel.AddThumbnails(connectionId, documentId, renditionId, fileIds);
        }

        public System.Threading.Tasks.Task AddThumbnailsAsync(string connectionId, string documentId, string renditionId, string[] fileIds)
        {
            return base.Channel.AddThumbnailsAsync(connectionId, documentId, renditionId, fileIds);
        }
        
        public void VerifyDocumentIntegrity(string connectionId, string documentId, string versionId)
        {
            base.Channel.VerifyDocumentIntegrity(connectionId, documentId, versionId);
        }

        public System.Threading.Tasks.Task VerifyDocumentIntegrityAsync(string connectionId, string documentId, string versionId)
        {
            return base.Channel.VerifyDocumentIntegrityAsync(connectionId, documentId, versionId);
        }
        
        public bool ValidateDocumentSignature(string connectionId, string documentId, string versionId, string documentDataId, string renditionId)
        {
            return base.Channel.ValidateDocumentSignature(connectionId, documentId, versionId, documentDataId, renditionId);
        }

        public System.Threading.Tasks.Task<bool> ValidateDocumentSignatureAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId)
        {
            return base.Channel.ValidateDocumentSignatureAsync(connectionId, documentId, versionId, documentDataId, renditionId);
        }
        
        public void RemoveDocumentContent(string connectionId, string documentId)
        {
            base.Channel.RemoveDocumentContent(connectionId, documentId);
        }

        public System.Threading.Tasks.Task RemoveDocumentContentAsync(string connectionId, string documentId)
        {
            return base.Channel.RemoveDocumentContentAsync(connectionId, documentId);
        }
        
        public JalraRex.Priterel5.DocumentShareContract CreateDocumentShare(string connectionId, JalraRex.Priterel5.DocumentShareContract documentShare)
        {
            return base.Channel.CreateDocumentShare(connectionId, documentShare);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentShareContract> CreateDocumentShareAsync(string connectionId, JalraRex.Priterel5.DocumentShareContract documentShare)
        {
            return base.Channel.CreateDocumentShareAsync(connectionId, documentShare);
        }
        
        public JalraRex.Priterel5.DocumentShareContract[] GetDocumentShares(string connectionId, string tempAccessDefinitionFilter)
        {
            return base.Channel.GetDocumentShares(connectionId, tempAccessDefinitionFilter);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentShareContract[]> GetDocumentSharesAsync(string connectionId, string tempAccessDefinitionFilter)
        {
            return base.Channel.GetDocumentSharesAsync(connectionId, tempAccessDefinitionFilter);
        }
        
        public JalraRex.Priterel5.DocumentShareContract[] GetDocumentSharesForCurrentUser(string connectionId)
        {
            return base.Channel.GetDocumentSharesForCurrentUser(connectionId);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentShareContract[]> GetDocumentSharesForCurrentUserAsync(string connectionId)
        {
            return base.Channel.GetDocumentSharesForCurrentUserAsync(connectionId);
        }
        
        public void DeleteDocumentShare(string connectionId, string documentShareId)
        {
            base.Channel.DeleteDocumentShare(connectionId, documentShareId);
        }

        public System.Threading.Tasks.Task DeleteDocumentShareAsync(string connectionId, string documentShareId)
        {
            return base.Channel.DeleteDocumentShareAsync(connectionId, documentShareId);
        }
        
        public JalraRex.Priterel5.DocumentShareContract[] GetDocumentSharesCreatedByCurrentUser(string connectionId)
        {
            return base.Channel.GetDocumentSharesCreatedByCurrentUser(connectionId);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentShareContract[]> GetDocumentSharesCreatedByCurrentUserAsync(string connectionId)
        {
            return base.Channel.GetDocumentSharesCreatedByCurrentUserAsync(connectionId);
        }
        
        public JalraRex.Priterel5.DocumentShareContract UpdateDocumentShare(string connectionId, JalraRex.Priterel5.DocumentShareContract documentShare)
        {
            return base.Channel.UpdateDocumentShare(connectionId, documentShare);
        }

        public System.Threading.Tasks.Task<JalraRex.Priterel5.DocumentShareContract> UpdateDocumentShareAsync(string connectionId, JalraRex.Priterel5.DocumentShareContract documentShare)
        {
            return base.Channel.UpdateDocumentShareAsync(connectionId, documentShare);
        }
        
        public void RebuildDocumentIndex(string connectionId, string documentId)
        {
            base.Channel.RebuildDocumentIndex(connectionId, documentId);
        }

        public System.Threading.Tasks.Task RebuildDocumentIndexAsync(string connectionId, string documentId)
        {
            return base.Channel.RebuildDocumentIndexAsync(connectionId, documentId);
        }
        
        public void AddReadingList(string connectionId, string documentId, string[] userIds)
        {
            base.Channel.AddReadingList(connectionId, documentId, userIds);
        }

        public System.Threading.Tasks.Task AddReadingListAsync(string connectionId, string documentId, string[] userIds)
        {
            return base.Channel.AddReadingListAsync(connectionId, documentId, userIds);
        }
        
        public void RemoveReadingList(string connectionId, string documentId, string[] userIds)
        {
            base.Channel.RemoveReadingList(connectionId, documentId, userIds);
        }

        public System.Threading.Tasks.Task RemoveReadingListAsync(string connectionId, string documentId, string[] userIds)
        {
            return base.Channel.RemoveReadingListAsync(connectionId, documentId, userIds);
        }
        
        public void ResetReceiptList(string connectionId, string documentId)
        {
            base.Channel.ResetReceiptList(connectionId, documentId);
        }

        public System.Threading.Tasks.Task ResetReceiptListAsync(string connectionId, string documentId)
        {
            return base.Channel.ResetReceiptListAsync(connectionId, documentId);
        }
        
        public void SetReadReceipt(string connectionId, string documentId, bool hasRead)
        {
            base.Channel.SetReadReceipt(connectionId, documentId, hasRead);
        }

        public System.Threading.Tasks.Task SetReadReceiptAsync(string connectionId, string documentId, bool hasRead)
        {
            return base.Channel.SetReadReceiptAsync(connectionId, documentId, hasRead);
        }
    }
}
