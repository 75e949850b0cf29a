/*
 * Adds a client selector to the report filter and builds the report's "Clients" table from the
 * current user's clients. CreateFilter must run before GetDataMember, since it adds the clientGUID
 * column that GetDataMember reads. An empty GUID selects every client, and any other value selects
 * only the matching one.
 */
namespace JalraRex
{
    using System;
    using System.Data;
    using System.Linq;
    using IxtaVik;

    internal abstract class TzClientBaseReport : TzReportBase
    {
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError result = base.CreateFilter(TZ_CI);
            if (result != TzCommandError.TzSucceed)
                return result;

            m_reportFilter.Columns.Add("clientGUID", typeof(System.Guid));
            m_reportFilter.Rows[0]["clientGUID"] = System.Guid.Empty;
            return TzCommandError.TzSucceed;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            System.Guid clientGUID = (System.Guid)m_reportFilter.Rows[0]["clientGUID"];
            TzDataTable dtClients = TZ_CI.GetUserClients();
            if (clientGUID == System.Guid.Empty)
                m_dataMember = dtClients.Export();
            else
            {
                // SingleOrDefault yields null when no row has this GUID and throws if several rows
                // do.
                TzDataRow drClient = dtClients.Rows.Where(c => c[TzClientFilter.TzClientFilterGUID].GuidValue == clientGUID).SingleOrDefault<TzDataRow>();
                if (drClient != null)
                    m_dataMember = drClient.ExportToDataTable();
                else
                {
                    // An unknown GUID gives an empty table with the same columns instead of a null
                    // data member.
                    dtClients.Rows.Clear();
                    m_dataMember = dtClients.Export();
                }
            }

            m_dataMember.TableName = "Clients";
            return TzCommandError.TzSucceed;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError result = base.GetFilter(TZ_CI, dtFilter);
            if (result != TzCommandError.TzSucceed)
                return result;
            // Sends the user's full client list out alongside the base filter tables.
            TzReportBase.AddOutReportFilterTable(TZ_CI, TZ_CI.GetUserClients().Export());
            return result;
        }
    }
}
