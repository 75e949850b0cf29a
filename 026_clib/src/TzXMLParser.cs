/*
 * Loads import data from XML into the parser's result set before the base parsing runs.
 * ThreadMethod first swaps an encrypted file for a decrypted temporary copy and checks the schema
 * for columns that the table definitions do not know. It then reads the data and hands each
 * filtered table to its parse info. The zip variant unpacks an archive into the XML path first and
 * cleans up afterwards. Unknown columns are only collected as text in unknownColumns here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using TelbeNix;
using IxtaVik;


namespace ATM
{
    

    public class TzXMLParser : TzParser
    {

        protected string xmlFilePath = string.Empty;
        /// <summary>
        /// Columns listed here as "Table.Column" are never reported as unknown, and lookups ignore
        /// case.
        /// </summary>
        private static HashSet<string> ignoreColumnsSet;

        static TzXMLParser()
        {
            ignoreColumnsSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            ignoreColumnsSet.Add("UserAccount.isAPILogin");
        }

        public TzXMLParser(TzImportSettings settings, string xmlFilePath)
            : base(settings)
        {
            this.xmlFilePath = xmlFilePath;
        }

        protected override void ThreadMethod()
        {

            // The source file is not decrypted in place: a temporary copy is decrypted, and
            // xmlFilePath is pointed at it so the steps below read plain XML.
            if (TzXMLEncryptor.IsEncrypted(xmlFilePath, this.Settings.CodePage))
            {
                string tableName = Path.GetFileNameWithoutExtension(filePath);

                string decryptedFileName = TzTypesSettings.GetTempFileFullPath(".tmp", true);

                File.Copy(xmlFilePath, decryptedFileName);
                if (!TzXMLEncryptor.DecryptXML(decryptedFileName, tableName))
                    throw new Exception(TzLocalization.GetEnumText(TzCommandError.XMLDecryptFailed, false));

                xmlFilePath = decryptedFileName;
            }


            // Reads only the schema; the data follows in ReadXml.
            VerifyXML();

            TzXmlReader.ReadXml(resultDS, xmlFilePath, this.Settings.CodePage);

            foreach (DataTable dataTable in resultDS.Tables)
            {
                var tableInfo = TzTableProvider.Instance[dataTable.TableName];
                // Tables without a definition, or outside TableFilter, are read but not passed on.
                if (tableInfo != null && TableFilter.Contains(tableInfo.Table))
                {
                    TableParseInfo dbTableInfo = (TableParseInfo)hashTables[tableInfo.Table];
                    dbTableInfo.AddTable(dataTable);
                }
            }

            base.ThreadMethod();
        }

        private void VerifyXML()
        {
            // CodePage 0 selects the system default encoding.
            Encoding encoding = (this.Settings.CodePage == 0 ? Encoding.Default : Encoding.GetEncoding(this.Settings.CodePage));
            using (DataSet schemaDS = new DataSet())
            {
                using (StreamReader reader = new StreamReader(this.xmlFilePath, encoding))
                {
                    schemaDS.ReadXmlSchema(reader);
                    foreach (DataTable dt in schemaDS.Tables)
                    {
                        foreach (DataColumn column in dt.Columns)
                        {
                            // Only element-mapped columns are checked. An unknown column Foo in a
                            // known table UserAccount appends "UserAccount.Foo", placed on its own
                            // line after earlier entries.
                            if (column.ColumnMapping == MappingType.Element)
                            {
                                if (TzTableProvider.Instance[dt.TableName] != null && !TzTableProvider.Instance[dt.TableName].AllStringEnum.ContainsKey(column.ColumnName))
                                {
                                    string ignoreString = string.Format("{0}.{1}", dt.TableName, column.ColumnName);
                                    if (!ignoreColumnsSet.Contains(ignoreString))
                                        this.unknownColumns += string.Format("{0}{1}.{2}", (string.IsNullOrEmpty(this.unknownColumns) ? string.Empty : Environment.NewLine), dt.TableName, column.ColumnName);
                                }
                            }
                        }
                    }
                }
            }
        }


    }   // end of class TzXMLParser

    public class TzZipXMLParser : TzXMLParser
    {

        protected string zipFilePath = string.Empty;

        public TzZipXMLParser(TzImportSettings settings, string zipFilePath)
            : base(settings, Path.GetTempFileName())
        {
            this.zipFilePath = zipFilePath;
        }

        protected override void ThreadMethod()
        {
            string unzipDir = null;

            try
            {
                unzipDir = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
                TzUtils.UnZipAll(zipFilePath, unzipDir);

                string xmlFile = null, docFile = null;
                // A file with the extension ".xml", compared case-sensitively, becomes the data
                // and any other file becomes the documents archive. The loop stops once both are
                // set, so among several files of one kind the last one seen before that point
                // wins.
                foreach (string file in Directory.GetFiles(unzipDir))
                {
                    if (Path.GetExtension(file) == ".xml")
                    {
                        xmlFile = file;
                    }
                    else
                    {
                        docFile = file;
                    }
                    if (!string.IsNullOrEmpty(xmlFile) && !string.IsNullOrEmpty(docFile))
                    {
                        break;
                    }
                }
                TzUtils.DeleteFile(this.xmlFilePath);
                File.Move(xmlFile, xmlFilePath);
                if (!string.IsNullOrEmpty(docFile))
                {
                    // Moving the file out of the unzip directory keeps it through the cleanup
                    // below.
                    DocsFilePath = TzTypesSettings.GetTempFileFullPath("clientDocs.zip", true);
                    File.Move(docFile, DocsFilePath);
                }

                base.ThreadMethod();
            }
            finally
            {
                // This runs even if parsing throws. It deletes whatever xmlFilePath points to at
                // this point, which after decryption is the decrypted copy, and removes the whole
                // unzip directory.
                TzUtils.DeleteFile(this.xmlFilePath);
                if (!string.IsNullOrEmpty(unzipDir))
                {
                    Directory.Delete(unzipDir, true);
                }
            }
        }
    }
}
