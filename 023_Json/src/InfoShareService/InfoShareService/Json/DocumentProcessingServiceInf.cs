/*
 * Wraps a set of remote document-processing operations behind ordinary C# methods. Each
 * constructor passes the base URL and any authentication switches to an inherited SetBaseURL
 * overload, then sets the inherited interfaceName to "DocumentProcessing". Every operation method
 * follows the same steps. It builds a MethodParameter from its own reflection info, adds each
 * argument under its parameter name in declaration order, and returns what CallServiceWithAnswer
 * yields for the method's return type. No per-call state is kept here; only what the constructor
 * configured is shared between calls.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class DocumentProcessingServiceInf : ServiceBase
    {
        /// <summary>
        /// All three constructors set the same interface name, so they differ only in which
        /// SetBaseURL overload they use; this one uses the single-argument form.
        /// </summary>
        public            DocumentProcessingServiceInf(string baseURL)
        {
            SetBaseURL(baseURL);
            interfaceName = "DocumentProcessing";
        }        

        /// <summary>
        /// Hands the Windows-authentication switch to the two-argument SetBaseURL overload.
        /// </summary>
        public            DocumentProcessingServiceInf(string baseURL, bool windowsAuthentication)
        {
            SetBaseURL(baseURL, windowsAuthentication);
            interfaceName = "DocumentProcessing";
        }
        
        /// <summary>
        /// Adds the NTLM switch; whatever it changes happens inside the inherited SetBaseURL, not
        /// in this class.
        /// </summary>
        public                            DocumentProcessingServiceInf(string baseURL, bool windowsAuthentication, bool useNtlm)
        {
            SetBaseURL(baseURL, windowsAuthentication, useNtlm);
            interfaceName = "DocumentProcessing";
        }

                                        /// <summary>
                                        /// GetCurrentMethod returns this method's own reflection
                                        /// info, which is what MethodParameter is built from. The
                                        /// names passed to AddParameter repeat the C# parameter
                                        /// names as literals, so renaming a parameter means
                                        /// updating its string too, or the two drift apart. No
                                        /// argument is checked here before the call, so null ids or
                                        /// arrays go to AddParameter as given.
                                        /// </summary>
                                        public global::System.Byte[] CreateFileFromTemplateBytes(System.String connectionId, ListItemContract[] properties, System.String templateDocumentId, System.String[] moduleDocumentIds, System.String dossierDocumentId)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"properties", properties);
            pars.AddParameter(@"templateDocumentId", templateDocumentId);
            pars.AddParameter(@"moduleDocumentIds", moduleDocumentIds);
            pars.AddParameter(@"dossierDocumentId", dossierDocumentId);
            return CallServiceWithAnswer<global::System.Byte[]>(pars);
        }

                                        /// <summary>
                                        /// Same pattern with bytes in and out: the document bytes
                                        /// and extension string are added as given, and the generic
                                        /// argument byte[] matches the declared return type.
                                        /// </summary>
                                        public global::System.Byte[] InsertValuesIntoDocument(System.String connectionId, global::System.Byte[] input, System.String fileExtension, ListItemContract[] values)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"input", input);
            pars.AddParameter(@"fileExtension", fileExtension);
            pars.AddParameter(@"values", values);
            return CallServiceWithAnswer<global::System.Byte[]>(pars);
        }

                                        /// <summary>
                                        /// The whole fileIds array is added as one named parameter,
                                        /// not one entry per id, and the answer is read back as a
                                        /// single string.
                                        /// </summary>
                                        public System.String MergeDocuments(System.String connectionId, System.String[] fileIds)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"fileIds", fileIds);
            return CallServiceWithAnswer<System.String>(pars);
        }

                                        /// <summary>
                                        /// Every compression setting travels inside the one options
                                        /// object; see CompressionOptionsContract for its fields.
                                        /// </summary>
                                        public System.String CompressDocuments(System.String connectionId, CompressionOptionsContract options)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"options", options);
            return CallServiceWithAnswer<System.String>(pars);
        }

                                        /// <summary>
                                        /// Besides connectionId, it takes the same four ids that
                                        /// make up DocumentIdContract, each added as its own named
                                        /// parameter.
                                        /// </summary>
                                        public MailInfoContract GetMailInfos(System.String connectionId, System.String documentId, System.String versionId, System.String documentDataId, System.String renditionId)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"documentId", documentId);
            pars.AddParameter(@"versionId", versionId);
            pars.AddParameter(@"documentDataId", documentDataId);
            pars.AddParameter(@"renditionId", renditionId);
            return CallServiceWithAnswer<MailInfoContract>(pars);
        }

                                        public System.String ConvertFile(System.String connectionId, System.String fileId, System.String targetFormat, System.String originalFormat)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"fileId", fileId);
            pars.AddParameter(@"targetFormat", targetFormat);
            pars.AddParameter(@"originalFormat", originalFormat);
            return CallServiceWithAnswer<System.String>(pars);
        }

                                        /// <summary>
                                        /// File-id counterpart of GetMailInfos, asking for the same
                                        /// MailInfoContract result from just a connection and a
                                        /// file id.
                                        /// </summary>
                                        public MailInfoContract GetFileMailInfos(System.String connectionId, System.String fileId)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"fileId", fileId);
            return CallServiceWithAnswer<MailInfoContract>(pars);
        }

                                        /// <summary>
                                        /// Takes the GetMailInfos parameter set plus a password and
                                        /// reads the answer as a ZipInfoContract instead.
                                        /// </summary>
                                        public ZipInfoContract GetZIPInfos(System.String connectionId, System.String documentId, System.String versionId, System.String documentDataId, System.String renditionId, System.String password)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"documentId", documentId);
            pars.AddParameter(@"versionId", versionId);
            pars.AddParameter(@"documentDataId", documentDataId);
            pars.AddParameter(@"renditionId", renditionId);
            pars.AddParameter(@"password", password);
            return CallServiceWithAnswer<ZipInfoContract>(pars);
        }

                                        /// <summary>
                                        /// Stands to GetZIPInfos as GetFileMailInfos stands to
                                        /// GetMailInfos: one file id replaces the four document
                                        /// ids, and the password is still passed.
                                        /// </summary>
                                        public ZipInfoContract GetFileZIPInfos(System.String connectionId, System.String fileId, System.String password)
        {            
            MethodParameter pars = new MethodParameter(System.Reflection.MethodBase.GetCurrentMethod());
            pars.AddParameter(@"connectionId", connectionId);
            pars.AddParameter(@"fileId", fileId);
            pars.AddParameter(@"password", password);
            return CallServiceWithAnswer<ZipInfoContract>(pars);
        }
    }
}
