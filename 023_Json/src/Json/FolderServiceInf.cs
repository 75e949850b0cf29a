/*
 * Sends folder operations through the request helpers inherited from ServiceBase. Every public
 * method builds a MethodParameter from the reflection info of the method that is running, adds its
 * arguments under string keys starting with connectionId, and hands the set to a helper. Methods
 * that return a value call CallServiceWithAnswer typed with that return type and pass its result
 * straight back. Void methods call CallServiceRaw with their own name as a literal, plus the JSON
 * from GetJsonInput. No argument is checked here, so nulls and empty arrays reach AddParameter as
 * given.
 */
using System.Reflection;

namespace Com.Priterel.InfoShareService.Json
{
    /// <summary>
    /// Declares no fields of its own; the state it depends on is whatever SetBaseURL and the
    /// inherited interfaceName field hold on ServiceBase.
    /// </summary>
    public class FolderServiceInf: ServiceBase
    {
        /// <summary>
        /// SetBaseURL runs first and interfaceName is assigned only afterwards, so during the base
        /// call the field does not yet hold "Folder".
        /// </summary>
        public FolderServiceInf(string baseURL)
        {
	        SetBaseURL(baseURL);
	        this.interfaceName = "Folder";
        }

        /// <summary>
        /// Differs from the single-argument constructor only by handing windowsAuthentication to
        /// the matching SetBaseURL overload.
        /// </summary>
        public FolderServiceInf(string baseURL, bool windowsAuthentication)
        {
	        SetBaseURL(baseURL, windowsAuthentication);
	        this.interfaceName = "Folder";
        }

        /// <summary>
        /// Adds useNtlm to the SetBaseURL call; all three constructors end with the same
        /// interfaceName assignment, so a new overload should keep that line.
        /// </summary>
        public FolderServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
        {
	        SetBaseURL(baseURL, windowsAuthentication, useNtlm);
	        this.interfaceName = "Folder";
        }

        // Methods

        public FolderContract GetFolder(string connectionId,FolderPathContract folderPath)
        {
	        // GetCurrentMethod returns the MethodBase of GetFolder itself, so MethodParameter
	        // receives this method's identity rather than a name string.
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			// connectionId is added first here, as in every method of this class; the key strings
			// are literal copies of the parameter names, so renaming a parameter leaves the keys
			// unchanged.
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);

	        // The type argument matches the declared return type, and the helper's answer is
	        // returned without any null check.
	        return CallServiceWithAnswer<FolderContract>(parameters);
        }

        /// <summary>
        /// Sends a whole FolderContract under the key folder and returns whatever FolderContract
        /// CallServiceWithAnswer produces.
        /// </summary>
        public FolderContract CreateFolder(string connectionId,FolderContract folder)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folder", folder);

	        return CallServiceWithAnswer<FolderContract>(parameters);
        }

        /// <summary>
        /// Nothing is read back here, so the void CallServiceRaw path is used instead of
        /// CallServiceWithAnswer.
        /// </summary>
        public void DeleteFolder(string connectionId,FolderPathContract folderPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);

	        // The literal "DeleteFolder" duplicates the method name; renaming the method means
	        // changing this string by hand, while the MethodBase given to MethodParameter follows
	        // the rename on its own.
	        CallServiceRaw("DeleteFolder", parameters.GetJsonInput());
        }

        /// <summary>
        /// Mirrors CreateFolder with the same key and answer type; only the MethodBase obtained by
        /// reflection differs between the two.
        /// </summary>
        public FolderContract UpdateFolder(string connectionId,FolderContract folder)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folder", folder);

	        return CallServiceWithAnswer<FolderContract>(parameters);
        }

        /// <summary>
        /// Four values are added in signature order, and setAsMasterConfiguration is passed as a
        /// bool rather than as text.
        /// </summary>
        public void SetFolderColumnConfiguration(string connectionId,FolderPathContract folderPath,ColumnConfigurationContract columnConfiguration,bool setAsMasterConfiguration)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("columnConfiguration", columnConfiguration);
			parameters.AddParameter("setAsMasterConfiguration", setAsMasterConfiguration);

	        CallServiceRaw("SetFolderColumnConfiguration", parameters.GetJsonInput());
        }

        /// <summary>
        /// Sends the same two keys as ResetFolderColumnConfigurationForAllUsers; the two requests
        /// differ only in the method identity and the name literal.
        /// </summary>
        public void ResetFolderColumnConfiguration(string connectionId,FolderPathContract folderPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);

	        CallServiceRaw("ResetFolderColumnConfiguration", parameters.GetJsonInput());
        }

        /// <summary>
        /// Same as ResetFolderColumnConfiguration plus a userId string, which is passed through
        /// even when it is null or empty.
        /// </summary>
        public void ResetFolderColumnConfigurationForUserId(string connectionId,FolderPathContract folderPath,string userId)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("userId", userId);

	        CallServiceRaw("ResetFolderColumnConfigurationForUserId", parameters.GetJsonInput());
        }

        public void ResetFolderColumnConfigurationForAllUsers(string connectionId,FolderPathContract folderPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);

	        CallServiceRaw("ResetFolderColumnConfigurationForAllUsers", parameters.GetJsonInput());
        }

        /// <summary>
        /// Only connectionId is added, so the parameter set holds a single entry.
        /// </summary>
        public void ResetAllFolderColumnConfigurations(string connectionId)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);

	        CallServiceRaw("ResetAllFolderColumnConfigurations", parameters.GetJsonInput());
        }

        /// <summary>
        /// Uses the same keys as GetFolder and also returns one FolderContract rather than an
        /// array.
        /// </summary>
        public FolderContract GetSubFolders(string connectionId,FolderPathContract folderPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);

	        return CallServiceWithAnswer<FolderContract>(parameters);
        }

        /// <summary>
        /// Uses the same keys as GetFolder but types the answer as SearchFolderContract.
        /// </summary>
        public SearchFolderContract GetSearchFolder(string connectionId,FolderPathContract folderPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);

	        return CallServiceWithAnswer<SearchFolderContract>(parameters);
        }

        /// <summary>
        /// CreateSearchFolder and UpdateSearchFolder both send the key searchFolder and differ only
        /// in method identity.
        /// </summary>
        public SearchFolderContract CreateSearchFolder(string connectionId,SearchFolderContract searchFolder)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("searchFolder", searchFolder);

	        return CallServiceWithAnswer<SearchFolderContract>(parameters);
        }

        public SearchFolderContract UpdateSearchFolder(string connectionId,SearchFolderContract searchFolder)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("searchFolder", searchFolder);

	        return CallServiceWithAnswer<SearchFolderContract>(parameters);
        }

        /// <summary>
        /// Only connectionId is sent, so no argument here picks the search folder that comes back.
        /// </summary>
        public SearchFolderContract GetDefaultSearchFolder(string connectionId)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);

	        return CallServiceWithAnswer<SearchFolderContract>(parameters);
        }

        public SearchFolderContract UpdateDefaultSearchFolder(string connectionId,SearchFolderContract searchFolder)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("searchFolder", searchFolder);

	        return CallServiceWithAnswer<SearchFolderContract>(parameters);
        }

        /// <summary>
        /// The source and target paths follow connectionId in that order; the answer is a
        /// FolderPathContract, not a folder.
        /// </summary>
        public FolderPathContract MoveFolderElement(string connectionId,FolderPathContract sourceFolderElementPath,FolderPathContract targetFolderPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("sourceFolderElementPath", sourceFolderElementPath);
			parameters.AddParameter("targetFolderPath", targetFolderPath);

	        return CallServiceWithAnswer<FolderPathContract>(parameters);
        }

        /// <summary>
        /// newName is a StringGlobalContract rather than a plain string, and it is added last.
        /// </summary>
        public void RenameFolderElement(string connectionId,FolderPathContract folderElementPath,StringGlobalContract newName)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderElementPath", folderElementPath);
			parameters.AddParameter("newName", newName);

	        CallServiceRaw("RenameFolderElement", parameters.GetJsonInput());
        }

        /// <summary>
        /// Singular form: one path goes under folderElementPath, whereas RemoveElementsFromFolder
        /// uses the plural key folderElementPaths.
        /// </summary>
        public void RemoveElementFromFolder(string connectionId,FolderPathContract folderElementPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderElementPath", folderElementPath);

	        CallServiceRaw("RemoveElementFromFolder", parameters.GetJsonInput());
        }

        /// <summary>
        /// The array is added as a single value under one key; an empty or null array is forwarded
        /// unchanged.
        /// </summary>
        public void RemoveElementsFromFolder(string connectionId,FolderPathContract[] folderElementPaths)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderElementPaths", folderElementPaths);

	        CallServiceRaw("RemoveElementsFromFolder", parameters.GetJsonInput());
        }

        /// <summary>
        /// Returns the single string from the helper; AddFolderElementDocuments is the array form,
        /// taking and returning string arrays.
        /// </summary>
        public string AddFolderElementDocument(string connectionId,FolderPathContract folderPath,string documentId)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("documentId", documentId);

	        return CallServiceWithAnswer<string>(parameters);
        }

        /// <summary>
        /// The string[] answer is returned as received; its length is not compared with documentIds
        /// here.
        /// </summary>
        public string[] AddFolderElementDocuments(string connectionId,FolderPathContract folderPath,string[] documentIds)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("documentIds", documentIds);

	        return CallServiceWithAnswer<string[]>(parameters);
        }

        /// <summary>
        /// Process counterpart of AddFolderElementDocument, with processId as the key and a single
        /// string as the answer.
        /// </summary>
        public string AddFolderElementProcess(string connectionId,FolderPathContract folderPath,string processId)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("processId", processId);

	        return CallServiceWithAnswer<string>(parameters);
        }

        /// <summary>
        /// Array form for processes; as with documents, the returned array is passed back without
        /// checks.
        /// </summary>
        public string[] AddFolderElementProcesses(string connectionId,FolderPathContract folderPath,string[] processIds)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("processIds", processIds);

	        return CallServiceWithAnswer<string[]>(parameters);
        }

        /// <summary>
        /// searchOptions is added whole, and the FolderPathContract[] answer is returned without a
        /// null or length check.
        /// </summary>
        public FolderPathContract[] FindFolders(string connectionId,FolderSearchOptionContract searchOptions)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("searchOptions", searchOptions);

	        return CallServiceWithAnswer<FolderPathContract[]>(parameters);
        }

        /// <summary>
        /// Sends the same two keys as DeleteFolder; only the method identity and the literal name
        /// differ.
        /// </summary>
        public void DeleteSearchFolder(string connectionId,FolderPathContract folderPath)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);

	        CallServiceRaw("DeleteSearchFolder", parameters.GetJsonInput());
        }

        /// <summary>
        /// The removal methods for documents and processes use the same keys as the matching Add
        /// methods but return nothing, so they go through CallServiceRaw.
        /// </summary>
        public void RemoveFolderElementDocument(string connectionId,FolderPathContract folderPath,string documentId)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("documentId", documentId);

	        CallServiceRaw("RemoveFolderElementDocument", parameters.GetJsonInput());
        }

        /// <summary>
        /// For example, a call with documentIds of length 3 still adds just three entries:
        /// connectionId, folderPath and the whole array.
        /// </summary>
        public void RemoveFolderElementDocuments(string connectionId,FolderPathContract folderPath,string[] documentIds)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("documentIds", documentIds);

	        CallServiceRaw("RemoveFolderElementDocuments", parameters.GetJsonInput());
        }

        public void RemoveFolderElementProcess(string connectionId,FolderPathContract folderPath,string processId)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("processId", processId);

	        CallServiceRaw("RemoveFolderElementProcess", parameters.GetJsonInput());
        }

        /// <summary>
        /// The literal must stay equal to RemoveFolderElementProcesses, just as in every other void
        /// method here.
        /// </summary>
        public void RemoveFolderElementProcesses(string connectionId,FolderPathContract folderPath,string[] processIds)
        {
	        var parameters = new MethodParameter(MethodInfo.GetCurrentMethod());
			parameters.AddParameter("connectionId", connectionId);
			parameters.AddParameter("folderPath", folderPath);
			parameters.AddParameter("processIds", processIds);

	        CallServiceRaw("RemoveFolderElementProcesses", parameters.GetJsonInput());
        }
    }
}
