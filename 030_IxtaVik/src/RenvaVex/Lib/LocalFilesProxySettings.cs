/*
 * Holds local-file proxy settings as plain auto-properties; the constructor starts both lists
 * empty and turns the client-root option on, leaving the dates subfolder option off.
 */
using System.Collections.Generic;
using TelbeNix;


namespace RenvaVex
{
    public class LocalFilesProxySettings : Settings, IFileProxySettings
    {
        public LocalFilesProxySettings():base()
        {
            // Lists start empty, not null, so callers can add parts and field values at once.
            FileParts = new List<string>();
            UseClientRoot = true;            
            FieldValues = new List<FieldValue>(); 
        }

        #region IFileProxySettings Members

        public bool UseClientRoot { get; set; }
        
        public bool UseDatesSubFolder { get; set; }

        public List<string> FileParts { get; set; }


        public string FileID { get; set; }


        public string FileName
        {get; set; }


        public System.DateTime ModifyDate
        {get; set; }


        public List<FieldValue> FieldValues
        {get; set;}

        #endregion
    }
}
