/*
 * Base class for the Priterel client types. Subclasses implement the document operations. The base
 * keeps a connection identifier and a list of objects to release, sets up WCF endpoints, and
 * handles exceptions. Dispose calls OnDispose, which disposes each registered object, and it logs
 * any failure instead of rethrowing it. OnHandleException logs the error, may drop the connection
 * identifier, and then throws a wrapped exception.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Description;
using IxtaVik;
using TelbeNix;
namespace RenvaVex
{
    public abstract class PriterelBaseClient : IPriterelClient, IDisposable
    {
        /// <summary>
        /// Built from a fixed prefix plus the default lowercase hyphenated text of a fixed GUID,
        /// and computed once when the type loads.
        /// </summary>
        public static string priterelDocumentIDColumnName = "priterelFileID_" + System.Guid.Parse("4FACFBED-AD04-44D0-B2E9-071E9551C74C").ToString();
        public static System.Guid modifiedColumnID = System.Guid.Parse("01000009-38a7-11d8-a902-0050bf427e8f");
        public static System.Guid createdColumnID = System.Guid.Parse("01000001-d596-485b-ace6-d64647a94277");
        public static System.Guid securityDomainID = System.Guid.Parse("01000000-d596-485b-ace6-d64647a94277");

        /// <summary>
        /// Starts empty, but OnHandleException can set it to null, so any reader must treat both
        /// null and empty as having no connection.
        /// </summary>
        protected string _connectionId = string.Empty;
        protected List<IDisposable> _disposeObjects = new List<IDisposable>();

        protected PriterelBaseClient()
        {
        }
        public abstract string CreateService(PriterelLoginSettings settings);
        public abstract List<IFileProxySettings> GetFileSettings(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, string categoryName);
        public abstract IFileProxySettings[] FindDocuments(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        public abstract bool UploadFile(string localFilePath, string targetFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        public abstract bool DownloadFile(string localFolderPath, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        public abstract bool DeleteDocument(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings);
        public abstract bool ChangeFile(string newFileName, PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings, PriterelFilesProxySettings newFileSettings);

        public virtual void Dispose()
        {
            try
            {
                OnDispose();
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("PriterelBaseClient.Dispose", ex);
            }
        }

        public virtual void OnHandleException(string source, Exception ex)
        {
            // The empty check matters because every string contains the empty string, so without
            // it any error would clear the identifier.
            if (!string.IsNullOrEmpty(_connectionId) && ex.Message.Contains(_connectionId))
            {
                _connectionId = null;
            }
            TzTypesSettings.LogException(source, ex);
            // The base version always throws here after logging.
            throw new ObbenixPriterelException(ex);
        }

        public virtual void OnDispose()
        {
            foreach (IDisposable item in _disposeObjects)
            {
                // Each item has its own try, so a failing Dispose is logged and the remaining
                // items are still disposed.
                try
                {
                    item.Dispose();
                }
                catch (Exception ex)
                {
                    TzTypesSettings.LogException("PriterelBaseClient.OnDispose", ex);
                }
            }
        }
        protected virtual void Configure(ServiceEndpoint endPoint, string url)
        {
            endPoint.Address = new EndpointAddress(url);
            Binding binding = endPoint.Binding;
            // The address is replaced and the endpoint's existing binding is kept, with all four
            // timeouts set to ten minutes.
            binding.OpenTimeout = new TimeSpan(0, 10, 0);
            binding.CloseTimeout = new TimeSpan(0, 10, 0);
            binding.SendTimeout = new TimeSpan(0, 10, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
        }
        public string GetProtectionDomain(PriterelLoginSettings settings, PriterelFilesProxySettings fileSettings)
        {
            string p = string.Empty;
            if (settings != null)
                p = settings.ProtectionDomain;

            // A non-empty second sub-item overrides the login setting. For example,
            // ProtectionDomain "A" with SubItems[1].Value "B" gives "B", while fewer than two
            // sub-items keeps "A". If both arguments are null, the result is empty.
            if (fileSettings != null && fileSettings.SubItems != null && fileSettings.SubItems.Length >= 2 && !string.IsNullOrEmpty(fileSettings.SubItems[1].Value))
                p = fileSettings.SubItems[1].Value;

            return p;
        }
        /// <summary>
        /// Exception Handling For Priterel.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="ex">Ex.</param>
        public T HandleAndThrowException<T>(string source, Exception ex)
        {
            OnHandleException(source, ex);
            // This line is reached only if an override of OnHandleException returns instead of
            // throwing, and it lets callers write return HandleAndThrowException<T>(...) inside a
            // catch.
            return default(T);
        }
    }
}
