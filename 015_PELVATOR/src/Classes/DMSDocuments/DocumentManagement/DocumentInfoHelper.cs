using System.Collections.Generic;
using System.IO;
using IxtaVik;
using TelbeNix;
using System;

namespace PelvaTor.Classes.DMSDocuments.DocumentManagement
{
    public static class DocumentInfoHelper
    {
        private const string FILE_PATH = "_filePath";
        private const string LOCAL_FILE_PATH = "_localFilePath";
        private static Dictionary<string, Dictionary<string, string>> _internalMetadata = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        
        public static string GetDocumentType<T>(this DocumentInfo<T> document) where T:IDMSFileSettings
        {
            return Path.GetExtension(document.FileName);
        }
        
        public static string GetFilePath<T>(this DocumentInfo<T> document) where T : IDMSFileSettings
        {
            return document.GetMetadata(FILE_PATH);
        }
        
        public static void SetFilePath<T>(this DocumentInfo<T> document, string filePath) where T : IDMSFileSettings
        {
            document.SetMetadata(FILE_PATH, filePath);
        }

        public static string GetLocalFilePath<T>(this DocumentInfo<T> document, bool isAutoCreate = false) where T : IDMSFileSettings
        {
            string result = document.GetMetadata(LOCAL_FILE_PATH);
            if (result == null && isAutoCreate)
            {
                return document.SetLocalFilePath(isDelete: false);
            }
            return result;
        }

        public static string SetLocalFilePath<T>(this DocumentInfo<T> document, string filePath = null, bool isDelete = false) where T : IDMSFileSettings
        {
            if (isDelete)
            {
                document.RemoveMetadata(LOCAL_FILE_PATH);
                return null;
            }

            if (filePath == null)
            {
                filePath = TzTypesSettings.GetTempFileFullPath(Guid.NewGuid().ToString("N") + Path.GetExtension(document.FileName), true);
            }
            document.SetMetadata(LOCAL_FILE_PATH, filePath);
            return filePath;
        }

        /// <summary> Returns user defined metadata or internal client metadata.
        /// Metadata names starting with an underscore ('_') are used as internal client
        /// metadata, while all other metadata names as used as user defined metadata.
        /// Differences:
        ///  - User defined metadata: stored in the document's metadata.
        ///  - Internal client metadata: only valid on the current machine, and only during
        ///    the lifecycle of the application.
        /// </summary>
        /// <param name="name">Metadata name.</param>
        /// <returns>Metadata value or <code>NULL</code> if the metadata is not stored.</returns>
        public static string GetMetadata<T>(this DocumentInfo<T> document, string name) where T : IDMSFileSettings
        {
            IDictionary<string, string> metadata = document.Metadata;
            if (IsInternal(name))
            {
                metadata = document.GetOrCreateInternalMetadata();
            }
            if (metadata == null || !metadata.ContainsKey(name))
            {
                return null;
            }
            return metadata[name];
        }

        /// <summary> Sets user defined or internal client metadata to given value.
        /// Metadata names starting with an underscore ('_') are used as internal client
        /// metadata, while all other metadata names as used as user defined metadata.
        /// Differences:
        ///  - User defined metadata: stored in the document's metadata.
        ///  - Internal client metadata: only valid on the current machine, and only during
        ///    the lifecycle of the application.
        /// </summary>
        /// <param name="name">Metadata name.</param>
        /// <param name="value">Metadata value.</param>
        public static void SetMetadata<T>(this DocumentInfo<T> document, string name, string value) where T : IDMSFileSettings
        {
            IDictionary<string, string> metadata = document.Metadata;
            if (IsInternal(name))
            {
                metadata = document.GetOrCreateInternalMetadata();
            }
            metadata[name] = value;
        }

        /// <summary> Removes metadata.
        /// Metadata names starting with an underscore ('_') are used as internal client
        /// metadata, while all other metadata names as used as user defined metadata.
        /// Differences:
        ///  - User defined metadata: stored in the document's metadata.
        ///  - Internal client metadata: only valid on the current machine, and only during
        ///    the lifecycle of the application.
        /// </summary>
        /// <param name="name">Metadata name.</param>
        public static void RemoveMetadata<T>(this DocumentInfo<T> document, string name) where T : IDMSFileSettings
        {
            IDictionary<string, string> metadata = document.Metadata;
            if (IsInternal(name))
            {
                metadata = document.GetOrCreateInternalMetadata();
            }
            metadata.Remove(name);
        }
        
        public static bool IsDownloaded<T>(this DocumentInfo<T> document) where T : IDMSFileSettings
        {
            string localFilePath = document.GetLocalFilePath();
            return localFilePath != null && File.Exists(localFilePath);
        }
        
        /// <summary> Clears all internal metadata of this file.</summary>
        public static void ClearInternalMetadata<T>(this DocumentInfo<T> document) where T : IDMSFileSettings
        {
            string key = document.GetKey<T>();
            if (_internalMetadata.ContainsKey(key))
            {
                _internalMetadata.Remove(key);
            }
        }

        private static bool IsInternal(string name)
        {
            return name.StartsWith("_");
        }

        private static IDictionary<string, string> GetOrCreateInternalMetadata<T>(this DocumentInfo<T> document) where T : IDMSFileSettings
        {
            IDictionary<string, string> internalMetadata;
            string key = document.GetKey<T>();
            if (_internalMetadata.ContainsKey(key))
            {
                internalMetadata = _internalMetadata[key];
            }
            else
            {
                internalMetadata = _internalMetadata[key] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            return internalMetadata;
        }
        
        private static string GetKey<T>(this DocumentInfo<T> document) where T : IDMSFileSettings
        {
            var key = document.FileSettings?.FileID;
            if (string.IsNullOrEmpty(key))
            {
                key = document.FileName;
            }
            return key;
        }
    }
}
