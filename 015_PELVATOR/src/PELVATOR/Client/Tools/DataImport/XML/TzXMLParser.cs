/*
 * Reads an XML import file into the parser's result DataSet and hands each known, selected table
 * to its TableParseInfo before the base class runs the generic import. An encrypted file is first
 * copied to a temp file and decrypted there. The user is asked for a password until decryption
 * succeeds. xmlFilePath points at the copy during reading and is restored afterwards, and the copy
 * is deleted. VerifyXML collects column names the table definitions don't know into
 * unknownColumns; its failures are only logged and don't stop the import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using IxtaVik;
using TelbeNix;

namespace ATM
{
    public class TzXMLParser : TzParser
    {
        protected string xmlFilePath = string.Empty;
        public TzXMLParser(TzImportSettings settings, string xmlFilePath) : base(settings)
        {
            this.xmlFilePath = xmlFilePath;
        }

        protected override void ThreadMethod()
        {
            string sourceXmlFilePath = this.xmlFilePath;
            string decryptedXmlFilePath = null;
            bool encrypted = TzXMLEncryptor.IsEncrypted(xmlFilePath, Settings.CodePage);
            if (encrypted)
            {
                // The client name for decryption comes from filePath, not from the XML path.
                string clientName = Path.GetFileNameWithoutExtension(this.filePath);
                string newXmlFilePath = TzTypesSettings.GetTempFileFullPath(".tmp");
                File.Copy(xmlFilePath, newXmlFilePath);

                string passKeynew = null;
                bool wrongPassword = false;
                string error;

                // The first attempt passes a null pass key. Each later one uses the key from the
                // dialog, and the error text is not used here.
                while (!TzXMLEncryptor.DecryptXML(newXmlFilePath, clientName, passKeynew, out error))
                {
                    using (TzFormClientPassVerify ftcpv = new TzFormClientPassVerify()) // Form
                    {
                        ftcpv.clientName = clientName;
                        // The dialog shows a wrong-password hint from the second prompt onwards.
                        ftcpv.lastError = wrongPassword;
                        wrongPassword = true;
                        if (ftcpv.ShowDialog() == DialogResult.Cancel)
                        {
                            // On cancel the temp copy is deleted before the exception, since the
                            // finally block below isn't reached yet.
                            File.Delete(newXmlFilePath);
                            throw new Exception(TzLocalization.GetEnumText(TzCommandError.CanceledByUser));
                        }
                        passKeynew = TzUtils.EncodePassKey(ftcpv.PassKey); ;
                    }
                }
                decryptedXmlFilePath = newXmlFilePath;
                this.xmlFilePath = newXmlFilePath;
            }

            try
            {
                this.VerifyXML();
            }
            catch (Exception exc)
            {
                TzTypesSettings.LogException("TzXMLParser.VerifyXML", exc);
            }

            try
            {
                // The finally block restores the original path and deletes the decrypted copy even
                // when reading fails.
                TzXmlReader.ReadXml(this.resultDS, this.xmlFilePath, this.Settings.CodePage);
            }
            finally
            {
                if (decryptedXmlFilePath != null)
                {
                    this.xmlFilePath = sourceXmlFilePath;
                    File.Delete(decryptedXmlFilePath);
                }
            }

            foreach (DataTable dataTable in this.resultDS.Tables)
            {
                // Tables are matched by DataTable name. Unknown tables, and tables outside
                // TableFilter, are skipped.
                TzTableInfo tableInfo = TzTableProvider.Instance[dataTable.TableName];
                if (tableInfo != null
                    && this.TableFilter.Contains(tableInfo.Table))
                {
                    ((TableParseInfo)this.hashTables[tableInfo.Table]).AddTable(dataTable);
                }
            }

            // The tables must be registered before this call, which runs the generic parsing over
            // them.
            base.ThreadMethod();
        }

        static HashSet<string> ignoreColumnsSet;
        static TzXMLParser()
        {
            ignoreColumnsSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Entries are "Table.Column" and are compared case-insensitively.
            ignoreColumnsSet.Add("UserAccount.isAPILogin");
        }

        private void VerifyXML()
        {
            using (DataSet ds = new DataSet())
            {
                // Reads only the schema, so the check depends on the column structure and not on
                // the data.
                TzXmlReader.ReadXmlSchema(ds, this.xmlFilePath, this.Settings.CodePage);
                foreach (DataTable dt in ds.Tables)
                {
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Only element-mapped columns of known tables are checked; attribute
                        // columns and unknown tables are ignored.
                        if (dc.ColumnMapping == System.Data.MappingType.Element
                            && TzTableProvider.Instance[dt.TableName] != null
                            && !TzTableProvider.Instance[dt.TableName].AllStringEnum.ContainsKey(dc.ColumnName)
                            )
                        {
                            if (ignoreColumnsSet.Contains(String.Format("{0}.{1}", dt.TableName, dc.ColumnName)))
                                continue;

                            // Each unknown column is added as "Table.Column", with a line break
                            // before each one after the first.
                            this.unknownColumns += String.Format("{0}{1}.{2}",
                                String.IsNullOrEmpty(this.unknownColumns) ? String.Empty : Environment.NewLine,
                                dt.TableName, dc.ColumnName);
                        }
                    }
                }
            }
        }
    }
}
