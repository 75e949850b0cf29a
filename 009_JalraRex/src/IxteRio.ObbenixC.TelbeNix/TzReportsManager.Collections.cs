namespace JalraRex
{
    /// <summary>
    /// Berichtssammlungen, aus TzReportsManager.cs hierher geteilt: die Einträge einer Sammlung lesen, eine Sammlung mit
    /// ihren Einträgen speichern und Sammlungen löschen (015 TzReportCollectionListView der Seite des Berichtssystems).
    /// Auf dieses Schema gebracht: ein Eintrag ohne Bericht ist eine Datei (filePath); die Spalten der Konsolidierung
    /// (ConnectedClientFID, ConnectedConsolidationCompanyFID) hat es nicht.
    /// </summary>
    partial class TzReportsManager
    {
        #region Berichtssammlungen
        internal static IxtaVik.TzCommandError GetReportCollection(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = CheckOnInputValues(TZ_CI.ds_in, "ReportCollection", 1, new object[] {
                    "reportCollectionID", typeof(int)
                    });

            if (er != IxtaVik.TzCommandError.OK)
                return er;

            int collectionFID = (int)TZ_CI.ds_in.Tables["ReportCollection"].Rows[0]["reportCollectionID"];

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            System.Data.DataTable dtCollections = null;

            dbm.Table = IxtaVik.TzTable.ReportCollectionItem;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            // Client
            dbm.Criteria.BeginGroup();
            dbm.Criteria.BeginGroup();
            dbm.Criteria.BeginGroup();
            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzTristate.Undefined, true);
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.Or);
            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.ClientFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.ClientID, true);
            dbm.Criteria.EndGroup();
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.And);
            // Fiscal Year
            dbm.Criteria.BeginGroup();
            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.FiscalYearFID, IxtaVik.TzSQLOperator.EQ, (int)IxtaVik.TzTristate.Undefined, true);
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.Or);
            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.FiscalYearFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.FiscalYearID, true);
            dbm.Criteria.EndGroup();
            // Rep Language
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.And);
            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.RepLanguageCodeFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFrnFilter.ReportLanguageFID, IxtaVik.TzSQLOperator.EQ, TZ_CI.RepLanguageID, true);
            dbm.Criteria.EndGroup();
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.Or);
            // Report FID empty
            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportFID, IxtaVik.TzSQLOperator.EQ, System.Guid.Empty, true);
            dbm.Criteria.EndGroup();
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.And);

            dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportCollectionFID, IxtaVik.TzSQLOperator.EQ, collectionFID, true);
            dbm.Order.Add(IxtaVik.TzReportCollectionItemFilter.OrderNumber);


            er = dbm.dbSelect(out dtCollections);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            TZ_CI.AddOutTable(dtCollections);
            return IxtaVik.TzCommandError.OK;
        }


        internal static IxtaVik.TzCommandError SaveReportCollection(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            IxtaVik.TzTable tbl = IxtaVik.TzTable.ReportCollection;

            er = TzDataManager.CheckInputValues(TZ_CI, tbl, 1, new IxtaVik.TzFilter(typeof(IxtaVik.TzReportCollectionFilter)).All
                ^ IxtaVik.TzReportCollectionFilter.ClientFID
                ^ IxtaVik.TzReportCollectionFilter.RepLanguageCodeFID);

            if (er != IxtaVik.TzCommandError.OK)
                return er;

            System.Data.DataTable dtIn = TZ_CI.GetDataTableIn(tbl);

            IxtaVik.TzDataRow header = new IxtaVik.TzDataRow(dtIn.Rows[0]);

            IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI);
            dbm.Table = IxtaVik.TzTable.ReportCollection;
            dbm.DataRow = header;
            dbm.DataRow[IxtaVik.TzReportCollectionFilter.ClientFID].Value = TZ_CI.ClientID;
            dbm.DataRow[IxtaVik.TzReportCollectionFilter.RepLanguageCodeFID].Value = TZ_CI.RepLanguageID;
            dbm.SelFlt = dbm.SelFlt.All;

            if (header.ID == (int)IxtaVik.TzTristate.Undefined)
            {
                er = dbm.dbInsert(out dtIn);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
            }
            else
            {
                dbm.UpdFlt = dbm.UpdFlt.All ^ IxtaVik.TzReportCollectionFilter.ID;
                dbm.Criteria.Add(IxtaVik.TzReportCollectionFilter.ID, IxtaVik.TzSQLOperator.EQ, header.ID, true);
                er = dbm.dbUpdate(out dtIn);
                if (er != IxtaVik.TzCommandError.OK)
                    return er;
            }

            // Items
            tbl = IxtaVik.TzTable.ReportCollectionItem;

            er = TzDataManager.CheckOptionalInputValues(TZ_CI, tbl, -1, new IxtaVik.TzFilter(typeof(IxtaVik.TzReportCollectionItemFilter)).Empty
                |IxtaVik.TzReportCollectionItemFilter.ReportFID
                |IxtaVik.TzReportCollectionItemFilter.ReportFID
                |IxtaVik.TzReportCollectionItemFilter.filePath);

            if (er == IxtaVik.TzCommandError.OK)
            {
                IxtaVik.TzDataTable dtItems = new IxtaVik.TzDataTable(TZ_CI.GetDataTableIn(tbl));

                dbm.Table = IxtaVik.TzTable.ReportCollectionItem;
                dbm.Criteria.Add(IxtaVik.TzReportCollectionItemFilter.ReportCollectionFID, IxtaVik.TzSQLOperator.EQ, header.ID, true);
                er = dbm.dbDelete();
                if (er != IxtaVik.TzCommandError.OK)
                    return er;

                int orderNum = 0;
                foreach (IxtaVik.TzDataRow dr in dtItems.Rows)
                {
                    if (dr[IxtaVik.TzReportCollectionItemFilter.ReportFID].GuidValue != System.Guid.Empty)
                    {
                        dr[IxtaVik.TzReportCollectionItemFilter.filePath].Value = string.Empty;
                    }

                    if ((dr[IxtaVik.TzReportCollectionItemFilter.ReportFID].GuidValue == System.Guid.Empty) &&
                         (dr[IxtaVik.TzReportCollectionItemFilter.filePath].StringTrimValue == string.Empty))
                    {
                        return IxtaVik.TzCommandError.IncompleteDataset;
                    }

                    dbm.Table = IxtaVik.TzTable.ReportCollectionItem;
                    dbm.DataRow = dr;
                    dbm.DataRow[IxtaVik.TzReportCollectionItemFilter.ReportCollectionFID].Value = header.ID;
                    dbm.DataRow[IxtaVik.TzReportCollectionItemFilter.OrderNumber].Value = orderNum;
                    er = dbm.dbInsert();
                    if (er != IxtaVik.TzCommandError.OK)
                        return er;
                    orderNum = orderNum + 1;
                }
            }

            TZ_CI.AddOutTable(dtIn);
            return IxtaVik.TzCommandError.OK;
        }

        internal static IxtaVik.TzCommandError DeleteReportCollection(TzNetClient TZ_CI)
        {
            IxtaVik.TzCommandError er = IxtaVik.TzCommandError.OK;

            IxtaVik.TzTable tbl = IxtaVik.TzTable.ReportCollection;
            IxtaVik.TzTableProvider.Instance.GetTableName(tbl);

            er = TzDataManager.CheckInputValues(TZ_CI, tbl, -1, IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzReportCollectionFilter.ID);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            System.Data.DataTable dtIn = TZ_CI.GetDataTableIn(tbl);

            IxtaVik.TzRemover remover = new IxtaVik.TzRemover(dtIn);
            er = remover.Remove(TZ_CI, TZ_CI.ds_out);
            if (er != IxtaVik.TzCommandError.OK)
                return er;

            TZ_CI.AddOutTable(dtIn.Copy());
            return er;
        }
        #endregion
    }
}
