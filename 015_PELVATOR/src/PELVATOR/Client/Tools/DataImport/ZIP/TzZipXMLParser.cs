/*
 * Imports a zip package by unpacking it into a unique temporary folder. The XML is moved onto the
 * temporary file path the base parser was built with, and another file, if there is one, becomes
 * the client documents archive. Then the base ThreadMethod runs. The finally block deletes the XML
 * file and the folder whether the import succeeds or throws.
 */
using System;
using System.IO;
using IxtaVik;
using TelbeNix;

namespace ATM
{
    public class TzZipXMLParser : TzXMLParser
    {
        protected string zipFilePath = string.Empty;
        /// <summary>
        /// The base parser receives a new temporary file name as its XML path; ThreadMethod later
        /// replaces that file with the real XML.
        /// </summary>
        public TzZipXMLParser(TzImportSettings settings, string zipFilePath)
            : base(settings, System.IO.Path.GetTempFileName())
        {
            this.zipFilePath = zipFilePath;
        }

        protected override void ThreadMethod()
        {
            string tempFolderPath = null;
            try
            {
                // The GUID subfolder keeps the files of separate imports apart.
                tempFolderPath = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
                TzUtils.UnZipAll(zipFilePath, tempFolderPath);

                string xmlFilePath = null;
                string attachmentsZip = null;

                // Only top-level files are scanned, and the loop stops once one .xml file and one
                // other file have been seen. The extension check is case-sensitive, so ".XML"
                // counts as an attachment.
                foreach (string file in Directory.GetFiles(tempFolderPath))
                {
                    if (Path.GetExtension(file) == ".xml")
                        xmlFilePath = file;
                    else
                        attachmentsZip = file;

                    if (!string.IsNullOrEmpty(xmlFilePath) && !string.IsNullOrEmpty(attachmentsZip))
                        break;
                }

                // File.Move fails when the target exists, and GetTempFileName has already created
                // an empty file there, so that file is deleted first.
                TzUtils.DeleteFile(this.xmlFilePath);
                File.Move(xmlFilePath, this.xmlFilePath);
                if(!string.IsNullOrEmpty(attachmentsZip))
                {
                    // DocsFilePath is set only when a non-XML file was found, and points to the
                    // fixed name clientDocs.zip in the temporary directory.
                    this.DocsFilePath = TzTypesSettings.GetTempFileFullPath("clientDocs.zip");
                    File.Move(attachmentsZip, this.DocsFilePath);
                }

                base.ThreadMethod();
            }
            finally
            {
                // This removes the moved XML, but the documents archive at DocsFilePath is not
                // deleted here.
                TzUtils.DeleteFile(this.xmlFilePath);
                if (!string.IsNullOrEmpty(tempFolderPath))
                    Directory.Delete(tempFolderPath, true);
            }
        }
    }
}
