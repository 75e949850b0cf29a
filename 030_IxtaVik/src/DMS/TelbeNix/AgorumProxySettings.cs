/*
 * Proxy-side Agorum settings: the lookup template and id field, plus file name, modify date, file
 * id and field values.
 */
using System;
using System.Collections.Generic;
using RenvaVex;

namespace TelbeNix
{
    public class AgorumFilesProxySettings : Settings, IFileProxySettings
    {
        /// <summary>
        /// "{id}" is the placeholder that AgorumDMSFileSettings.Handle replaces with the escaped id
        /// value.
        /// </summary>
        public string SearchPattern { get; set; } = "agorum:nov_search_details:id%3A{id}";

        public string IdFieldName { get; set; }

        public List<FieldValue> FieldValues { get; set; }

        public string FileName { get; set; }

        public DateTime ModifyDate { get; set; }

        public string FileID { get; set; }

        public bool AreSameID(IFileProxySettings fileSettings)
        {
            throw new NotImplementedException();
        }
    }
}
