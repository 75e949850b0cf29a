/*
 * Shared base for document reports. It adds file-path, image and link columns to the base filter
 * and sets defaults for the path and the link flag. Its data member is an empty named table, so no
 * records are loaded.
 */
using System.Data;

namespace JalraRex
{
    using IxtaVik;
    internal abstract class TzDocumentBaseReport : TzReportBase
    {
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            var e = base.CreateFilter(TZ_CI);
            if (e != TzCommandError.None)
            {
                return e;
            }

            m_reportFilter.Columns.Add("filePath", typeof(string));
            m_reportFilter.Columns.Add("image", typeof(byte[]));
            m_reportFilter.Columns.Add("isLink", typeof(bool));

            // The image column gets no default, so its cell stays DBNull.
            FilterRow["isLink"] = false;
            FilterRow["filePath"] = string.Empty;

            return TzCommandError.None;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            m_dataMember = new DataTable("Empty");
            return TzCommandError.None;
        }

        protected TzDocumentBaseReport() { }
    }
}
