/*
 * Client-side proxy for the remote Document interface. Each public method first builds a
 * MethodParameter from its own reflected method. It then adds every argument under a literal name,
 * in declaration order, and sends the result through the ServiceBase helpers. Calls that return
 * data use CallServiceWithAnswer<T>, which gives back the typed result. Calls with no result use
 * CallServiceRaw, passing a literal operation name and the JSON from GetJsonInput. A constructor
 * fixes the only state, the base URL and interfaceName, before any call, so one instance serves
 * every operation below.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;
	using System.Reflection;
	
	/// <summary>
	/// Declares no fields of its own; the base URL and interfaceName that the constructors set are
	/// inherited from ServiceBase.
	/// </summary>
	public class DocumentServiceInf : ServiceBase
	{
		/// <summary>
		/// Uses the one-argument SetBaseURL overload, which leaves any authentication choice to
		/// that overload.
		/// </summary>
		public DocumentServiceInf(String baseURL)
		{
			SetBaseURL(baseURL);
			// All three constructors assign this same literal after SetBaseURL, so the instance
			// ends with the same interfaceName whichever overload runs.
			this.interfaceName = "Document";
		}

		/// <summary>
		/// Forwards windowsAuthentication to the two-argument SetBaseURL overload; otherwise it
		/// matches the one-argument constructor.
		/// </summary>
		public DocumentServiceInf(String baseURL, bool windowsAuthentication)
		{
			SetBaseURL(baseURL, windowsAuthentication);
			this.interfaceName = "Document";
		}

		/// <summary>
		/// Adds useNtlm, which goes with windowsAuthentication to the three-argument SetBaseURL
		/// overload.
		/// </summary>
		public DocumentServiceInf(String baseURL, bool windowsAuthentication, bool useNtlm)
		{
			SetBaseURL(baseURL, windowsAuthentication, useNtlm);
			this.interfaceName = "Document";
		}

		/// <summary>
		/// Fetches one document by id; CallServiceWithAnswer converts the reply to a
		/// DocumentContract.
		/// </summary>
		public DocumentContract GetDocument(String connectionId, String documentId)
		{
			// GetCurrentMethod returns the metadata of GetDocument itself, so the MethodParameter
			// is tied to this method rather than to a hand-typed name; every method below starts
			// the same way.
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			// Keys are string literals that match the C# parameter names; renaming a parameter
			// does not change the key that is sent. No argument is checked here, so null or empty
			// values reach AddParameter as they are.
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			// The type argument decides how the reply is read; here it is a single
			// DocumentContract.
			return CallServiceWithAnswer<DocumentContract>(methodParameter);
		}
		
		/// <summary>
		/// Returns nothing, so it takes the raw path; both flags are sent as given, with no local
		/// check.
		/// </summary>
		public void DeleteDocument(String connectionId, String documentId, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("ignoreRecycleBin", ignoreRecycleBin);
			methodParameter.AddParameter("doNotDeletePhysicalFiles", doNotDeletePhysicalFiles);
			// Unlike the typed path, the raw path names the operation with a literal that repeats
			// this method's own name; renaming the method leaves the literal unchanged.
			CallServiceRaw("DeleteDocument", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Batch form of DeleteDocument: it sends the whole id array in one call and returns the
		/// String[] from the reply; this code does not decide what those strings hold.
		/// </summary>
		public String[] DeleteDocuments(String connectionId, String[] documentIds, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentIds", documentIds);
			methodParameter.AddParameter("ignoreRecycleBin", ignoreRecycleBin);
			methodParameter.AddParameter("doNotDeletePhysicalFiles", doNotDeletePhysicalFiles);
			return CallServiceWithAnswer<String[]>(methodParameter);
		}
		
		/// <summary>
		/// Sends the target store id and both file flags unchanged, and returns the
		/// DocumentContract from the reply.
		/// </summary>
		public DocumentContract MoveDocument(String connectionId, String documentId, String newInfoStoreId, bool doNotDeleteFiles, bool doNotMoveFilesPhysically)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("newInfoStoreId", newInfoStoreId);
			methodParameter.AddParameter("doNotDeleteFiles", doNotDeleteFiles);
			methodParameter.AddParameter("doNotMoveFilesPhysically", doNotMoveFilesPhysically);
			return CallServiceWithAnswer<DocumentContract>(methodParameter);
		}
		
		/// <summary>
		/// Differs from CreateDocument only in passing a DocumentFileParameterContract object where
		/// CreateDocument passes a fileId string; both read the reply as a DocumentContract.
		/// </summary>
		public DocumentContract CreateDocumentComplex(String connectionId, DocumentContract document, DocumentFileParameterContract documentFileParameter, CreateDocumentOptionsContract options)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("document", document);
			methodParameter.AddParameter("documentFileParameter", documentFileParameter);
			methodParameter.AddParameter("options", options);
			return CallServiceWithAnswer<DocumentContract>(methodParameter);
		}
		
		/// <summary>
		/// Pairs with GetAccessLogItems: the count from this call lets a caller choose startIndex
		/// and endIndex for paging.
		/// </summary>
		public int GetAccessLogItemsCount(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			return CallServiceWithAnswer<int>(methodParameter);
		}
		
		/// <summary>
		/// startIndex and endIndex are passed on unchanged; nothing here checks that startIndex is
		/// non-negative or not above endIndex.
		/// </summary>
		public AccessLogItemContract[] GetAccessLogItems(String connectionId, String documentId, int startIndex, int endIndex)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("startIndex", startIndex);
			methodParameter.AddParameter("endIndex", endIndex);
			return CallServiceWithAnswer<AccessLogItemContract[]>(methodParameter);
		}
		
		/// <summary>
		/// The access type travels as a plain string, so this side accepts any value.
		/// </summary>
		public void AddAccessLogEntry(String connectionId, String documentId, String accessTypeEnum)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("accessTypeEnum", accessTypeEnum);
			CallServiceRaw("AddAccessLogEntry", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Count call for the change log, used like GetAccessLogItemsCount before asking for a
		/// range.
		/// </summary>
		public int GetChangeLogItemsCount(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			return CallServiceWithAnswer<int>(methodParameter);
		}
		
		/// <summary>
		/// Same paging shape as GetAccessLogItems, but returns ChangeLogItemContract entries.
		/// </summary>
		public ChangeLogItemContract[] GetChangeLogItems(String connectionId, String documentId, int startIndex, int endIndex)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("startIndex", startIndex);
			methodParameter.AddParameter("endIndex", endIndex);
			return CallServiceWithAnswer<ChangeLogItemContract[]>(methodParameter);
		}
		
		/// <summary>
		/// Count call for the version list, the companion of GetVersionListItems.
		/// </summary>
		public int GetVersionListItemsCount(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			return CallServiceWithAnswer<int>(methodParameter);
		}
		
		/// <summary>
		/// Uses the same startIndex and endIndex paging as the log calls and returns
		/// VersionItemContract entries.
		/// </summary>
		public VersionItemContract[] GetVersionListItems(String connectionId, String documentId, int startIndex, int endIndex)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("startIndex", startIndex);
			methodParameter.AddParameter("endIndex", endIndex);
			return CallServiceWithAnswer<VersionItemContract[]>(methodParameter);
		}
		
		/// <summary>
		/// Reads one version of a document; versionId is sent with documentId, and the result has
		/// the same DocumentContract type as GetDocument.
		/// </summary>
		public DocumentContract GetDocumentVersion(String connectionId, String documentId, String versionId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			return CallServiceWithAnswer<DocumentContract>(methodParameter);
		}
		
		/// <summary>
		/// Removes one version by id; no result is read, so it goes through CallServiceRaw.
		/// </summary>
		public void RemoveDocumentVersion(String connectionId, String documentId, String versionId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			CallServiceRaw("RemoveDocumentVersion", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Returns the full text of the given version as the reply's string;
		/// GetDocumentCurrentFulltext is the form that takes no versionId.
		/// </summary>
		public String GetDocumentFulltext(String connectionId, String documentId, String versionId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			return CallServiceWithAnswer<String>(methodParameter);
		}
		
		/// <summary>
		/// Update counterpart of CreateDocumentComplex: it takes a CheckInParameterContract instead
		/// of creation options and reads the reply as a DocumentContract.
		/// </summary>
		public DocumentContract UpdateDocumentComplex(String connectionId, DocumentContract document, DocumentFileParameterContract documentFileParameter, CheckInParameterContract checkInParameter)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("document", document);
			methodParameter.AddParameter("documentFileParameter", documentFileParameter);
			methodParameter.AddParameter("checkInParameter", checkInParameter);
			return CallServiceWithAnswer<DocumentContract>(methodParameter);
		}
		
		/// <summary>
		/// Reverses CheckOutDocument for a single id; no result is read.
		/// </summary>
		public void UndoCheckOutDocument(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			CallServiceRaw("UndoCheckOutDocument", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Batch undo; unlike the single form, it reads a String[] reply.
		/// </summary>
		public String[] UndoCheckOutDocuments(String connectionId, String[] documentIds)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentIds", documentIds);
			return CallServiceWithAnswer<String[]>(methodParameter);
		}
		
		/// <summary>
		/// Has no batch form in this class; undo goes through UndoCheckOutDocument or
		/// UndoCheckOutDocuments.
		/// </summary>
		public void CheckOutDocument(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			CallServiceRaw("CheckOutDocument", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Returns the links as LinkInfoContract entries; AddLinkToDocument and
		/// DeleteLinkFromDocument change that set.
		/// </summary>
		public LinkInfoContract[] GetDocumentLinks(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			return CallServiceWithAnswer<LinkInfoContract[]>(methodParameter);
		}
		
		/// <summary>
		/// documentId and targetId are sent under separate keys, so swapping the two arguments
		/// swaps the ends of the link.
		/// </summary>
		public void AddLinkToDocument(String connectionId, String documentId, String targetId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("targetId", targetId);
			CallServiceRaw("AddLinkToDocument", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Takes the same pair of ids as AddLinkToDocument and reads no result.
		/// </summary>
		public void DeleteLinkFromDocument(String connectionId, String documentId, String targetId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("targetId", targetId);
			CallServiceRaw("DeleteLinkFromDocument", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Simpler create form that takes a fileId string; CreateDocumentComplex is the form that
		/// takes a file parameter object.
		/// </summary>
		public DocumentContract CreateDocument(String connectionId, DocumentContract document, String fileId, CreateDocumentOptionsContract options)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("document", document);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("options", options);
			return CallServiceWithAnswer<DocumentContract>(methodParameter);
		}
		
		/// <summary>
		/// Update form that takes a fileId string with a CheckInParameterContract, mirroring
		/// UpdateDocumentComplex.
		/// </summary>
		public DocumentContract UpdateDocument(String connectionId, DocumentContract document, String fileId, CheckInParameterContract checkInParameter)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("document", document);
			methodParameter.AddParameter("fileId", fileId);
			methodParameter.AddParameter("checkInParameter", checkInParameter);
			return CallServiceWithAnswer<DocumentContract>(methodParameter);
		}
		
		/// <summary>
		/// Batch read: all ids go out in one call with one options object, and the reply is read as
		/// a DocumentContract array.
		/// </summary>
		public DocumentContract[] GetDocuments(String connectionId, String[] documentIds, GetDocumentOptionsContract options)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentIds", documentIds);
			methodParameter.AddParameter("options", options);
			return CallServiceWithAnswer<DocumentContract[]>(methodParameter);
		}
		
		/// <summary>
		/// Sends the text and both word arrays as given; null arrays are not replaced with empty
		/// ones here.
		/// </summary>
		public void UpdateDocumentFulltext(String connectionId, String documentId, String fulltext, String[] autoSuggestWords, String[] fulltextPropertyWords)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("fulltext", fulltext);
			methodParameter.AddParameter("autoSuggestWords", autoSuggestWords);
			methodParameter.AddParameter("fulltextPropertyWords", fulltextPropertyWords);
			CallServiceRaw("UpdateDocumentFulltext", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Pairs with SetDocumentAnalyzerStatus, but this call sends no status value.
		/// </summary>
		public void RemoveDocumentAnalyzerStatus(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			CallServiceRaw("RemoveDocumentAnalyzerStatus", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// status is a bare int; this code neither checks nor names its allowed values.
		/// </summary>
		public void SetDocumentAnalyzerStatus(String connectionId, String documentId, int status)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("status", status);
			CallServiceRaw("SetDocumentAnalyzerStatus", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// pageCount is tied to a single renditionId, so setting counts for several renditions
		/// takes one call each.
		/// </summary>
		public void SetDocumentPageCount(String connectionId, String documentId, String renditionId, int pageCount)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("pageCount", pageCount);
			CallServiceRaw("SetDocumentPageCount", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Takes only the document id, with no rendition, unlike AddThumbnails.
		/// </summary>
		public void RemoveThumbnails(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			CallServiceRaw("RemoveThumbnails", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Sends all file ids for one rendition in a single request.
		/// </summary>
		public void AddThumbnails(String connectionId, String documentId, String renditionId, String[] fileIds)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("renditionId", renditionId);
			methodParameter.AddParameter("fileIds", fileIds);
			CallServiceRaw("AddThumbnails", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Reads no result from the call, unlike ValidateDocumentSignature, which returns a bool.
		/// </summary>
		public void VerifyDocumentIntegrity(String connectionId, String documentId, String versionId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			CallServiceRaw("VerifyDocumentIntegrity", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Sends five ids and reads the reply as a bool.
		/// </summary>
		public bool ValidateDocumentSignature(String connectionId, String documentId, String versionId, String documentDataId, String renditionId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("versionId", versionId);
			methodParameter.AddParameter("documentDataId", documentDataId);
			methodParameter.AddParameter("renditionId", renditionId);
			return CallServiceWithAnswer<bool>(methodParameter);
		}
		
		/// <summary>
		/// Takes only the document id; no version or rendition narrows the call.
		/// </summary>
		public void RemoveDocumentContent(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			CallServiceRaw("RemoveDocumentContent", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Returns the DocumentShareContract from the reply rather than the object passed in.
		/// </summary>
		public DocumentShareContract CreateDocumentShare(String connectionId, DocumentShareContract documentShare)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentShare", documentShare);
			return CallServiceWithAnswer<DocumentShareContract>(methodParameter);
		}
		
		/// <summary>
		/// The filter is a single string, sent as given.
		/// </summary>
		public DocumentShareContract[] GetDocumentShares(String connectionId, String tempAccessDefinitionFilter)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("tempAccessDefinitionFilter", tempAccessDefinitionFilter);
			return CallServiceWithAnswer<DocumentShareContract[]>(methodParameter);
		}
		
		/// <summary>
		/// Sends only connectionId, so the result depends on that connection alone.
		/// </summary>
		public DocumentShareContract[] GetDocumentSharesForCurrentUser(String connectionId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<DocumentShareContract[]>(methodParameter);
		}
		
		/// <summary>
		/// Deletes a share by its id; no result is read.
		/// </summary>
		public void DeleteDocumentShare(String connectionId, String documentShareId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentShareId", documentShareId);
			CallServiceRaw("DeleteDocumentShare", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Like GetDocumentSharesForCurrentUser, it sends only connectionId.
		/// </summary>
		public DocumentShareContract[] GetDocumentSharesCreatedByCurrentUser(String connectionId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			return CallServiceWithAnswer<DocumentShareContract[]>(methodParameter);
		}
		
		/// <summary>
		/// Same shape as CreateDocumentShare; returns the share from the reply.
		/// </summary>
		public DocumentShareContract UpdateDocumentShare(String connectionId, DocumentShareContract documentShare)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentShare", documentShare);
			return CallServiceWithAnswer<DocumentShareContract>(methodParameter);
		}
		
		/// <summary>
		/// Single-document call that reads no result.
		/// </summary>
		public void RebuildDocumentIndex(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			CallServiceRaw("RebuildDocumentIndex", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Sends the whole user id array in one request; RemoveReadingList takes the same
		/// arguments.
		/// </summary>
		public void AddReadingList(String connectionId, String documentId, String[] userIds)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("userIds", userIds);
			CallServiceRaw("AddReadingList", methodParameter.GetJsonInput());
		}
		
		public void RemoveReadingList(String connectionId, String documentId, String[] userIds)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("userIds", userIds);
			CallServiceRaw("RemoveReadingList", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Takes only the document id and returns nothing.
		/// </summary>
		public void ResetReceiptList(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			CallServiceRaw("ResetReceiptList", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// hasRead is sent as given, so the same call can set the receipt either way.
		/// </summary>
		public void SetReadReceipt(String connectionId, String documentId, bool hasRead)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			methodParameter.AddParameter("hasRead", hasRead);
			CallServiceRaw("SetReadReceipt", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Batch form of AddLinkToDocument: many source ids share one targetId in a single request.
		/// </summary>
		public void AddLinksToDocument(String connectionId, String[] documentIds, String targetId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentIds", documentIds);
			methodParameter.AddParameter("targetId", targetId);
			CallServiceRaw("AddLinksToDocument", methodParameter.GetJsonInput());
		}
		
		/// <summary>
		/// Sends no versionId, unlike GetDocumentFulltext.
		/// </summary>
		public String GetDocumentCurrentFulltext(String connectionId, String documentId)
		{
			MethodParameter methodParameter = new MethodParameter(MethodBase.GetCurrentMethod());
			methodParameter.AddParameter("connectionId", connectionId);
			methodParameter.AddParameter("documentId", documentId);
			return CallServiceWithAnswer<String>(methodParameter);
		}
	}
}
