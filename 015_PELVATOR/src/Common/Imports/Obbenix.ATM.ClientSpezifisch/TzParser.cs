/*
 * Runs a subclass's parsing on a background STA thread and collects the rows into an in-memory
 * DataSet. That DataSet is then written, with its schema, to an XML file in a temp or configured
 * folder. Start builds per-table parse info and empty result tables, launches the thread and
 * blocks until Process signals that it has begun. Subclasses feed rows through InsertRow and
 * request lookup tables through OnNeedData, which caches them in a second DataSet that
 * GetNeededVAT searches. Process ends by raising either DataParsed or BreakParsed, and
 * Done/Dispose releases the connection, the thread and both DataSets.
 */
using System;
using System.IO;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using IxtaVik;
using PelriDor;
using TelbeNix;
using System.Data.OleDb;
using System.Collections;

namespace ATM
{
    #region class TzParserUserException

    /// <summary>
    /// Caught in Process and treated like a thread abort, so BreakParsed reports byUser as true
    /// with a null exception.
    /// </summary>
    public class TzParserUserException : Exception
    {
        public TzParserUserException() : base() { }
    }

    #endregion

    #region class TzParserEventArgs

    /// <summary>
    /// OnNeedData reads TableEnum and expects a NeedData handler to put the requested table into
    /// DataTable.
    /// </summary>
    public class TzParserEventArgs : EventArgs
    {
        public Guid ClientGuid = Guid.Empty;
        public TzTable TableEnum;
        public DataTable DataTable;
        public DataSet DataSet;
        public DateTime Date = DateTime.MinValue;
    }

    #endregion

    public abstract class TzParser : IDisposable
    {
        #region Události delegáti
        /// <summary>
        /// Raised only by OnNeedData, and only the first time a given table is requested.
        /// </summary>
        public event TzParserNeedDataEventHandler NeedData;

        /// <summary>
        /// Raised from the worker thread, so UI handlers must marshal to their own thread.
        /// </summary>
        public event NullEventHandler DataParsed;

        /// <summary>
        /// Receives the error text, whether the stop counts as a user cancellation, and the caught
        /// exception, which is null for cancellations.
        /// </summary>
        public event ParserExceptionEventHandler BreakParsed;

        /// <summary>
        /// Raised at most once per run, after ThreadMethod, and only when unknownColumns is
        /// non-empty.
        /// </summary>
        public event ParserMessageEventHandler MessageAppeared;
        #endregion

        #region Události
        public event StringEventHandler InfoShowed;

        protected virtual void OnInfoShowed(string msg)
        {
            if (InfoShowed != null)
                InfoShowed(msg);
        }

        protected virtual void OnDataImported()
        {
            if (DataParsed != null)
                DataParsed();
        }

        protected virtual void OnBreakImported(string message, bool byUser, Exception ex)
        {
            if (BreakParsed != null)
                BreakParsed(message, byUser, ex);
        }
        #endregion

        #region Členské proměnné

        public PelriDor.TzForm OwnerForm;
        public int IncreaseDateYearsValue;

        protected Thread importThread;
        protected String errMessage;
        protected DataSet resultDS;
        protected String filePath;
        protected String docFilePath;
        protected String logFilePath;
        protected OleDbConnection connection;
        protected Boolean successfuly;
        protected Hashtable hashTables;
        /// <summary>
        /// Signalled at the top of Process so that Start returns only once the worker is running.
        /// </summary>
        protected AutoResetEvent threadSync;
        protected TzImportSettings settings;
        /// <summary>
        /// InsertRow writes this value into the client FID column of each accepted row, so it must
        /// be set before parsing begins.
        /// </summary>
        protected int clientFID = -1;
        protected Guid defClientGuid = Guid.Empty;
        protected bool allowUnknownObjects = true;
        /// <summary>
        /// Cleared at the start of each run; if anything is added during ThreadMethod,
        /// MessageAppeared is raised.
        /// </summary>
        protected string unknownColumns = String.Empty;

        /// <summary>
        /// Cache of lookup tables delivered through NeedData, keyed by table name.
        /// </summary>
        protected DataSet neededDS;
        protected TzDataRow fiscalYear;
        #endregion

        #region Constructors
        public TzParser(TzImportSettings settings)
        {
            this.settings = settings;
        }
        #endregion

        #region Metody
        private void Process()
        {
            Exception exception = null;
            this.errMessage = String.Empty;
            bool isUserCancel = false;
            // Set before the try block, so Start's WaitOne is released even if everything after it
            // throws.
            threadSync.Set();

            try
            {
                String tempDir = Path.Combine(TzTypesSettings.GetTempDirectory(), "Parsing");
                // When parsing files are to be kept, the configured folder replaces the temp
                // subfolder.
                if (settings.IsSaveParsingFiles) tempDir = settings.ParsingFolder;
                if (!Directory.Exists(tempDir)) Directory.CreateDirectory(tempDir);
                // With tempDir "C:\Tmp\Parsing" and parserName "X", this gives
                // "C:\Tmp\Parsing\X.xml" and, on the next line, "C:\Tmp\Parsing\X.log".
                filePath = String.Format(@"{0}\{1}.xml", tempDir, settings.parserName);
                logFilePath = String.Format(@"{0}\{1}.log", tempDir, settings.parserName);
                unknownColumns = String.Empty;
                // Applied to the worker thread so that number and date handling inside
                // ThreadMethod follows the settings' culture; an unknown culture name throws and
                // lands in the generic catch.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(settings.CultureName);
                ThreadMethod();

                if (!String.IsNullOrEmpty(unknownColumns) && MessageAppeared != null) MessageAppeared(TzLocalization.CreateText(156509, "There are unknown columns in datasource"),
                    TzLocalization.CreateText(156509, "There are unknown columns in datasource") + ":", unknownColumns);

                // Before the XML is written, drops from each filtered table the columns named by
                // that table's RemoveColumnFilter.
                foreach (TzTable table in settings.TableFilter)
                {
                    TableParseInfo info = (TableParseInfo)hashTables[table];
                    DataTable dt = resultDS.Tables[info.TableName];
                    if (dt != null)
                    {
                        foreach (Enum columnFilter in info.RemoveColumnFilter)
                        {
                            String colName = columnFilter.ToString();
                            if (dt.Columns.Contains(colName)) dt.Columns.Remove(colName);
                        }
                    }
                }

                // Debug mode shifts the years of the result's date values by
                // IncreaseDateYearsValue.
                if (TzTypesSettings.isDebugMode)
                    TzUtils.IncreaseDataSetDateYear(resultDS, IncreaseDateYearsValue);

                // The schema is written alongside the data so that ReloadDS can read the file back
                // with its column definitions.
                resultDS.WriteXml(filePath, XmlWriteMode.WriteSchema);
            }
            catch (ThreadAbortException)
            {
                // Without ResetAbort the exception would be rethrown at the end of the catch, and
                // the cancellation would never reach BreakParsed.
                Thread.ResetAbort();
                isUserCancel = true;
                errMessage = TzLocalization.CreateText(156503, "Parsing cancelled by user");
            }
            catch (TzParserUserException)
            {
                isUserCancel = true;
                errMessage = TzLocalization.CreateText(156503, "Parsing cancelled by user");
            }
            catch (Exception ex)
            {
                errMessage = ex.Message;
                exception = ex;
            }

            // The outcome depends only on errMessage, which is also what the Success property
            // checks.
            if (String.IsNullOrEmpty(errMessage))
            {
                OnInfoShowed(TzLocalization.CreateText(150410, "Parsing completed"));
                OnDataImported();
            }
            else
            {
                OnInfoShowed(TzLocalization.CreateText(150411, "Parsing cancelled"));
                OnBreakImported(errMessage, isUserCancel, exception);
            }
        }

        /// <summary>
        /// Each call rebuilds both DataSets and the parse info; hashTables gets an entry for every
        /// default table, not only those in settings.TableFilter.
        /// </summary>
        public virtual void Start()
        {
            resultDS = new DataSet();
            neededDS = new DataSet();

            /////////////////////////////////////////////////////
            // Filling hashTables
            hashTables = new Hashtable();

            foreach (TzTable table in TzTypesSettings.DefaultTableFilter)
            {
                var tableInfo = TzTableProvider.Instance[table];

                // The result table's schema is built from the same combined primary, validation
                // and include filter, while TableParseInfo also receives the validation filter on
                // its own.
                TzFilter filter = new TzFilter(tableInfo.FilterPrimary) | tableInfo.FilterValidation | tableInfo.FilterInclude;
                hashTables.Add(table, new TableParseInfo(table, filter, new TzFilter(tableInfo.FilterValidation), tableInfo.TableName, 0));
                DataTable dt = new TzDataRow(table).CreateTableSchema(filter);
                resultDS.Tables.Add(dt);
            }

            /////////////////////////////////////////////////////
            successfuly = true;
            threadSync = new AutoResetEvent(false);
            importThread = new Thread(Process);
            importThread.SetApartmentState(ApartmentState.STA);
            // As a background thread, it does not keep the process alive if the application exits
            // mid-parse.
            importThread.IsBackground = true;
            importThread.Start();
            //Aufwarten bis der thread gestartet ist
            threadSync.WaitOne();
        }

        /// <summary>
        /// Walks the matching rows in table order and returns the last one whose VALID_FROM is not
        /// after date, stopping at the first later row. This assumes the rows are in ascending
        /// VALID_FROM order; for rows valid from A&lt;B&lt;C and a date between B and C, B's row is
        /// returned. The result is null when there is no VAT table, no matching code, or the first
        /// row is already later.
        /// </summary>
        public TzDataRow GetNeededVAT(String vatCode, DateTime date)
        {
            DataTable dt = neededDS.Tables["VAT"];
            if (dt != null)
            {
                String columnName = TzAttributProvider.GetShortName(TzVATFilter.CODE);
                // Doubling apostrophes keeps a quote in the code from ending the filter literal; a
                // null code searches for an empty string.
                String escapedCode = (vatCode ?? String.Empty).Replace("'", "''");
                DataRow[] rows = dt.Select(columnName + " = '" + escapedCode + "'", "", DataViewRowState.CurrentRows);
                if (rows != null && rows.Length > 0)
                {
                    TzDataRow oldRow = null;
                    foreach (DataRow row in rows)
                    {
                        var newRow = new TzDataRow(row);
                        if (newRow[TzVATFrnFilter.VALID_FROM].DateValue > date) break;
                        oldRow = newRow;
                    }
                    return oldRow;
                }
            }
            return null;            
        }
        #region Overloaded template methods
        /// <summary>
        /// Rows of tables outside the settings' filter are dropped silently, as is any row that
        /// TableParseInfo.AddRow rejects.
        /// </summary>
        protected void InsertRow(TzDataRow row)
        {
            if (!Settings.TableFilter.Contains(row.TableEnum)) return;

            var clientFIDColumn = row.TableInfo.enumClientFID;
            if (clientFIDColumn != null)
            {
                row[clientFIDColumn].Value = clientFID;
            }
            if (!((TableParseInfo)hashTables[row.TableEnum]).AddRow(row)) return;
            DataRow newRow = resultDS.Tables[row.TableName].NewRow();
            row.CopyToDataRow(newRow, true);
            resultDS.Tables[row.TableName].Rows.Add(newRow);
        }

        /// <summary>
        /// If a handler leaves DataTable null, nothing is cached and the next request raises
        /// NeedData again.
        /// </summary>
        public void OnNeedData(TzParserEventArgs args)
        {
            var tableName = TzTableProvider.Instance[args.TableEnum].TableName;
            if (neededDS.Tables.Contains(tableName)) // Jestliže už byly potřeba data v tabulce načteny
            {
                args.DataTable = neededDS.Tables[tableName];
                return;
            }
            if (NeedData != null)
                NeedData(args); // Načtení tabulky ze vstupních dat
            if (args.DataTable != null)
                neededDS.Tables.Add(args.DataTable);
        }

        #endregion

        #region virtual metody
        /// <summary>
        /// Subclasses override this to do the actual parsing; it runs on the worker thread inside
        /// Process's try block.
        /// </summary>
        protected virtual void ThreadMethod() { }
        #endregion

        /// <summary>
        /// The connection is closed only while successfuly is true; the thread is aborted before
        /// the DataSets it may still be filling are disposed.
        /// </summary>
        protected virtual void Done()
        {
            if (successfuly && connection != null)
            {
                if (connection.State != ConnectionState.Closed) connection.Close();  
                connection.Dispose();
                connection = null;
            }

            if (importThread != null)
            {
                Abort();
                importThread = null;
            }

            if (resultDS != null)
            {
                resultDS.Dispose();
                resultDS = null;
            }

            if (neededDS != null)
            {
                neededDS.Dispose();
                neededDS = null;
            }

            if (threadSync != null)
            {
                threadSync.Close();
                threadSync = null;
            }
        }

        /// <summary>
        /// The abort surfaces in Process as ThreadAbortException, which is then reported as a user
        /// cancellation.
        /// </summary>
        public virtual void Abort()
        {
            if (importThread != null && importThread.IsAlive)
                importThread.Abort();
        }

        /// <summary>
        /// Znovunačíst deset z XML filu
        /// </summary>
        public void ReloadDS()
        {
            // Replaces the current result with the XML that Process wrote; if the file is missing,
            // the result is an empty DataSet.
            if (resultDS != null)
                resultDS.Dispose();
            resultDS = new DataSet();
            if (File.Exists(filePath))
                resultDS.ReadXml(filePath, XmlReadMode.Auto);
        }
        #endregion

        #region Attributes

        #region Local constant
        /// <summary>
        /// The two numbering groups share values (for example, LSV1 and ESR15 are both 1, and LSV9
        /// and IBAN are both 9), so a value alone does not show which group it came from.
        /// </summary>
        public const int ZAHLUNGSART_MANUAL = 0;
        public const int ZAHLUNGSART_LSV1 = 1;
        public const int ZAHLUNGSART_LSV2 = 2;
        public const int ZAHLUNGSART_LSV3 = 3;
        public const int ZAHLUNGSART_LSV9 = 9;
        public const int ZAHLUNGSART_ESR15 = 1;
        public const int ZAHLUNGSART_ESR16 = 2;
        public const int ZAHLUNGSART_ESR27 = 3;
        public const int ZAHLUNGSART_ROTER_BANK = 4;
        public const int ZAHLUNGSART_ROTER_POST = 5;
        public const int ZAHLUNGSART_ROTER_TRUEHAND = 6;
        public const int ZAHLUNGSART_POSTMANDANT = 7;
        public const int ZAHLUNGSART_FREMDWAEHRUNG = 8;
        public const int ZAHLUNGSART_IBAN = 9;
        public const int ZAHLUNGSART_NON = 10;
        public const int ZAHLUNGSART_QRR = 11;
        public const int ZAHLUNGSART_SCOR = 12;
        #endregion
        public DataSet ResultDS { get { return resultDS; } }
        public bool isVATSwissRounded = true;

        public Hashtable Data { get { return this.hashTables; } }
        public TzFilter TableFilter { get { return settings.TableFilter; } }

        public String FilePath { get { return filePath; } }
        public String LogFilePath { get { return logFilePath; } }
        public TzImportSettings Settings { get { return settings; } }
        public bool AllowUnknownObjects { get { return allowUnknownObjects; } set { allowUnknownObjects = value; } }
        /// <summary>
        /// True pokud v errMessage se nenachází chybová hláška
        /// </summary>
        public bool Success { get { return string.IsNullOrEmpty(errMessage); } }
        public int ClientFID { get { return this.clientFID; } set { this.clientFID = value; } }
        public Guid ClientGuid { get; set; }
        public Guid DefClientGuid { get { return this.defClientGuid; } set { this.defClientGuid = value; } }
        public String DocsFilePath { get { return docFilePath; } protected set { this.docFilePath = value; } }
        public TzDataRow FiscalYear { get { return fiscalYear; } set { fiscalYear = value; } }
        #endregion

        #region IDisposable Member
        /// <summary>
        /// Dispose just calls Done, so the overriding rules of Done apply here as well.
        /// </summary>
        public virtual void Dispose()
        {
            Done();
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
