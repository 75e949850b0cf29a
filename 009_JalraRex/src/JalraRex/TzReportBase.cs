/*
 * Loads a report definition together with its saved filter, localized strings and data, and
 * publishes them as tables in the client's outgoing data set. GetDataSet drives the read path:
 * access check, then GetFilter (CreateFilter's default merged with a stored or supplied filter),
 * the subclass's GetDataMember inside an optional data-view hold, GetDataTable, and then
 * supporting tables for formats, relations, current date, client, fiscal year and parsed strings,
 * each added under a "_Report_" prefix. m_reportFilter is shared state across these steps, and
 * FilterRow is its first row. Saving goes through PrepareToSave, SaveReportFilter and SaveStrings,
 * and the report body is converted between bytes for storage and a UTF-8 string for the client.
 */
namespace JalraRex
{
  using System;
  using System.Data;
  using System.Data.SqlTypes;
  using System.Globalization;
  using System.Collections.Generic;
  using System.Text;
  using System.IO;
  using System.Linq;
  using TelbeNix.Core.Online;
  using IxtaVik;
  using IxtaVik.Telemetry;

  abstract class TzReportBase : System.Attribute
  {
    /// <summary>
    /// The report record. Name, ID, Body, ClientFID and the other row-backed properties all read
    /// and write this row.
    /// </summary>
    readonly TzReportDataRow m_reportRow;
    /// <summary>
    /// Filter table with a single meaningful row. It is rebuilt by CreateFilter and GetFilter,
    /// saved by SaveReportFilter and set to null by PrepareToSave.
    /// </summary>
    protected DataTable m_reportFilter;
    /// <summary>
    /// Result table of the report. It is read only through DataMember, which substitutes an empty
    /// table while this is null.
    /// </summary>
    protected DataTable m_dataMember;
    /// <summary>
    /// One row per parent/child table pair. The key columns of a pair are kept as comma-joined
    /// names by AddRelation, and the table is published by GetDataSet and walked by ClearTables.
    /// </summary>
    readonly DataTable m_relationTable;
    bool m_isTyped;
    bool m_isGetForEdit;
    /// <summary>
    /// Attribute looked up for this report type. It supplies Group and the DataViewTypes that
    /// GetDataSet accepts.
    /// </summary>
    readonly TzReportAttribute m_report;
    readonly TzDSStringBuilder m_stringBuilder;

    internal TzReportBase()
    {
      // Type is abstract and is read here from the base constructor, so an override must return
      // its value without relying on fields set in a subclass constructor.
      m_report = TzAttributProvider.GetReport(Type);
      m_reportRow = new TzReportDataRow();
      m_relationTable = new DataTable("Relation");
      m_relationTable.Columns.Add("parentTable", typeof(string));
      m_relationTable.Columns.Add("childTable", typeof(string));
      m_relationTable.Columns.Add("parentColumn", typeof(string));
      m_relationTable.Columns.Add("childColumn", typeof(string));
      m_stringBuilder = TzReportUtils.GetReportStringBuilder(Type);
    }

    internal abstract TzReportType Type { get; }

    /// <summary>
    /// Called by GetDataSet after the filter is loaded and while any held data view is active. A
    /// non-success result stops GetDataSet before the report table is built.
    /// </summary>
    internal abstract TzCommandError GetDataMember(TzNetClient TZ_CI);

    internal bool IsTyped
    {
      get => m_isTyped;
      set => m_isTyped = value;
    }

    protected bool LastGetForEdit
    {
      get => m_isGetForEdit;
      set => m_isGetForEdit = value;
    }

    internal object Body => m_reportRow[TzReportFrnFilter.Body].Value;

    internal string Name
    {
      get => m_reportRow[TzReportFrnFilter.Name].StringTrimValue;
      set => m_reportRow[TzReportFrnFilter.Name].Value = value;
    }

    internal Guid ID
    {
      get => m_reportRow[TzReportFilter.ID].GuidValue;
      set => m_reportRow[TzReportFilter.ID].Value = value;
    }

    internal int ClientFID => m_reportRow[TzReportFilter.ClientFID].IntValue;

    /// <summary>
    /// -1 means no saved filter is selected, so GetFilter looks up the default filter instead of a
    /// specific one.
    /// </summary>
    private int m_reportFilterID = -1;

    internal int ReportFilterID
    {
      get => m_reportFilterID;
      set => m_reportFilterID = value;
    }

    /// <summary>
    /// The getter goes through FilterRow, so it needs m_reportFilter to be set with at least one
    /// row. The setter adds the column on first use.
    /// </summary>
    internal string ReportFilterName
    {
      get => Convert.ToString(FilterRow["filterName"]);
      set
      {
        if (!ReportFilter.Columns.Contains("filterName"))
          ReportFilter.Columns.Add("filterName", typeof(string));

        FilterRow["filterName"] = value;
      }
    }

    /// <summary>
    /// When true, saved filters are looked up and stored per fiscal year. When false,
    /// SaveReportFilter stores the body with fiscal year -1.
    /// </summary>
    public virtual bool IsFiscalYearDependentFilter
    {
      get { return true; }
    }

    internal int RepLanguageFID => m_reportRow[TzReportFrnFilter.RepLanguageFID].IntValue;

    internal TzReportDataRow DataRow => m_reportRow;

    internal virtual bool Singleton => false;

    internal virtual bool IsLabel => false;

    internal virtual bool WithoutFrames => m_reportRow[TzReportFrnFilter.WithoutFrames].BooleanValue;

    internal virtual bool FilteredSource => false;

    /// <summary>
    /// When m_dataMember is null, a new empty table is returned on every call, so changes made to
    /// that returned table are not kept.
    /// </summary>
    internal DataTable DataMember
    {
      get
      {
        if (m_dataMember == null) return new DataTable("EmptySource");

        return m_dataMember;
      }
    }

    /// <summary>
    /// Yields "EmptySource" while no data member is set. After GetDataSet publishes the table, it
    /// carries the "_Report_" prefix.
    /// </summary>
    internal string DataMemberName => DataMember.TableName;

    internal DataTable ReportFilter
    {
      get
      {
        if (m_reportFilter == null) return new DataTable("ReportFilter");

        return m_reportFilter;
      }
      set => m_reportFilter = value;
    }

    private DataTable m_reportString;

    /// <summary>
    /// Before GetStrings or SaveStrings has run, this returns whatever table the string builder
    /// holds.
    /// </summary>
    internal DataTable ReportStrings
    {
      get
      {
        if (m_reportString == null)
          return m_stringBuilder.GetStringDataTable();

        return m_reportString;
      }
    }

    /// <summary>
    /// Unlike ReportFilter, this has no fallback and needs m_reportFilter to be non-null with at
    /// least one row.
    /// </summary>
    protected DataRow FilterRow => m_reportFilter.Rows[0];

    internal TzReportGroup Group => m_report.Group;

    internal virtual bool AlwaysShowProperties => false;

    /// <summary>
    /// When true, SaveReportFilter refuses to store a second named filter for the same report and
    /// fiscal year.
    /// </summary>
    protected virtual bool SingleSavedFilter => false;

    /// <summary>
    /// Selects the strings for this report, client and language. If the client has none, it loads
    /// the rows stored under client -1 instead. Every loaded row is then stamped with the client
    /// value that was actually matched. For example, if client 7 has no rows, the -1 rows are
    /// loaded and each gets clientFID -1.
    /// </summary>
    internal virtual TzCommandError GetStrings(TzDBManager dbm, int clientFID, int repLanguageFID)
    {
      DataTable dt = null;
      int retVal = clientFID;

      dbm.Table = TzTable.ReportString;
      dbm.SelFlt = dbm.SelFlt.All;
      dbm.Criteria.Add(TzReportStringFilter.ReportFID, TzSQLOperator.Equal, ID, true);
      dbm.Criteria.Add(TzReportStringFilter.ClientFID, TzSQLOperator.Equal, clientFID, true);
      dbm.Criteria.Add(TzReportStringFilter.RepLanguageFID, TzSQLOperator.Equal, repLanguageFID, true);

      TzCommandError err = dbm.dbSelect(out dt);
      if (err != TzCommandError.Success) return err;

      if (dt.Rows.Count == 0)
      {
        // Marks the result as coming from the shared -1 set, so the stamping loop below writes -1
        // instead of the requested client.
        retVal = -1;

        dbm.Table = TzTable.ReportString;
        dbm.SelFlt = dbm.SelFlt.All;
        dbm.Criteria.Add(TzReportStringFilter.ReportFID, TzSQLOperator.Equal, ID, true);
        dbm.Criteria.Add(TzReportStringFilter.ClientFID, TzSQLOperator.Equal, -1, true);
        dbm.Criteria.Add(TzReportStringFilter.RepLanguageFID, TzSQLOperator.Equal, repLanguageFID, true);

        err = dbm.dbSelect(out dt);
        if (err != TzCommandError.Success) return err;
      }

      // The builder is refilled first and its table is read back, so m_reportString holds the
      // builder's form of the rows and not the raw query result.
      m_stringBuilder.SetStringDataTable(dt);
      m_reportString = m_stringBuilder.GetStringDataTable();
      foreach (DataRow dr in m_reportString.Rows)
        dr["clientFID"] = retVal;
      return TzCommandError.Success;
    }

    /// <summary>
    /// Replaces the stored strings for one report and language. It counts the rows stored under
    /// currClientFID and stops early when overwrite is false and rows exist, although
    /// m_reportString has already taken the new rows in memory. Otherwise it deletes the old rows,
    /// inserts every row under clientFID and reloads through GetStrings so the cached table matches
    /// the database.
    /// </summary>
    internal virtual TzCommandError SaveStrings(
      TzDBManager dbm, DataTable dtString, bool overwrite, int currClientFID, int clientFID, int repLanguageFID)
    {
      TzCommandError err = TzCommandError.Success;

      m_stringBuilder.SetStringDataTable(dtString);
      m_reportString = m_stringBuilder.GetStringDataTable();

      int rows = 0;
      dbm.Table = TzTable.ReportString;
      dbm.Criteria.Add(TzReportStringFilter.ReportFID, TzSQLOperator.Equal, ID, true);
      dbm.Criteria.Add(TzReportStringFilter.ClientFID, TzSQLOperator.Equal, currClientFID, true);
      dbm.Criteria.Add(TzReportStringFilter.RepLanguageFID, TzSQLOperator.Equal, repLanguageFID, true);
      err = dbm.dbCount(out rows);
      if (err != 0) return err;

      // Without overwrite, existing rows are kept and nothing is written.
      if (!overwrite && rows > 0) return TzCommandError.Success;

      dbm.Table = TzTable.ReportString;
      dbm.Criteria.Add(TzReportStringFilter.ReportFID, TzSQLOperator.Equal, ID, true);
      dbm.Criteria.Add(TzReportStringFilter.ClientFID, TzSQLOperator.Equal, currClientFID, true);
      dbm.Criteria.Add(TzReportStringFilter.RepLanguageFID, TzSQLOperator.Equal, repLanguageFID, true);

      err = dbm.dbDelete();
      if (err != TzCommandError.Success) return err;

      // When client-specific strings are moved to the shared -1 set, the existing -1 rows are
      // deleted first so the inserts below do not duplicate them. For example, currClientFID 5
      // with clientFID -1 deletes the rows of both client 5 and -1.
      if (currClientFID != -1 && clientFID == -1)
      {
        dbm.Table = TzTable.ReportString;
        dbm.Criteria.Add(TzReportStringFilter.ReportFID, TzSQLOperator.Equal, ID, true);
        dbm.Criteria.Add(TzReportStringFilter.ClientFID, TzSQLOperator.Equal, clientFID, true);
        dbm.Criteria.Add(TzReportStringFilter.RepLanguageFID, TzSQLOperator.Equal, repLanguageFID, true);

        err = dbm.dbDelete();
        if (err != TzCommandError.Success) return err;
      }

      foreach (DataRow dr in m_reportString.Rows)
      {
        // Each row insert starts from Reset and a freshly imported row, with the report, client
        // and language keys overwritten so that imported key values do not survive.
        dbm.Reset();
        dbm.Table = TzTable.ReportString;
        dbm.DataRow.Import(dr, false);
        dbm.DataRow[TzReportStringFilter.ReportFID].Value = ID;
        dbm.DataRow[TzReportStringFilter.ClientFID].Value = clientFID;
        dbm.DataRow[TzReportStringFilter.RepLanguageFID].Value = repLanguageFID;
        err = dbm.dbInsert();
        if (err != TzCommandError.Success) return err;
      }

      return GetStrings(dbm, clientFID, repLanguageFID);
    }

    /// <summary>
    /// Hook that GetFilter calls only when the filter came from the database, not when a table was
    /// passed in.
    /// </summary>
    internal virtual TzCommandError OnAfterSelectFilter(TzNetClient TZ_CI)
    {
      return TzCommandError.Success;
    }

    /// <summary>
    /// Columns kept unchanged when a filter is taken over from another fiscal year. All other
    /// non-string, non-bool, non-date columns are cleared in that case.
    /// </summary>
    protected virtual List<string> GetAutoCopiedCoumns()
    {
      return new List<string>{
      "dataViewFID"
      };
    }

    /// <summary>
    /// Maps a fiscal-year id column to the date column used to find the matching fiscal year when a
    /// filter is taken over from another year.
    /// </summary>
    protected virtual Dictionary<string, string> GetAutoCopyFYDictionary()
    {
      return new Dictionary<string, string>();
    }

    /// <summary>
    /// Builds the current filter. CreateFilter's default is kept as orgFilter, and then the filter
    /// is either loaded from the database or copied from dtFilter. A filter from another fiscal
    /// year has its dates shifted. The default then fills missing columns and null values, and the
    /// filterName, isDefault, printCurrentDate and dataViewFID columns are made to exist and to
    /// hold valid values.
    /// </summary>
    internal virtual TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
    {
      TzCommandError err = TzCommandError.Success;

      err = CreateFilter(TZ_CI);

      if (err != TzCommandError.Success)
      {
        return err;
      }

      DataTable orgFilter = m_reportFilter;
      // Clearing the field lets the loaded or supplied filter replace the default, and the later
      // null-or-empty check falls back to orgFilter.
      m_reportFilter = null;
      var dbm = new TzDBManager(TZ_CI);

      if (dtFilter == null)
      {
        DataTable dtData = null;
        dbm.Table = TzTable.ReportFilter;
        // The first lookup is exact: this report and client, either the chosen saved filter or the
        // default one, and also the current fiscal year when the filter depends on it.
        dbm.SelFlt = dbm.SelFlt.Empty | TzReportFilterFilter.ClientFID;
        dbm.FrnFlt = dbm.FrnFlt.Empty | TzReportFilterFrnFilter.FiscalYear;
        dbm.Criteria.Add(TzReportFilterFilter.ReportFID, TzSQLOperator.Equal, ID, true);
        dbm.Criteria.Add(TzReportFilterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
        if (ReportFilterID != -1)
          dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.Equal, ReportFilterID, true);
        else
          dbm.Criteria.Add(TzReportFilterFilter.IsDefault, TzSQLOperator.Equal, true, true);
        if (IsFiscalYearDependentFilter)
          dbm.Criteria.Add(TzReportFilterFrnFilter.FiscalYearFilterFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);

        err = dbm.dbSelect(out dtData);

        if (err != TzCommandError.Success)
        {
          return err;
        }

        bool copyFilterSettings = false;
        int diffYears = 0;
        if (dtData.Rows.Count == 0)
        {
          // A chosen filter id that exists but belongs to another client is rejected instead of
          // falling back.
          if (ReportFilterID != -1)
          {
            dtData = null;
            dbm.Table = TzTable.ReportFilter;
            dbm.SelFlt = dbm.SelFlt.Empty | TzReportFilterFilter.ClientFID;
            dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.Equal, ReportFilterID, true);
            err = dbm.dbSelect(out dtData);

            if (err != TzCommandError.Success)
            {
              return err;
            }

            if (dtData.Rows.Count > 0)
            {
              if ((int)dtData.Rows[0]["clientFID"] != TZ_CI.ClientID)
              {
                return TzCommandError.FilterTypeNotMatch;
              }
            }
          }

          // Falls back to the most recently modified matching filter from any fiscal year. The
          // descending ModDate order makes Rows[0] the newest one.
          dbm.Table = TzTable.ReportFilter;
          dbm.SelFlt = dbm.SelFlt.Empty;
          dbm.FrnFlt = dbm.FrnFlt.Empty | TzReportFilterFrnFilter.ModDate | TzReportFilterFrnFilter.FiscalYear;
          dbm.Criteria.Add(TzReportFilterFilter.ReportFID, TzSQLOperator.Equal, ID, true);
          dbm.Criteria.Add(TzReportFilterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
          if (ReportFilterID != -1)
            dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.Equal, ReportFilterID, true);
          else
            dbm.Criteria.Add(TzReportFilterFilter.IsDefault, TzSQLOperator.Equal, true, true);
          dbm.Criteria.Add(TzReportFilterFrnFilter.ModDate, TzSQLOperator.GreaterThan, SqlDateTime.MinValue, true);
          dbm.Order.Add(TzReportFilterFrnFilter.ModDate, SortOrder.Descending);

          err = dbm.dbSelect(out dtData);

          if (err != TzCommandError.Success)
          {
            return err;
          }

          // If the chosen saved filter has no stored version at all, the newest default filter of
          // any fiscal year is used.
          if (dtData.Rows.Count == 0)
          {
            dbm.Table = TzTable.ReportFilter;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzReportFilterFrnFilter.ModDate | TzReportFilterFrnFilter.FiscalYear;
            dbm.Criteria.Add(TzReportFilterFilter.ReportFID, TzSQLOperator.Equal, ID, true);
            dbm.Criteria.Add(TzReportFilterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbm.Criteria.Add(TzReportFilterFilter.IsDefault, TzSQLOperator.Equal, true, true);
            dbm.Criteria.Add(TzReportFilterFrnFilter.ModDate, TzSQLOperator.GreaterThan, SqlDateTime.MinValue, true);
            dbm.Order.Add(TzReportFilterFrnFilter.ModDate, SortOrder.Descending);

            err = dbm.dbSelect(out dtData);

            if (err != TzCommandError.Success)
            {
              return err;
            }
          }
          // Any filter found on this path comes from another fiscal year, so its values must be
          // adjusted before use.
          copyFilterSettings = true;
          DateTime today = DateTime.Now;
          DateTime now2 = DateTime.Now;
          err = SQLTransaction.GetDates(TZ_CI, ref today, ref now2);
          if (err != TzCommandError.Success)
          {
            return err;
          }

          // The shift is the current year minus the start year of the copied filter's fiscal year.
          // For example, a filter whose fiscal year began one year before today gives diffYears 1,
          // and each date in it is moved forward one year.
          if (dtData.Rows.Count > 0)
          {
            int year = today.Year;
            DateTime vdt = (DateTime)dtData.Rows[0]["fiscalYearDateFrom"];
            diffYears = year - vdt.Year;
          }
        }

        // filterBody holds the serialized filter table. When it is DBNull, m_reportFilter stays
        // null, and the default from CreateFilter is used further down.
        if (dtData.Rows.Count > 0 && !Convert.IsDBNull(dtData.Rows[0]["filterBody"]))
        {
          err = SQLTransaction.GetTableFromBytes(
            (byte[])dtData.Rows[0]["filterBody"], "ReportFilter", ref m_reportFilter);

          if (copyFilterSettings)
          {
            List<string> columnsToCopyAsy = GetAutoCopiedCoumns();
            var dicToCopyWithFy = GetAutoCopyFYDictionary();

            foreach (DataRow dr in m_reportFilter.Rows)
            {
              foreach (DataColumn dc in m_reportFilter.Columns)
              {
                // Strings, bools, listed columns and fiscal-year id columns keep their values.
                // Dates are shifted, and every other column, such as ints, decimals and Guids, is
                // cleared to DBNull.
                if (dc.DataType == typeof(string) ||
                    dc.DataType == typeof(bool) ||
                    columnsToCopyAsy.Contains(dc.ColumnName) ||
                    dicToCopyWithFy.ContainsKey(dc.ColumnName))
                  continue;

                if (dc.DataType == typeof(DateTime))
                {
                  if (Convert.IsDBNull(dr[dc]))
                    continue;

                  if ((DateTime)dr[dc] <= DateTime.MinValue)
                    continue;

                  // AddYears throws when the result would pass the last representable year. The
                  // move happens only while the year plus diffYears stays below
                  // DateTime.MaxValue.Year.
                  if (DateTime.MaxValue.Year - ((DateTime)dr[dc]).Year > diffYears)
                    dr[dc] = ((DateTime)dr[dc]).AddYears(diffYears);
                }
                else
                  dr[dc] = DBNull.Value;
              }
            }

            // Remaps each fiscal-year id column to the client's fiscal year whose range contains
            // the paired date. This needs the id column to hold an int, and the date column to
            // hold a DateTime whenever the id is set.
            if (dicToCopyWithFy.Count > 0)
            {
              DataTable dtFyAsy = null;
              dbm.Table = TzTable.FiscalYear;
              dbm.SelFlt = dbm.SelFlt.Empty
                | TzFiscalYearFilter.FiscalYearID
                | TzFiscalYearFilter.DateFrom
                | TzFiscalYearFilter.DateUntil
                ;
              dbm.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
              err = dbm.dbSelect(out dtFyAsy);

              if (err != TzCommandError.Success)
              {
                return err;
              }

              foreach (var keyPair in dicToCopyWithFy.Keys)
              {
                if (m_reportFilter.Columns.Contains(keyPair) &&
                    !Convert.IsDBNull(FilterRow[keyPair]) &&
                    ((int)FilterRow[keyPair]) != -1)
                {
                  // DataTable.Select takes date literals between # signs. The invariant "d" format
                  // gives month/day/year, which the expression parser reads regardless of the
                  // current culture.
                  DataRow[] drs = dtFyAsy.Select(
                    "dateFrom <= #"
                    + ((DateTime)FilterRow[dicToCopyWithFy[keyPair]])
                      .ToString("d", CultureInfo.InvariantCulture)
                    + "#"
                    + "AND dateUntil >= #"
                    + ((DateTime)FilterRow[dicToCopyWithFy[keyPair]])
                      .ToString("d", CultureInfo.InvariantCulture)
                    + "#");
                  // The first fiscal year whose range covers the date wins. If none covers it, the
                  // id becomes -1.
                  if (drs.Length > 0)
                    FilterRow[keyPair] = drs[0]["fiscalYearID"];
                  else
                    FilterRow[keyPair] = -1;
                }
              }
            }
          }
        }

        OnAfterSelectFilter(TZ_CI);
      }
      else
      {
        // The caller's table is copied so the merges and added columns below do not change it.
        m_reportFilter = dtFilter.Copy();
      }


      // An empty or missing result keeps CreateFilter's default. Otherwise, columns that exist
      // only in the default are added, and nulls are filled from the default's first row.
      if (m_reportFilter == null || m_reportFilter.Rows.Count == 0)
      {
        m_reportFilter = orgFilter;
      }
      else if (orgFilter != null)
      {
        foreach (DataColumn dc in orgFilter.Columns)
        {
          if (!m_reportFilter.Columns.Contains(dc.ColumnName))
          {
            m_reportFilter.Columns.Add(dc.ColumnName, dc.DataType);
          }
          if (FilterRow.IsNull(dc.ColumnName))
          {
            FilterRow[dc.ColumnName] = orgFilter.Rows[0][dc.ColumnName];
          }
        }
      }

      string filterName = string.Empty;
      bool isDefaultFilter = true;

      // Without a chosen saved filter, the name stays empty and the filter counts as the default
      // one.
      if (ReportFilterID != -1)
      {
        TzDataTable dtTemp = null;
        dbm.Table = TzTable.ReportFilter;
        dbm.SelFlt = dbm.SelFlt.Empty
          | TzReportFilterFilter.Name
          | TzReportFilterFilter.IsDefault;
        dbm.Criteria.Add(TzReportFilterFilter.ReportFID, TzSQLOperator.Equal, ID, true);
        dbm.Criteria.Add(TzReportFilterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
        dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.Equal, ReportFilterID, true);

        err = dbm.dbSelect(out dtTemp);

        if (err != TzCommandError.Success)
        {
          return err;
        }

        if (dtTemp.Rows.Count > 0)
        {
          filterName = dtTemp.Rows[0][TzReportFilterFilter.Name].StringTrimValue;
          isDefaultFilter = dtTemp.Rows[0][TzReportFilterFilter.IsDefault].BooleanValue;
        }
      }

      if (m_reportFilter != null && m_reportFilter.Rows.Count > 0)
      {
        if (!m_reportFilter.Columns.Contains("filterName"))
          m_reportFilter.Columns.Add("filterName", typeof(string));
        if (!m_reportFilter.Columns.Contains("isDefault"))
          m_reportFilter.Columns.Add("isDefault", typeof(bool));
        m_reportFilter.Rows[0]["filterName"] = filterName;
        m_reportFilter.Rows[0]["isDefault"] = isDefaultFilter;
      }

      // printCurrentDate defaults to true only when the column is absent, so a stored false value
      // is kept.
      if (m_reportFilter != null && m_reportFilter.Rows.Count > 0 &&
          !m_reportFilter.Columns.Contains("printCurrentDate"))
      {
        m_reportFilter.Columns.Add("printCurrentDate", typeof(bool));
        m_reportFilter.Rows[0]["printCurrentDate"] = true;
      }
      if (m_reportFilter != null && m_reportFilter.Rows.Count > 0 &&
          !m_reportFilter.Columns.Contains("dataViewFID"))
      {
        m_reportFilter.Columns.Add("dataViewFID", typeof(Guid));
        m_reportFilter.Rows[0]["dataViewFID"] = Guid.Empty;
      }
      // This step relies on the filter having at least one row, which CreateFilter's default row
      // provides when nothing was loaded.
      if (m_reportFilter.Rows[0].IsNull("dataViewFID"))
      {
        m_reportFilter.Rows[0]["dataViewFID"] = Guid.Empty;
      }
      // A data view id is kept only if that view exists with IDType equal to the current user's id
      // or -1. Otherwise it is reset to Guid.Empty.
      if ((Guid)m_reportFilter.Rows[0]["dataViewFID"] != Guid.Empty)
      {
        TzDataTable dtTemp = null;
        dbm.Table = TzTable.DataView;
        dbm.SelFlt = dbm.SelFlt.Empty
          | TzDataViewFilter.ID
          ;
        dbm.Criteria.Add(TzDataViewFilter.ID, TzSQLOperator.Equal, m_reportFilter.Rows[0]["dataViewFID"], true);
        dbm.Criteria.Add(TzDataViewFilter.IDType, TzSQLOperator.In, new int[] { TZ_CI.UserID, -1 }, true);

        err = dbm.dbSelect(out dtTemp);

        if (err != TzCommandError.Success)
        {
          return err;
        }

        if (dtTemp.Rows.Count == 0)
        {
          m_reportFilter.Rows[0]["dataViewFID"] = Guid.Empty;
        }
      }
      return err;
    }
    /// <summary>
    /// Returns the first-row value of a column as a string, or null when the table is null, lacks
    /// the column or has no rows. A DBNull value gives an empty string.
    /// </summary>
    string GetSafeValue(DataTable dtFilter, string columnName)
    {
      if (dtFilter != null &&
          dtFilter != null && dtFilter.Columns.Contains(columnName) &&
          dtFilter.Rows.Count > 0)
      {
        return dtFilter.Rows[0][columnName].ToString();
      }

      return null;
    }

    internal virtual void RefreshFromTable(DataTable dtReport)
    {
      // Only the first row is imported, and the report type is then forced back to this instance's
      // Type, whatever the incoming row held.
      m_reportRow.Import(dtReport.Rows[0], false);
      m_reportRow[TzReportFilter.ReportTypeFID].Value = this.Type;
    }

    /// <summary>
    /// Converts the incoming report row to the stored form and loads it into m_reportRow.
    /// ConvertToServerBody replaces the reportBody column of dtReport itself with bytes. A
    /// singleton report without an ID takes the ID of the existing report of its type.
    /// m_reportFilter is cleared so the next GetFilter builds it again.
    /// </summary>
    internal virtual TzCommandError PrepareToSave(TzNetClient TZ_CI, IDBInfo dbInfo, DataTable dtReport)
    {
      TzCommandError err = TzCommandError.Success;

      m_reportRow[TzReportFilter.ReportTypeFID].Value = this.Type;

      ConvertToServerBody(dtReport.Rows[0]);

      RefreshFromTable(dtReport);

      m_reportRow[TzReportFrnFilter.Body].Value = dtReport.Rows[0]["reportBody"];

      DataTable dt = null;

      // A singleton report keeps one record per type, so a new one adopts that existing record's
      // reportID instead of staying Guid.Empty.
      if (Singleton && ID == Guid.Empty)
      {
        TzDBManager dbm = new TzDBManager(dbInfo, TzTable.Report);
        dbm.SelFlt = dbm.SelFlt.Empty | TzReportFilter.ID;
        dbm.Criteria.Add(TzReportFilter.ReportTypeFID, TzSQLOperator.Equal, (int)this.Type, true);
        err = dbm.dbSelect(out dt);

        if (err != TzCommandError.Success)
        {
          return err;
        }

        if (dt.Rows.Count > 0)
        {
          m_reportRow[TzReportFilter.ID].Value = (Guid)dt.Rows[0]["reportID"];
        }
      }

      m_reportFilter = null;
      return err;
    }

    /// <summary>
    /// Exports the report row and adds dataMember, typedReport and isLabel columns for the client,
    /// then turns the body into a string. The dataMember value is taken before GetDataSet prefixes
    /// the data member's table name.
    /// </summary>
    internal virtual TzCommandError GetDataTable(TzNetClient TZ_CI, ref DataTable dtReport, bool getForEdit)
    {
      dtReport = new DataTable("Report");

      m_reportRow[TzReportFilter.ReportTypeFID].Value = (int)this.Type;

      dtReport = m_reportRow.ExportToFullDataTable();

      dtReport.Columns.Add("dataMember", typeof(string));
      dtReport.Rows[0]["dataMember"] = DataMemberName;

      dtReport.Columns.Add("typedReport", typeof(bool));
      dtReport.Rows[0]["typedReport"] = IsTyped;

      dtReport.Columns.Add("isLabel", typeof(bool));
      dtReport.Rows[0]["isLabel"] = IsLabel;

      ConvertToClientBody(dtReport.Rows[0]);

      // When the report is shown without frames and not opened for editing, the body text is
      // rewritten so that line and frame flags read False or 0.
      if (WithoutFrames && !getForEdit)
      {
        dtReport.Rows[0]["reportBody"] = dtReport.Rows[0]["reportBody"].ToString().
          Replace(@"Line=True", @"Line=False").
          Replace(@"bFrame=True", @"bFrame=False").
          Replace(@"bFrame=1", @"bFrame=0");
      }

      return TzCommandError.Success;
    }

    /// <summary>
    /// Records one key-column pair for a parent/child table pair, comparing trimmed table names.
    /// The first call fills the row, and later calls append the column names with commas so they
    /// stay paired by position. For example, (Order.ID, Line.OrderID) followed by (Order.Year,
    /// Line.Year) gives "ID,Year" and "OrderID,Year".
    /// </summary>
    protected void AddRelation(DataColumn parentColumn, DataColumn childColumn)
    {
      DataRow drRelation = null;
      foreach (DataRow dr in m_relationTable.Rows)
      {
        if (dr["parentTable"].ToString().Trim() == parentColumn.Table.TableName.Trim() &&
            dr["childTable"].ToString().Trim() == childColumn.Table.TableName.Trim())
        {
          drRelation = dr;
          break;
        }
      }

      if (drRelation == null)
      {
        drRelation = m_relationTable.NewRow();
        m_relationTable.Rows.Add(drRelation);
      }

      // An empty parentColumn marks a row that was just created, so the full pair is written
      // instead of appended.
      if (drRelation["parentColumn"].ToString().Trim().Length == 0)
      {
        drRelation["parentTable"] = parentColumn.Table.TableName.Trim();
        drRelation["childTable"] = childColumn.Table.TableName.Trim();
        drRelation["parentColumn"] = parentColumn.ColumnName.Trim();
        drRelation["childColumn"] = childColumn.ColumnName.Trim();

        return;
      }

      drRelation["parentColumn"] = drRelation["parentColumn"].ToString().Trim() + "," + parentColumn.ColumnName.Trim();
      drRelation["childColumn"] = drRelation["childColumn"].ToString().Trim() + "," + childColumn.ColumnName.Trim();
    }

    /// <summary>
    /// Clears the rows, but keeps the schema, of the published tables named in the relation table,
    /// using the "_Report_" prefix. Names that are not in the output data set are skipped.
    /// </summary>
    internal TzCommandError ClearTables(TzNetClient TZ_CI)
    {
      foreach (DataRow dr in m_relationTable.Rows)
      {
        DataTable dt = TZ_CI.ds_out.Tables["_Report_" + dr["parentTable"].ToString().Trim()];
        if (dt != null) dt.Clear();
        dt = TZ_CI.ds_out.Tables["_Report_" + dr["childTable"].ToString().Trim()];
        if (dt != null) dt.Clear();
      }

      return TzCommandError.Success;
    }

    /// <summary>
    /// Creates a filter with one row and no columns, so FilterRow and the row-based steps of
    /// GetFilter have a row to work on. Overrides add columns.
    /// </summary>
    internal virtual TzCommandError CreateFilter(TzNetClient TZ_CI)
    {
      m_reportFilter = new DataTable("ReportFilter");
      m_reportFilter.Rows.Add(m_reportFilter.NewRow());
      return TzCommandError.Success;
    }

    /// <summary>
    /// An empty string leaves the stored body unchanged. Any other text is stored as UTF-8 bytes.
    /// </summary>
    internal virtual void SetClientBody(string body)
    {
      if (body != string.Empty)
        m_reportRow[TzReportFrnFilter.Body].Value = Encoding.UTF8.GetBytes(body);
    }

    /// <summary>
    /// Report types without an access attribute are always allowed. Otherwise a license error is
    /// returned only when the overall status is not Licensed and the specific license type is also
    /// not licensed. After that, the user needs report access to the attribute's access area.
    /// </summary>
    protected virtual TzCommandError GetAccessError(TzNetClient TZ_CI)
    {
      TzAccessItemAttribute ai = TzAttributProvider.GetAttribute(this.Type, typeof(TzAccessItemAttribute)) as TzAccessItemAttribute;
      if (ai == null) return TzCommandError.Success;

      if (TzLicenseManager.GetInstance(TZ_CI.Login).Status != TzLicenseStatus.Licensed &&
          !TzLicenseManager.GetInstance(TZ_CI.Login).IsLicensed(ai.LicenseType))
        return TzCommandError.ActionNotLicensed;

      if (!TZ_CI.Access(ai.AccessArea, TzAccessMethod.Report))
        return TzCommandError.UserHasNoAccessToCommand;
      return TzCommandError.Success;
    }

    protected virtual void OnGetColumnsForRemove(List<string> colmns)
    {
      colmns.Add("FID");
      colmns.Add("ID");
    }

    /// <summary>
    /// Saves the current filter in two records. A filter record, keyed by report and client and
    /// either the named filter id or the default flag, is inserted or has its name updated. A body
    /// record holding the filter serialized as XML with schema is then inserted or updated for that
    /// filter id, and also for the fiscal year when the filter depends on it.
    /// </summary>
    internal virtual TzCommandError SaveReportFilter(TzNetClient TZ_CI)
    {
      TzCommandError err = TzCommandError.Success;

      TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.ReportFilter);

      int rows = 0;

      dbm.FrnFlt = dbm.FrnFlt.Empty | TzReportFilterFrnFilter.FiscalYear;
      dbm.Criteria.Add(TzReportFilterFilter.ReportFID, TzSQLOperator.Equal, ID, true);
      dbm.Criteria.Add(TzReportFilterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
      // A blank ReportFilterName means the default filter, so the lookup uses IsDefault instead of
      // the filter id.
      if (!string.IsNullOrWhiteSpace(ReportFilterName))
      {
        dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.Equal, ReportFilterID, true);
      }
      else
      {
        dbm.Criteria.Add(TzReportFilterFilter.IsDefault, TzSQLOperator.Equal, true, true);
      }

      err = dbm.dbCount(out rows);
      if (err != 0) return err;

      bool insert = false;
      // No matching filter record means a new one is inserted. Otherwise the existing one is
      // updated.
      if (rows == 0) insert = true;

      DataTable dtFlt = ReportFilter.Copy();
      DataSet dsFlt = new DataSet("ReportFilter");
      dsFlt.Tables.Add(ReportFilter.Copy());
      MemoryStream stream = new MemoryStream();
      // Writing the schema along with the data keeps column types when the body is read back by
      // SQLTransaction.GetTableFromBytes in GetFilter.
      dsFlt.WriteXml(stream, XmlWriteMode.WriteSchema);
      stream.Close();
      byte[] arrFlt = stream.ToArray();

      int rowsCount = 0;

      // With SingleSavedFilter, any other non-default filter of this report in the current fiscal
      // year under a different id blocks the save.
      if (!string.IsNullOrWhiteSpace(ReportFilterName) && SingleSavedFilter)
      {
        dbm.Table = TzTable.ReportFilter;
        dbm.Criteria.Add(TzReportFilterFrnFilter.FiscalYearFilterFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
        dbm.Criteria.Add(TzReportFilterFilter.ReportFID, TzSQLOperator.Equal, ID, true);
        dbm.Criteria.Add(TzReportFilterFilter.IsDefault, TzSQLOperator.Equal, false, true);
        dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.NotEqual, ReportFilterID, true);

        err = dbm.dbCount(out rowsCount);
        if (err != TzCommandError.Success) return err;
        if (rowsCount > 0) return TzCommandError.SavedFilterAlreadyExists;
      }

      dbm.Reset();

      dbm.DataRow = new TzReportFilterDataRow();
      dbm.SelFlt = dbm.SelFlt.Empty | TzReportFilterFilter.ReportFilterID;
      dbm.DataRow[TzReportFilterFilter.ClientFID].Value = TZ_CI.ClientID;
      dbm.DataRow[TzReportFilterFilter.ReportFID].Value = ID;
      // Default and name are both derived from ReportFilterName: a blank name saves the default
      // filter with an empty name.
      dbm.DataRow[TzReportFilterFilter.IsDefault].Value = string.IsNullOrWhiteSpace(ReportFilterName);
      dbm.DataRow[TzReportFilterFilter.Name].Value = string.IsNullOrWhiteSpace(ReportFilterName) ? string.Empty : ReportFilterName;

      if (insert)
      {
        err = dbm.dbInsert(out dtFlt);
      }
      else
      {
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzReportFilterFilter.Name;
        dbm.Criteria.Add(TzReportFilterFilter.ReportFID, TzSQLOperator.Equal, ID, true);
        dbm.Criteria.Add(TzReportFilterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
        dbm.Criteria.Add(TzReportFilterFilter.IsDefault, TzSQLOperator.Equal, string.IsNullOrWhiteSpace(ReportFilterName), true);
        if (!string.IsNullOrWhiteSpace(ReportFilterName))
        {
          dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.Equal, ReportFilterID, true);
        }
        err = dbm.dbUpdate(out dtFlt);
      }

      if (err != TzCommandError.Success) return err;

      // The filter id is read from the row returned by the insert or update, so a newly inserted
      // filter gets its id here before the body is saved.
      ReportFilterID = (int)dtFlt.Rows[0]["reportFilterID"];

      int rowsCount2 = 0;

      dbm.Table = TzTable.ReportFilterBody;
      dbm.SelFlt = dbm.SelFlt.All;

      if (IsFiscalYearDependentFilter)
      {
        dbm.Criteria.Add(TzReportFilterBodyFilter.FiscalYearFilterFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
      }

      dbm.Criteria.Add(TzReportFilterBodyFilter.ReportFilterFID, TzSQLOperator.Equal, ReportFilterID, true);

      err = dbm.dbCount(out rowsCount2);
      if (err != TzCommandError.Success) return err;

      dbm.Reset();

      dbm.DataRow = new TzReportFilterBodyDataRow();
      // Filters that do not depend on the fiscal year store their body under fiscal year -1.
      dbm.DataRow[TzReportFilterBodyFilter.FiscalYearFilterFID].Value = IsFiscalYearDependentFilter ? TZ_CI.FiscalYearID : -1;
      dbm.DataRow[TzReportFilterBodyFilter.Body].Value = arrFlt;
      dbm.DataRow[TzReportFilterBodyFilter.ReportFilterFID].Value = ReportFilterID;

      if (rowsCount2 == 0)
      {
        err = dbm.dbInsert();
      }
      else
      {
        dbm.UpdFlt = dbm.UpdFlt.Empty | TzReportFilterBodyFilter.Body;
        dbm.Criteria.Add(TzReportFilterBodyFilter.ReportFilterFID, TzSQLOperator.Equal, ReportFilterID, true);
        if (IsFiscalYearDependentFilter)
        {
          dbm.Criteria.Add(TzReportFilterBodyFilter.FiscalYearFilterFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
        }

        err = dbm.dbUpdate(out dtFlt);
      }

      return err;
    }

    internal virtual TzCommandError FinalyzeDataSet(TzNetClient TZ_CI)
    { return TzCommandError.Success; }

    /// <summary>
    /// Sorts the caller's list in place and merges runs of consecutive values into [start, end]
    /// pairs. For example, 5, 3, 4, 9 gives [3,5] and [9,9]. A duplicate value differs by 0, not 1,
    /// so it starts a new single-value interval.
    /// </summary>
    protected List<int[]> GetInteravls(List<int> list)
    {
      list.Sort();
      List<int[]> intervals = new List<int[]>();
      int[] lastInterval = null;
      foreach (var v in list)
      {
        if (lastInterval != null && v - lastInterval[1] == 1)
        {
          lastInterval[1] = v;
        }
        else
        {
          lastInterval = new[] { v, v };
          intervals.Add(lastInterval);
        }
      }

      return intervals;
    }

    /// <summary>
    /// Builds a SQL condition for the field. Ranges become BETWEEN terms joined by OR, and single
    /// values are collected into one IN list added last. For example, [3,5] and [9,9] on field x
    /// give " ( x BETWEEN 3 AND 5 OR x IN (9) ) ". An empty list gives "x IN (-1)" so the clause is
    /// still valid.
    /// </summary>
    protected string GetCriteria(string fieldName, List<int[]> intervals)
    {
      string crit = string.Empty;
      string inCrit = string.Empty;
      foreach (var v in intervals)
      {
        if (v[0] == v[1])
        {
          inCrit += (inCrit == string.Empty ? string.Empty : " , ") + v[0];
        }
        else
        {
          crit += (crit == string.Empty ? string.Empty : " OR ") + fieldName + " BETWEEN " + v[0] + " AND " + v[1];
        }
      }

      if (inCrit != string.Empty)
        crit += (crit == string.Empty ? string.Empty : " OR ") + fieldName + " IN (" + inCrit + ")";

      return " ( " + (crit == string.Empty ? fieldName + " IN (-1) " : crit) + " ) ";
    }

    /// <summary>
    /// Collects the names from OnGetColumnsForRemove, which by default adds FID and ID.
    /// </summary>
    internal string[] GetColumnsForRemove()
    {
      List<string> colms = new List<string>();
      OnGetColumnsForRemove(colms);
      return colms.ToArray();
    }

    /// <summary>
    /// Main read path. It records usage, checks access, loads the filter and runs GetDataMember
    /// with the data view chosen by the filter, then restores the caller's current view. It then
    /// publishes the data member, filter, report row, formats, relations, current date, client,
    /// fiscal year and parsed strings into ds_out. Any step that fails returns its error at once.
    /// </summary>
    internal TzCommandError GetDataSet(TzNetClient TZ_CI, bool getForEdit, DataTable dtFilter, bool holdDataView)
    {
      TelemetryExtensions.TrackReportUsage(TelbeNix.Core.Online.ServiceLocator.TelemetryClient, ID, Name, Type);
      m_isGetForEdit = getForEdit;

      TzCommandError err = this.GetAccessError(TZ_CI);
      if (err != TzCommandError.Success)
        return err;

      err = GetFilter(TZ_CI, dtFilter);
      if (err != TzCommandError.Success)
      {
        return err;
      }

      TzDataView outerDataView = TZ_CI.CurrentView;

      TzDBDataViewManager dataView = null;
      // With holdDataView, a data view named in the filter is loaded and held only if the report
      // attribute allows its kind. Otherwise the filter's id is cleared. Without an id, the
      // current view stays only when it has an empty ID and an allowed kind.
      if (holdDataView)
      {
        if ((Guid)m_reportFilter.Rows[0]["dataViewFID"] != Guid.Empty)
        {
          err = TzDBDataViewManager.GetInstance(TZ_CI, (Guid)m_reportFilter.Rows[0]["dataViewFID"], ref dataView);
          if (err == TzCommandError.Success && dataView != null &&
              new List<TzDataViewEnum>(m_report.DataViewTypes).Contains(dataView.DataViewEnum))
          {
            m_reportFilter.Rows[0]["dataViewFID"] = dataView.ID;
            dataView.Hold();
          }
          else
          {
            m_reportFilter.Rows[0]["dataViewFID"] = Guid.Empty;
          }
        }
        else if (TZ_CI.CurrentView == null || TZ_CI.CurrentView.ID != Guid.Empty ||
                  !new List<TzDataViewEnum>(m_report.DataViewTypes).Contains(TZ_CI.CurrentView.DataViewEnum))
        {
          TZ_CI.CurrentView = null;
        }
      }
      err = GetDataMember(TZ_CI);

      if (err != TzCommandError.Success)
      {
        return err;
      }

      if (dataView != null)
        dataView.Unhold();

      // The caller's current view is put back after GetDataMember has run, whatever the steps
      // above set it to.
      TZ_CI.CurrentView = outerDataView;

      DataTable dtReport = null;

      err = GetDataTable(TZ_CI, ref dtReport, getForEdit);

      if (err != TzCommandError.Success)
      {
        return err;
      }
      DataTable dtDataFormatForType = null;
      TzDBManager dbm = new TzDBManager(TZ_CI);
      dbm.Table = TzTable.ReportTypeDefaultFormat;
      dbm.SelFlt = dbm.SelFlt.All;
      dbm.Criteria.Add(TzReportTypeFilter.ReportTypeFID, TzSQLOperator.Equal, (int)this.Type, true);
      dbm.Criteria.Add(TzReportTypeFilter.RepLanguageFID, TzSQLOperator.Equal, TZ_CI.RepLanguageID, true);
      dbm.Criteria.Add(TzReportTypeFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
      err = dbm.dbSelect(out dtDataFormatForType);
      if (err != TzCommandError.Success)
      {
        return err;
      }

      // A blank row is added when no default format exists, so the published format table always
      // has one row.
      if (dtDataFormatForType.Rows.Count == 0)
      {
        dtDataFormatForType.Rows.Add(dtDataFormatForType.NewRow());
      }

      // Only a named, non-default saved filter changes the title, giving "report name: filter
      // name".
      if (ReportFilterID != -1)
      {
        DataTable dtTitle = null;
        dbm.Table = TzTable.ReportFilter;
        dbm.SelFlt = dbm.SelFlt.Empty
          | TzReportFilterFilter.Name
          | TzReportFilterFilter.ReportFilterID
          | TzReportFilterFilter.ReportFID;
        // der Titel ist der Name des gespeicherten Filters (SelFlt); eine Titelspalte hat die Tabelle ReportFilter hier nicht
        dbm.FrnFlt = dbm.FrnFlt.Empty;
        dbm.Criteria.Add(TzReportFilterFilter.ReportFilterID, TzSQLOperator.Equal, ReportFilterID, true);
        dbm.Criteria.Add(TzReportFilterFilter.IsDefault, TzSQLOperator.Equal, false, true);
        err = dbm.dbSelect(out dtTitle);
        if (err != TzCommandError.Success)
        {
          return err;
        }

        if (dtTitle.Rows.Count > 0)
        {
          dtReport.Rows[0]["name"] = string.Format("{0}: {1}", dtReport.Rows[0]["name"], dtTitle.Rows[0]["name"]);
        }
      }

      // AddOutReportTable renames the passed table itself, so the DataMember and filter tables
      // keep the "_Report_" prefix after this call.
      AddOutReportTable(TZ_CI, DataMember);
      AddOutReportTable(TZ_CI, ReportFilter);
      AddOutReportTable(TZ_CI, dtReport);
      AddOutReportTable(TZ_CI, dtDataFormatForType);

      if (m_relationTable.Rows.Count > 0)
        AddOutReportTable(TZ_CI, m_relationTable);

      // Local date and time values are written as text columns, with the month name taken from the
      // current culture.
      DataTable tmpTable = new DataTable("Current_Date");
      tmpTable.Columns.Add("Date");
      tmpTable.Columns.Add("Time");
      tmpTable.Columns.Add("Day");
      tmpTable.Columns.Add("Month");
      tmpTable.Columns.Add("Month_name");
      tmpTable.Columns.Add("Year");
      tmpTable.Columns.Add("Day_of_week");
      DataRow rCurr = tmpTable.NewRow();
      rCurr["Date"] = DateTime.Today.ToShortDateString();
      rCurr["Time"] = DateTime.Now.TimeOfDay;
      rCurr["Day"] = DateTime.Today.Day;
      rCurr["Month"] = DateTime.Today.Month;
      rCurr["Month_name"] = DateTime.Today.ToString("MMMM");
      rCurr["Year"] = DateTime.Today.Year;
      rCurr["Day_of_week"] = DateTime.Today.DayOfWeek;
      tmpTable.Rows.Add(rCurr);
      AddOutReportTable(TZ_CI, tmpTable);

      // The client and fiscal-year tables are added only when they are not already in ds_out. They
      // are named directly rather than through AddOutReportTable.
      if (!TZ_CI.ds_out.Tables.Contains("_Report_CurrentClient"))
      {
        dbm.Table = TzTable.Client;
        dbm.SelFlt = dbm.SelFlt.All;
        // die Spalten des Mandanten mit seiner Leitwährung; die übrigen Verweise (Erweiterung, Bild, Land, Einstellungen des
        // Benutzers und Zähler der Mandantenliste) braucht der Bericht nicht, einige sind in diesem Schema keine Spalten
        dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.currencyCode;
        dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
        DataTable dtClient = null;

        err = dbm.dbSelect(out dtClient);
        if (err != TzCommandError.Success)
        {
          return err;
        }
        dtClient.TableName = "_Report_CurrentClient";
        if (dtClient != null)
          TZ_CI.AddOutTable(dtClient);
      }

      // Publishes the current fiscal year with the previous year's name and dates added as prev
      // columns. Both selects must return a row.
      if (!TZ_CI.ds_out.Tables.Contains("_Report_FiscalYear"))
      {
        dbm.Table = TzTable.FiscalYear;
        dbm.SelFlt = dbm.SelFlt.Empty
          | TzFiscalYearFilter.Name
          | TzFiscalYearFilter.DateFrom
          | TzFiscalYearFilter.DateUntil
          ;
        dbm.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);

        DataTable dtFiscalYear = null;

        err = dbm.dbSelect(out dtFiscalYear);
        if (err != TzCommandError.Success)
        {
          return err;
        }

        dbm.Table = TzTable.FiscalYear;
        dbm.SelFlt = dbm.SelFlt.Empty
          | TzFiscalYearFilter.Name
          | TzFiscalYearFilter.DateFrom
          | TzFiscalYearFilter.DateUntil
          ;
        dbm.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.PreviousFiscalYearID, true);

        DataTable dtFiscalYearPrev = null;

        err = dbm.dbSelect(out dtFiscalYearPrev);
        if (err != TzCommandError.Success)
        {
          return err;
        }

        dtFiscalYear.Columns.Add("prevName", typeof(string));
        dtFiscalYear.Columns.Add("prevDateFrom", typeof(DateTime));
        dtFiscalYear.Columns.Add("prevDateUntil", typeof(DateTime));
        dtFiscalYear.Rows[0]["prevName"] = dtFiscalYearPrev.Rows[0]["name"];
        dtFiscalYear.Rows[0]["prevDateFrom"] = dtFiscalYearPrev.Rows[0]["dateFrom"];
        dtFiscalYear.Rows[0]["prevDateUntil"] = dtFiscalYearPrev.Rows[0]["dateUntil"];

        dtFiscalYear.TableName = "_Report_FiscalYear";

        TZ_CI.AddOutTable(dtFiscalYear);
      }

      err = GetStrings(dbm, TZ_CI.ClientID, TZ_CI.RepLanguageID);

      if (err != TzCommandError.Success)
      {
        return err;
      }

      // The builder is pointed at the output data set after all the tables above are added and
      // before the parsed string table is built.
      m_stringBuilder.DS = TZ_CI.ds_out;

      DataTable dtParsedString = m_stringBuilder.GetParsedStringDataTable();
      AddOutReportTable(TZ_CI, dtParsedString);



      return err;
    }

    /// <summary>
    /// Replaces the reportBody column, which holds bytes, with a string column holding their UTF-8
    /// text. DBNull becomes an empty string. Because the column is dropped and added again for the
    /// whole table, the values of any other rows are lost and the column moves to the end.
    /// </summary>
    internal static void ConvertToClientBody(DataRow dr)
    {
      string body = string.Empty;

      if (!(Convert.IsDBNull(dr["reportBody"])))
      {
        body = Encoding.UTF8.GetString((byte[])dr["reportBody"]);
      }

      dr.Table.Columns.Remove("reportBody");
      dr.Table.Columns.Add("reportBody", typeof(string));

      dr["reportBody"] = body;
    }

    /// <summary>
    /// Replaces reportBody with a byte array column. A string is encoded as UTF-8, bytes are kept
    /// as they are, and a null or empty string gives a one-element array instead of an empty or
    /// null value. The same whole-table column replacement applies as in ConvertToClientBody.
    /// </summary>
    internal static void ConvertToServerBody(DataRow dr)
    {
      string body = string.Empty;
      byte[] arr = new byte[1];

      if (dr.Table.Columns["reportBody"].DataType.Equals(typeof(string)))
      {
        if (!(Convert.IsDBNull(dr["reportBody"])))
        {
          body = (string)dr["reportBody"];
        }

        if (body != string.Empty)
        {
          arr = Encoding.UTF8.GetBytes(body);
        }
      }
      else
      {
        if (!(Convert.IsDBNull(dr["reportBody"])))
        {
          arr = (byte[])dr["reportBody"];
        }
      }

      dr.Table.Columns.Remove("reportBody");
      dr.Table.Columns.Add("reportBody", typeof(byte[]));

      dr["reportBody"] = arr;
    }

    /// <summary>
    /// Prefixes the passed table's own name before adding it, so adding the same table twice would
    /// prefix it twice.
    /// </summary>
    protected static void AddOutReportTable(TzNetClient TZ_CI, DataTable dt)
    {
      dt.TableName = "_Report_" + dt.TableName;
      TZ_CI.AddOutTable(dt);
    }

    /// Helper method to add out table for type of report filter
    protected static void AddOutReportFilterTable(TzNetClient TZ_CI, DataTable dt)
    {
      // Renames the passed table with the "_ReportFilter_" prefix, which GetOutReportFilterTable
      // and RemoveOutReportFilterTable expect.
      dt.TableName = "_ReportFilter_" + dt.TableName;
      TZ_CI.AddOutTable(dt);
    }

    protected static DataTable GetOutReportFilterTable(TzNetClient TZ_CI, string tableName)
    {
      // Returns null when no table with the prefixed name exists.
      return TZ_CI.ds_out.Tables["_ReportFilter_" + tableName];
    }

    protected static void RemoveOutReportFilterTable(TzNetClient TZ_CI, string tableName)
    {
      // DataTableCollection.Remove by name throws ArgumentException when the table is not present,
      // so the table must have been added first.
      TZ_CI.ds_out.Tables.Remove("_ReportFilter_" + tableName);
    }
  }
}
