using Com.Priterel.InfoShareService.Json;
using System.Reflection;

namespace Com.Priterel.InfoShareService.Json
{
    public class ProcessServiceInf : ServiceBase
    {
        public ProcessServiceInf(string baseURL)
        {
            SetBaseURL(baseURL);
            interfaceName = "Process";
        }

        public ProcessServiceInf(string baseURL, bool windowsAuthentication)
        {
            SetBaseURL(baseURL, windowsAuthentication);
            interfaceName = "Process";
        }

        public ProcessServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
        {
            SetBaseURL(baseURL, windowsAuthentication, useNtlm);
            interfaceName = "Process";
        }

        /// <summary>
        ///  Gets a process. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID.</param>
        /// <returns>The process.</returns>
        public ProcessContract GetProcess(string connectionId, string processId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);

            var result = CallServiceWithAnswer<ProcessContract>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Retrieves one or more processes from the server. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processIds">The IDs of the processes to be retrieved.</param>
        /// <returns>The processes.</returns>
        public ProcessContract[] GetProcesses(string connectionId, string[] processIds)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processIds", processIds);

            var result = CallServiceWithAnswer<ProcessContract[]>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Deletes the specified process 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of the process to delete.</param>
        public void DeleteProcess(string connectionId, string processId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);

            CallServiceRaw("DeleteProcess", methodeParameter.GetJsonInput());
        }

        /// <summary>
        ///  Deletes the specified processes 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processIds">The IDs of the processes to be deleted.</param>
        /// <returns>A list of processes that could not be deleted.</returns>
        public string[] DeleteProcesses(string connectionId, string[] processIds)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processIds", processIds);

            var result = CallServiceWithAnswer<string[]>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Creates a process. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="process">The process to be created.</param>
        /// <param name="startImmediate">Specifies whether the first workflow activity should be started immediately.</param>
        /// <returns>The newly created process.</returns>
        public ProcessContract CreateProcess(string connectionId, ProcessContract process, bool startImmediate)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("process", process);
            methodeParameter.AddParameter("startImmediate", startImmediate);

            var result = CallServiceWithAnswer<ProcessContract>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Updates a process 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="process">The process to be updated.</param>
        /// <returns>The updated process.</returns>
        public ProcessContract UpdateProcess(string connectionId, ProcessContract process)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("process", process);

            var result = CallServiceWithAnswer<ProcessContract>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Adds a document object to a process 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of the process + destination.</param>
        /// <param name="documentId">The document ID of the document object to add to the process.</param>
        public void AddDocumentToProcess(string connectionId, string processId, string documentId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("documentId", documentId);

            CallServiceRaw("AddDocumentToProcess", methodeParameter.GetJsonInput());
        }

        /// <summary>
        ///  Adds document objects to a process 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of the process + destination.</param>
        /// <param name="documentIds">The document IDs of the document objects to add to the process.</param>
        public void AddDocumentsToProcess(string connectionId, string processId, string[] documentIds)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("documentIds", documentIds);

            CallServiceRaw("AddDocumentsToProcess", methodeParameter.GetJsonInput());
        }

        /// <summary>
        ///  Removes a document object from a process 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The ID of the process that is the target of the message.</param>
        /// <param name="documentId">The document ID of the document object to remove from the process.</param>
        public void RemoveDocumentFromProcess(string connectionId, string processId, string documentId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("documentId", documentId);

            CallServiceRaw("RemoveDocumentFromProcess", methodeParameter.GetJsonInput());
        }

        /// <summary>
        ///  Removes document objects from a process 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The ID of the process that is the target of the message.</param>
        /// <param name="documentIds">The document IDs of the document objects to remove from the process.</param>
        public void RemoveDocumentsFromProcess(string connectionId, string processId, string[] documentIds)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("documentIds", documentIds);

            CallServiceRaw("RemoveDocumentsFromProcess", methodeParameter.GetJsonInput());
        }

        /// <summary>
        ///  Closes the current task. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of the process.</param>
        /// <param name="comment">The comment to be added to the process.</param>
        /// <param name="assignUsers">Specifies whether new users should be assigned automatically.</param>
        /// <param name="taskId">The process ID of the task to close.</param>
        /// <returns>The process updated with the message below.</returns>
        public ProcessContract CloseTask(string connectionId, string processId, string comment, bool assignUsers, string taskId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("comment", comment);
            methodeParameter.AddParameter("assignUsers", assignUsers);
            methodeParameter.AddParameter("taskId", taskId);

            var result = CallServiceWithAnswer<ProcessContract>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Sets the process status to closed. The current user must have administrator access rights to the process. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of the process.</param>
        /// <param name="comment">The comment to add to the process.</param>
        /// <returns>The process updated with the message below.</returns>
        public ProcessContract CloseProcess(string connectionId, string processId, string comment)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("comment", comment);

            var result = CallServiceWithAnswer<ProcessContract>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Undoes the check-out of a process. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of the process.</param>
        public void UndoCheckOutProcess(string connectionId, string processId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);

            CallServiceRaw("UndoCheckOutProcess", methodeParameter.GetJsonInput());
        }

        /// <summary>
        ///  Undoes the check-outs of multiple processes. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processIds">The process ID of the processes.</param>
        /// <returns>A list of process that could not be checked-out by the passed user.</returns>
        public string[] UndoCheckOutProcesses(string connectionId, string[] processIds)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processIds", processIds);

            var result = CallServiceWithAnswer<string[]>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Calls a web service which returns the user list for the current user task.
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of the process.</param>
        /// <param name="webServiceUrl">The URL of the webservice used for the userlist.</param>
        /// <param name="currentTaskTemplateId">The ID of the task template currently assigned to the process.</param>
        /// <param name="isChangeOfUsersAllowed">True, if the user may change the list of assigned users and user groups.</param>
        /// <param name="areOnlyUserGroupsFromAvailableUserGroupsAllowed">True, if only user groups from the list of available user groups (as returned by the call to the web service) are allowed.</param>
        /// <param name="requestType">The reason why the web service is to be called, determined by the client.</param>
        /// <returns>ProcessUserTaskParameterContract with a list of available, assigned and escalated users and user groups, user change options and due dates.</returns>
        public ProcessUserTaskParameterContract CallWebServiceUserTask(string connectionId, string processId, string webServiceUrl, string currentTaskTemplateId, bool isChangeOfUsersAllowed, bool areOnlyUserGroupsFromAvailableUserGroupsAllowed, string requestType)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("webServiceUrl", webServiceUrl);
            methodeParameter.AddParameter("currentTaskTemplateId", currentTaskTemplateId);
            methodeParameter.AddParameter("isChangeOfUsersAllowed", isChangeOfUsersAllowed);
            methodeParameter.AddParameter("areOnlyUserGroupsFromAvailableUserGroupsAllowed", areOnlyUserGroupsFromAvailableUserGroupsAllowed);
            methodeParameter.AddParameter("requestType", requestType);

            var result = CallServiceWithAnswer<ProcessUserTaskParameterContract>(methodeParameter);

            return result;
        }

        /// <summary>
        ///  Assigns the current user task of a process to the specified users. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="processId">The process ID of a process.</param>
        /// <param name="assignedUserIds">The user IDs of the users where the current user task shall be assigned.</param>
        public ProcessContract ForwardTask(string connectionId, string processId, string[] assignedUserIds)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);
            methodeParameter.AddParameter("assignedUserIds", assignedUserIds);
            var result = CallServiceWithAnswer<ProcessContract>(methodeParameter);

            return result;
        }


        /// <summary>
        ///  Attempts to start a process. If the process cannot be started, the errormessage contains a reason. 
        /// </summary>
        /// <param name="connectionId">The ID of an open connection to the server.</param>
        /// <param name="process">The process to process.</param>
        /// <param name="assignUsers">Specifies whether new users should be assigned automatically.</param>
        public StartProcessResultContract StartProcess(string connectionId, ProcessContract process, bool assignUsers)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("process", process);
            methodeParameter.AddParameter("assignUsers", assignUsers);

            var result = CallServiceWithAnswer<StartProcessResultContract>(methodeParameter);

            return result;
        }

        public void CopyProcessDataToDocuments(string connectionId, string processId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);

            CallServiceRaw("CopyProcessDataToDocuments", methodeParameter.GetJsonInput());
        }

        public void CopyDocumentDataToProcess(string connectionId, string documentId, string processId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("documentId", documentId);
            methodeParameter.AddParameter("processId", processId);

            CallServiceRaw("CopyDocumentDataToProcess", methodeParameter.GetJsonInput());
        }

        public void CheckOutProcess(string connectionId, string processId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("processId", processId);

            CallServiceRaw("CheckOutProcess", methodeParameter.GetJsonInput());
        }

        public void CopyDocumentsDataToProcess(string connectionId, string[] documentIds, string processId)
        {
            var methodeParameter = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());

            methodeParameter.AddParameter("connectionId", connectionId);
            methodeParameter.AddParameter("documentIds", documentIds);
            methodeParameter.AddParameter("processId", processId);

            CallServiceRaw("CopyDocumentsDataToProcess", methodeParameter.GetJsonInput());
        }
    }
}
