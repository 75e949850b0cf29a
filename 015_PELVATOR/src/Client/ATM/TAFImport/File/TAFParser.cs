/*
 * Reads import data either from one text file of nested brace-delimited records or from CSV files,
 * and turns each record into a TAFObject kept in a per-table TAFTableInfo. The constructor builds
 * a registry of table infos keyed by upper-cased table name and, for CSV input, works out which
 * file feeds which table. ThreadMethod runs the import: it calls Reset, queues extra rows such as
 * client and fiscal year, parses the source, and runs Init, PreProcessing, Processing and Insert
 * over the filtered tables. Each of those passes finishes for every table before the next one
 * starts. The Find* lookups, the shared ID counter and the added-row tables tie the table objects
 * together during those passes.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Resources;

using IxtaVik;
using TelbeNix;

namespace ATM
{
	/// <summary>
	/// Parser behind the TzParser base. ThreadMethod does the work, and the public lookups (Find*,
	/// NewID, AddonTable, GetVATConverted) are there for the TAF objects, which reach back through
	/// their Parser field.
	/// </summary>
	public class TAFParser : TzParser
	{
		public const int USUAL_POSTING = 0;
		public const int CC_POSTING = 1;
		public const int VAT_POSTING = 2;
		public const int VAT100_POSTING = 3;

		/// <summary>
		/// Every TAFTable enum value found by TzAttributProvider.GetEnums, including tables outside
		/// tableTafFilter.
		/// </summary>
		private IList listTAFTables;
        /// <summary>
        /// Upper-cased tafTableName mapped to TAFTableInfo. Contains and GetTableInfo upper-case
        /// their argument too, so table names match regardless of case.
        /// </summary>
        private Hashtable hashTAFTables;
	    /// <summary>
	    /// Rows the parser creates itself (client, fiscal year, VAT period, COA, defaults). They
	    /// are inserted after all TAF objects, at the end of ThreadMethod.
	    /// </summary>
	    private TzDataSet AddonsDS;

		private TzNumberArray partyNumArray;
		private TzNumberArray numArray;

		private string tafPath;
		private string csvPath;
        /// <summary>
        /// The tables that are read from CSV, initialised, processed and inserted. TAFTable.Blg
        /// stands for TAFTable.Bk wherever CSV files are resolved.
        /// </summary>
        private TzFilter tableTafFilter;
        private TzVATConverter vatConverter;

	    /// <summary>
	    /// Decides which of tafPath or csvPath the constructor fills. The other one stays null.
	    /// </summary>
	    private TAFParserSource source;

        /// <summary>
        /// Created only for CSV input, with one entry per file to read, in the order ThreadMethod
        /// reads them.
        /// </summary>
        private List<CSVFileInfo> csvFiles;

	    /// <summary>
	    /// Cleared by Reset at the start of each run, so entries do not carry over between imports.
	    /// </summary>
	    internal Dictionary<TAFPlanObject, PlanData> dictPlan = new Dictionary<TAFPlanObject, PlanData>();
        internal Dictionary<string, Persons> dictAdrPerson = new Dictionary<string, Persons>();

		public TzVATConverter VATConverter { get { return vatConverter; } }

		public TzNumberArray PartyNumArray { get { return partyNumArray; } }
		public TzNumberArray NumArray { get { return numArray; } }

		/// <summary>
		/// Counter behind NewID. Reset sets it back to 1, so the first NewID after Reset returns 1.
		/// </summary>
		int id = 1;

	    /// <summary>
	    /// Set in ThreadMethod from the import kind. It controls whether a VAT period row is added
	    /// next to the new fiscal year.
	    /// </summary>
	    bool createVATPeriod = true;

        /// <summary>
        /// Readonly, yet the constructor may still change it: to the separator in the settings, or
        /// to the one CSV detection finds.
        /// </summary>
        public readonly char csvSeparator = ',';

        internal List<string> AdrIds = new List<string>();

	    /// <summary>
	    /// Maps a bank's trimmed Norm value to the FID given to it in ThreadMethod. Hashtable.Add
	    /// throws on a duplicate key, so Norm values must be distinct within one load.
	    /// </summary>
	    internal Hashtable hashBanks;
		
        /// <summary>
        /// Path is a TAF file for TAF input, and a directory or a single CSV file for CSV input.
        /// Sub-steps are listed in the order they run.
        /// </summary>
        public TAFParser(TzImportSettings settings, string path, TAFParserSource source)
            : base(settings)
		{
            this.source = source;

		    switch (source)
		    {
		    case TAFParserSource.TAF:
		        tafPath = path;
                break;

            case TAFParserSource.CSV:
		        csvPath = path;
		        break;
		    }

            // The union of flags also sets which tables the later passes visit.
            this.tableTafFilter = TzFilter.EmptyFilter 
                | TAFTable.Acc
                | TAFTable.Plan
                | TAFTable.FCur
                | TAFTable.Tax
                | TAFTable.Zab
                | TAFTable.BAcc
                | TAFTable.Adr
                | TAFTable.Kont
                | TAFTable.PKd
                | TAFTable.PKk
                | TAFTable.OPd
                | TAFTable.OPk
                | TAFTable.Blg;

            // Every enum value is registered, even those outside tableTafFilter, so
            // CreateTAFObject and GetTableInfo can resolve any table name.
            listTAFTables = TzAttributProvider.GetEnums(typeof(TAFTable));
            hashTAFTables = new Hashtable(listTAFTables.Count);
            hashBanks = new Hashtable();

            foreach (TAFTable tafTable in listTAFTables)
            {
                TAFTableAttribute attribute = GetAttribute(tafTable, typeof(TAFTableAttribute)) as TAFTableAttribute;
                TAFTableInfo value = new TAFTableInfo(tafTable, attribute);
                // Hashtable.Add throws if two tables share a name once upper-cased.
                hashTAFTables.Add(value.tafTableName.ToUpper(), value);
            }

		    if (source == TAFParserSource.CSV)
		    {
                this.csvSeparator = settings.IsCommaSeparator ? ',' : ';';

                csvFiles = new List<CSVFileInfo>();
                // If the path is a directory, each filtered table whose attribute names a csvFile
                // gets a file entry under that directory. Whether the file exists is checked only
                // when reading.
                if (Directory.Exists(this.csvPath))
                {
                    foreach (TAFTable tafTable in tableTafFilter)
                    {
                        TAFTable tt = tafTable;
                        // There is no CSV file for Blg. Its rows come from the Bk file, and
                        // ThreadMethod later groups Bk objects into Blg objects.
                        if (tt == TAFTable.Blg)
                        {
                            tt = TAFTable.Bk;
                        }

                        TAFTableAttribute attribute = GetAttribute(tt, typeof(TAFTableAttribute)) as TAFTableAttribute;
                        if (!String.IsNullOrEmpty(attribute.csvFile))
                        {
                            CSVFileInfo info = new CSVFileInfo(Path.Combine(this.csvPath, attribute.csvFile), tt, attribute.table);
                            csvFiles.Add(info);
                        }
                    }
                }
                else
                {
//                    XXXX.csv File
                    string dir = Path.GetDirectoryName(this.csvPath);
                    string file = Path.GetFileNameWithoutExtension(this.csvPath);

                    bool foundFile = false;
                    // Single file: the path is compared as a plain string with each table's
                    // csvFile joined to the same directory. The first match decides the table, and
                    // a different spelling or case of the path does not match.
                    foreach (TAFTable tafTable in tableTafFilter)
                    {
                        TAFTable tt = tafTable;
                        if (tt == TAFTable.Blg)
                        {
                            tt = TAFTable.Bk;
                        }

                        TAFTableAttribute attribute = GetAttribute(tt, typeof(TAFTableAttribute)) as TAFTableAttribute;
                        if (attribute.csvFile != null)
                        {
                            string fullPath = Path.Combine(dir, attribute.csvFile);
                            if (fullPath == this.csvPath)
                            {
                                CSVFileInfo info = new CSVFileInfo(fullPath, tt, attribute.table);
                                csvFiles.Add(info);
                                foundFile = true;
                                break;
                            }
                        }
                    }

                    // The file name did not match any table, so the table is guessed from the file
                    // contents. The check may change the separator.
                    if (!foundFile)
                    {
                        bool isCommaSep = settings.IsCommaSeparator;

                        TAFTable tafTable = CSVHelper.DetectTAFTable(this.csvPath, Encoding.GetEncoding(settings.CodePage), ref isCommaSep);

                        // The detected separator is written back into the shared settings object,
                        // not only into this parser.
                        settings.IsCommaSeparator = isCommaSep;
                        this.csvSeparator = isCommaSep ? ',' : ';';

                        TAFTableAttribute attribute = GetAttribute(tafTable, typeof(TAFTableAttribute)) as TAFTableAttribute;

                        CSVFileInfo info = new CSVFileInfo(this.csvPath, tafTable, attribute.table);
                        csvFiles.Add(info);
                    }
                }
		    }

            // The added-row set and both number arrays start empty, and Reset empties them again
            // at the start of each run.
            AddonsDS = new TzDataSet();
 
			partyNumArray = new TzNumberArray();
			numArray = new TzNumberArray();
		}

		/// <summary>
		/// Reads an attribute placed on an enum member through reflection on the field with the
		/// member's name. Returns null when the member has no attribute of that type.
		/// </summary>
		public static Attribute GetAttribute(Enum enumField, Type attributType)
		{
			MemberInfo memInfo = enumField.GetType().GetField(enumField.ToString());
			if (Attribute.IsDefined(memInfo, attributType))
			{
				return Attribute.GetCustomAttribute(memInfo, attributType);
			}
			return null;
		}

		/// <summary>
		/// Splits a header line at separators that are outside double quotes. Quotes stay in the
		/// fields. With ',' the line a,"b,c",d gives a / "b,c" / d. A trailing separator adds an
		/// empty last field, so "a," gives a and "", and an empty string gives one empty field.
		/// </summary>
		public static string[] SplitFields(string str, char separator)
		{
			List<string> list = new List<string>();
			int startPosition = 0;
			int strLength = str.Length;
			int endPosition;

			do
			{
				// Reset for each field. The scan below moves it to each character it checks.
				endPosition = 0;
				bool isStringValue = false;
				bool isSeparator = false;

				for (int i = startPosition; i < strLength; i++)
				{
					endPosition = i;
					char c = str[i];
					if (c == '"')
					{
						// Each quote flips the quoted state, so a separator between two quotes
						// does not split.
						isStringValue = !isStringValue;
					}
					else if (c == separator && !isStringValue)
					{
						isSeparator = true;
						break;
					}
				}
				// No separator is left, so this field runs to the end of the string. Setting
				// endPosition to strLength also ends the outer loop.
				if (!isSeparator)
				{
					endPosition = strLength;
				}

				int count = endPosition - startPosition;
				string subValue = str.Substring(startPosition, count);
				list.Add(subValue);
                // Steps past the separator. After a separator that was the last character,
                // startPosition equals strLength and the next pass adds the empty last field.
                startPosition = endPosition + 1;
			}
			while (endPosition < strLength);

			return list.ToArray();
		}

		/// <summary>
		/// Builds one object from a tree node, children first. A node's text holds only its own
		/// characters, not those inside nested braces, so {Acc 1 x {Sub 2} y} leaves "Acc 1 x  y"
		/// for the outer node.
		/// </summary>
		public TAFObject CreateTAFObject(TAFData data)
		{
			string str = data.text.ToString();
            // The first word is the table name and the rest are the field values. A line with only
            // a table name does not match, and trailing spaces stay in the values because .+ is
            // greedy.
            Match match = Regex.Match(str, @"^\s*(?<table>\w+)\s+(?<values>.+)\s*", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			if (match.Success)
			{
				string tableName = match.Groups["table"].Value;
				string strFieldValues = match.Groups["values"].Value;
				if (Contains(tableName))
				{
					TAFTableInfo tableInfo = GetTableInfo(tableName);
                    TAFObject tafObject = tableInfo.CreateTAFObject();
                    tafObject.Parser = this;

				    // Unknown children (null) are dropped without affecting the parent. A failed
				    // child is left out and marks the parent as failed.
				    foreach (TAFData childData in data.childs)
					{
						TAFObject childTAFObject = this.CreateTAFObject(childData);
						if (childTAFObject == null)
						{
							continue;
						}
                        childTAFObject.parentObject = tafObject;
						if ( childTAFObject.success)
						{
							tafObject.childObjects.Add(childTAFObject);
						}
						else
						{
							tafObject.success = false;
						}
					}
					// Fields are set only when every child succeeded. The object goes into the
					// table's list only if InitFields also succeeds, but it is returned in any
					// case so the caller can see its state.
					if (tafObject.success)
					{
						tafObject.InitFields(strFieldValues);
						if (tafObject.success)
						{
                            tableInfo.Objects.Add(tafObject);
						}
					}
                   
					return tafObject;
				}
				// Unknown table names may be skipped quietly. Text the pattern cannot read at all
				// always reaches the dialog below.
				if (allowUnknownObjects)
				{
					return null;
				}
			}
			string messageText = TzLocalization.CreateText(156500, "Unknown object") + Environment.NewLine + "String: \"" + str.Replace('\0', ' ') + "\"" + Environment.NewLine +
            TzLocalization.CreateText(156501, "Continue parsing or break ?");
            // Cancel aborts the whole run with TzParserUserException. OK skips this record and
            // parsing goes on.
            if (MessageBox.Show(messageText, TzLocalization.CreateText(156502, "Parsing error"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
			{
				throw new TzParserUserException();
			}
			return null;
		}

		/// <summary>
		/// Creates the table in AddonsDS the first time a TzTable is asked for. Later calls return
		/// the same table, so rows added by different callers end up together.
		/// </summary>
		public TzDataTable AddonTable(TzTable table)
		{
			if (!AddonsDS.Contains(table))
			{
			    TzDataTable t = new TzDataTable(table);
				AddonsDS.Tables.Add(t);
			}
		    return AddonsDS[table];
		}
		
		/// <summary>
		/// Called at the start of ThreadMethod so that a repeated run starts from empty objects,
		/// lookup caches, ID counter and dictionaries.
		/// </summary>
		public void Reset()
		{
            id = 1;

            foreach (TAFTableInfo objTable in hashTAFTables.Values)
            {
                objTable.Reset();
            }

			AddonsDS.Clear();
            partyNumArray.Clear();
            numArray.Clear();

            dictPlan.Clear();
            dictAdrPerson.Clear();
		}

        /// <summary>
        /// Builds a new list on every get. Its order follows the Hashtable and is not fixed.
        /// </summary>
        public List<TAFTableInfo> InfoTables
        {
            get
            {
                List<TAFTableInfo> list = new List<TAFTableInfo>();
                foreach (TAFTableInfo objTable in hashTAFTables.Values)
                {
                    list.Add(objTable);
                }
                return list;
            }
        }
		
		public bool Contains(string tafTableName)
		{
			return hashTAFTables.ContainsKey(tafTableName.ToUpper());
		}

        /// <summary>
        /// Looks up the enum member's name, so it finds an entry only when that name equals the
        /// registered tafTableName, ignoring case.
        /// </summary>
        public TAFTableInfo GetTableInfo(TAFTable tafTable)
        {
            return GetTableInfo(tafTable.ToString());
        }
		/// <summary>
		/// Returns null for a name that is not registered. GetTable below expects a known name.
		/// </summary>
		public TAFTableInfo GetTableInfo(string tafTableName)
		{
			return (TAFTableInfo)hashTAFTables[tafTableName.ToUpper()];
		}
		public TAFTable GetTable(string tafTableName)
		{
			return GetTableInfo(tafTableName).tafTable;
		}

        /// <summary>
        /// Finds the first object whose field id has the given text, and caches hits in
        /// hashElements. The id parameter here hides the ID counter field.
        /// </summary>
        private TAFObject FindObj(TAFTable table, Enum id, string value)
        {
            TAFTableInfo tableInfo = GetTableInfo(table);
            // Joining an enum and a string uses the enum's name, so TAFAccEnum.AccId with "1000"
            // gives the key "AccId1000".
            string key = id + value;

            if (tableInfo.hashElements.ContainsKey(key))
            {
                return (TAFObject)tableInfo.hashElements[key];
            }

            // Plan objects count only if their Type field is 3. A matching KeyId with another Type
            // is passed over and the scan continues.
            if(table == TAFTable.Plan)
            {
                foreach (TAFObject obj in tableInfo.Objects)
                {
                    if(obj[id].StrValue == value)
                    {
                        if(obj[TAFPlanEnum.Type].IntValue == 3)
                        {
                            tableInfo.hashElements.Add(key, obj);
                            return obj;
                        }
                    }
                }
            }
            else
            {
                foreach (TAFObject obj in tableInfo.Objects)
                {
                    if (obj[id].StrValue == value)
                    {
                        tableInfo.hashElements.Add(key, obj);
                        return obj;
                    }
                }
            }

            // Misses are not cached, so looking for a missing value scans the list again on every
            // call.
            return null;
        }

		/// <summary>
		/// Post-increment: returns the current value and then advances it, so IDs run 1, 2, 3 after
		/// Reset.
		/// </summary>
		public int NewID()
		{
			return id++;
		}

		public Guid NewGuid()
		{
			return Guid.NewGuid();
		}

		/// <summary>
		/// The as-cast gives null both when nothing is found and when the match is of another
		/// object type. This holds for every Find* wrapper below.
		/// </summary>
		public TAFAccObject FindAcc(string AccId)
		{
            return FindObj(TAFTable.Acc, TAFAccEnum.AccId, AccId) as TAFAccObject;
		}
        public TAFAdrObject FindAdr(string AdrId)
		{
            return FindObj(TAFTable.Adr, TAFAdrEnum.AdrId, AdrId) as TAFAdrObject;
		}
        public TAFBAccObject FindBAcc(string BnkNr)
		{
            return FindObj(TAFTable.BAcc, TAFBAccEnum.BnkNr, BnkNr) as TAFBAccObject;
		}
        public TAFPKdObject FindPKd(string PkKey)
		{
            return FindObj(TAFTable.PKd, TAFPKdEnum.PkKey, PkKey) as TAFPKdObject;
		}
        public TAFPKkObject FindPKk(string PkKey)
		{
            return FindObj(TAFTable.PKk, TAFPKkEnum.PkKey, PkKey) as TAFPKkObject;
		}
        public TAFOPdObject FindOPd(string OpId)
		{
            return FindObj(TAFTable.OPd, TAFOPdEnum.OpId, OpId) as TAFOPdObject;
		}
        public TAFOPkObject FindOPk(string OpId)
		{
            return FindObj(TAFTable.OPk, TAFOPkEnum.OpId, OpId) as TAFOPkObject;
		}
        public TAFTaxObject FindTax(string TaxId)
		{
            return FindObj(TAFTable.Tax, TAFTaxEnum.TaxId, TaxId) as TAFTaxObject;
		}
        public TAFFCurObject FindFCur(string CurId)
		{
            return FindObj(TAFTable.FCur, TAFFCurEnum.CurId, CurId) as TAFFCurObject;
		}
        public TAFPlanObject FindPlan(string AccId)
		{
            return FindObj(TAFTable.Plan, TAFPlanEnum.KeyId, AccId) as TAFPlanObject;
		}
        public TAFZabObject FindZab(string ZabId)
		{
            return FindObj(TAFTable.Zab, TAFZabEnum.ZabId, ZabId) as TAFZabObject;
		}

        /// <summary>
        /// Needs vatConverter, which ThreadMethod creates, so it can be used only during or after a
        /// run. When the converter returns null, the TaxID is returned unchanged.
        /// </summary>
        public string GetVATConverted(string TaxID, DateTime docDate)
		{
            string str = VATConverter.GetVATConverted(TaxID, settings.IsVATConvert, docDate);
			if (str == null)
			{
				str = TaxID;
			}

			return str;
		}

        /// <summary>
        /// Runs the whole import: reset, queue extra rows, parse the source, run the table passes,
        /// insert, then hand over to the base class.
        /// </summary>
        protected override void ThreadMethod()
        {
            // Marker character. A CSV line starting with it is treated as the end of data rows.
            string csvEof = ((char)26).ToString();

            Reset();

            // GLInit always creates a VAT period and Init follows the setting. Parameterized
            // creates one only if the Client table is in the filter, and every other kind creates
            // none.
            switch (settings.ImportKind)
            {
            case TzImportKind.GLInit:
                createVATPeriod = true;
                break;
            case TzImportKind.Init:
                createVATPeriod = settings.IsCreateNewVATPeriod;
                break;
            case TzImportKind.Parameterized:
                createVATPeriod = settings.TableFilter.Contains(TzTable.Client);
                break;
            default:
                createVATPeriod = false;
                break;
            }

		    DataTable tableTAFSettings = null;
            // For an existing client, the stored TAF import settings are fetched through the
            // NeedData event. A new client passes null to the converter.
            if (!settings.IsNewClient)
            {
                TzParserEventArgs args = new TzParserEventArgs();

                args.TableEnum = TzTable.TAFImportSettings;
                args.ClientGuid = ClientGuid;
                OnNeedData(args);

                tableTAFSettings = args.DataTable;
            }

            // A conversion file path is passed only for the File kind. Other kinds get an empty
            // string.
            vatConverter = new TzVATConverter(settings.ImportVatConversionKind, settings.ImportVatConversionKind != TzImportVatConversionKind.File ? string.Empty : settings.VatConvertPath, tableTAFSettings);

            if (settings.IsNewClient)
            {
                TzDataTable tableClient = AddonTable(TzTable.Client);
                TzDataRow row = tableClient.NewRow();
                row.ID = this.clientFID;
                row[TzClientFilter.Name].Value = settings.parserName;
                tableClient.Rows.Add(row);
            }

		    // The new fiscal year follows the one in fiscalYear. end is computed from the old
		    // EndDate before begin is moved forward a day, so the year ends one year after the old
		    // end. An old end on June 30 of year N gives July 1 of N to June 30 of N+1, named
		    // "N-N+1". A year inside one calendar year is named by that year alone.
		    if (settings.IsNewClient || settings.ImportKind == TzImportKind.Init)
            {
                TzDataTable tableFiscalYear = AddonTable(TzTable.FiscalYear);
                TzDataRow row = tableFiscalYear.NewRow();

                DateTime begin = fiscalYear[TzFiscalYearFilter.EndDate].DateValue;
                DateTime end = begin.AddYears(1);
                begin = begin.AddDays(1);

                // Each added table has exactly one row, so ID 1 is unique within its own table.
                row.ID = 1;
                row[TzFiscalYearFilter.Name].Value = begin.Year != end.Year ? begin.Year.ToString() + "-" + end.Year.ToString() : begin.Year.ToString();
                row[TzFiscalYearFilter.BeginDate].Value = row[TzFiscalYearFilter.repBeginDate].Value = begin.Date;
                row[TzFiscalYearFilter.EndDate].Value = row[TzFiscalYearFilter.repEndDate].Value = end.Date;
                row[TzFiscalYearFilter.ClientFID].Value = this.clientFID;
                tableFiscalYear.Rows.Add(row);

                // The VAT period starts on the new fiscal year's first day and has no end date set
                // here.
                if (createVATPeriod)
                {
                    TzDataTable tableVatPeriod = AddonTable(TzTable.VATPeriod);
                    TzDataRow vatPeriodRow = tableVatPeriod.NewRow();

                    vatPeriodRow.ID = 1;
                    vatPeriodRow[TzVATPeriodFilter.BeginDate].Value = begin;
                    vatPeriodRow[TzVATPeriodFilter.ClientFID].Value = this.clientFID;
                    tableVatPeriod.Rows.Add(vatPeriodRow);
                }

                TzDataTable tableCOA = AddonTable(TzTable.COA);
                TzDataRow coaRow = tableCOA.NewRow();

                coaRow.ID = 1;
                coaRow[TzCOAFilter.IsCompanyCOA].Value = true;
                coaRow[TzCOAFilter.Name].Value = "COA";
                coaRow[TzCOAFilter.ClientFID].Value = this.clientFID;
                tableCOA.Rows.Add(coaRow);

                TzDataTable tableIsDefaults = AddonTable(TzTable.IsDefault);
                TzDataRow isDefaultsRow = tableIsDefaults.NewRow();

                isDefaultsRow.ID = 1;
                // Standardfirma und Standard 00: Obbenix hat dafür keine Spalte
                isDefaultsRow[TzIsDefaultFilter.ClientFID].Value = this.clientFID;
                tableIsDefaults.Rows.Add(isDefaultsRow);
            }
			
            string caption = string.Empty;

		    switch (source)
		    {
		    // TAF input: the outer loop collects one top-level brace object per pass, creates its
		    // objects, and then starts over with an empty buffer.
		    case TAFParserSource.TAF:
                caption = "TAF";

		        OnInfoShowed(TzLocalization.CreateText(156510, "{0} reading...", caption));
                TextReader tafReader = null;
                try
                {
                    bool skipEOF = true;
                    tafReader = new StreamReader(tafPath, Encoding.GetEncoding(settings.CodePage));
                    while (skipEOF)
                    {
                        TAFData firstData = null;
                        TAFData parentData = null;

                        StringBuilder str = new StringBuilder();
                        int lastIndex = 0;
                        int startObjCount = 0;
                        int endObjCount = 0;
                        int currentLine = 0;
                        do
                        {
                            // Peek of zero or less means nothing more to read. That ends both
                            // loops, and any object left incomplete is dropped.
                            if (tafReader.Peek() <= 0)
                            {
                                skipEOF = false;
                                break;
                            }
                            // The added space keeps words from the end of one line and the start
                            // of the next apart in the joined text.
                            string readedStr = ReadLine(tafReader, ref currentLine) + " ";
                            if (!String.IsNullOrEmpty(readedStr) && !readedStr.StartsWith("//"))
                            {
                                if (readedStr.StartsWith("/*"))
                                {
                                    while (!readedStr.Contains("*/") && tafReader.Peek() > 0)
                                    {
                                        readedStr = ReadLine(tafReader, ref currentLine);
                                    }
                                    continue;
                                }

                                str.Append(readedStr);

                                #region Parse StringBuilder
                                readedStr = str.ToString();
                                // Only characters added since the last line are scanned. A '{'
                                // opens a child of the current node, a '}' returns to the parent,
                                // and all other characters go to the innermost open node.
                                // Characters outside any open brace are dropped.
                                for (int i = lastIndex; i < readedStr.Length; i++)
                                {
                                    bool success = false;

                                    switch (readedStr[i])
                                    {
                                        case '{':
                                            {
                                                startObjCount++;
                                                TAFData childData = new TAFData();
                                                childData.parent = parentData;

                                                if (parentData != null)
                                                {
                                                    parentData.childs.Add(childData);
                                                }

                                                parentData = childData;

                                                // The first '{' becomes the root that is handed to
                                                // CreateTAFObject.
                                                if (firstData == null)
                                                {
                                                    firstData = parentData;
                                                }
                                                success = true;
                                            }
                                            break;

                                        case '}':
                                            {
                                                endObjCount++;
                                                if (parentData != null)
                                                {
                                                    parentData = parentData.parent;
                                                }
                                                success = true;
                                            }
                                            break;

                                        default:
                                            break;
                                    }

                                    if (!success)
                                    {
                                        if (parentData != null)
                                        {
                                            parentData.text.Append(readedStr[i]);
                                        }
                                    }
                                }

                                lastIndex = readedStr.Length;

                                // Braces are balanced after at least one '{', so the top-level
                                // object is complete. Its objects are created and the inner loop
                                // ends to start the next object.
                                if (startObjCount > 0 && startObjCount == endObjCount)//Create TAF Objects
                                {
                                    CreateTAFObject(firstData);
                                    break;
                                }
                                #endregion
                            }
                        }
                        while (skipEOF);

                        if (!skipEOF)
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    if (tafReader != null) { tafReader.Close(); tafReader = null; }
                }
		        break;

            case TAFParserSource.CSV:
                caption = "CSV";

		        OnInfoShowed(TzLocalization.CreateText(156510, "{0} reading...", caption));

                // CSV input: files are read in csvFiles order. A parameterized import skips files
                // whose table is not in its filter, and files that do not exist are skipped.
                foreach (var csvInfo in csvFiles)
                {
                    if (settings.ImportKind != TzImportKind.Parameterized || settings.TableFilter.Contains(csvInfo.table))
                    {
                        if (File.Exists(csvInfo.filePath))
                        {
                            OnInfoShowed(TzLocalization.CreateText(156511, "{0} reading '{1}'...", caption, csvInfo.tafTable));
                            TextReader csvReader = null;

                            int currentLine = 0;
                            try
                            {
                                csvReader = new StreamReader(csvInfo.filePath, Encoding.GetEncoding(settings.CodePage));

                                // An empty file is skipped. The finally block still closes the
                                // reader.
                                if (csvReader.Peek() <= 0)
                                {
                                    continue;
                                }

                                bool hasHeader = false;

                                string firstHeader = ReadLine(csvReader, ref currentLine);

                                List<string> fieldInfos = new List<string>(SplitFields(firstHeader, this.csvSeparator));

                                TAFTableInfo tableInfo = GetTableInfo(csvInfo.tafTable);
                                // The first line counts as a header if any trimmed, lower-cased
                                // field is a known field name of the table.
                                foreach (string s in fieldInfos)
                                {
                                    if (tableInfo.knownFields.Contains(s.Trim().ToLower()))
                                    {
                                        hasHeader = true;
                                        break;
                                    }
                                }

                                // Without a header, the file is reopened further down so its first
                                // line is read as data. Field names come from the first line of
                                // the config file, or from the configure dialog, whose result is
                                // saved as that file.
                                if (!hasHeader)
                                {
                                    bool cfgFileMissing = true;

                                    csvReader.Close(); csvReader = null;
                                    if (File.Exists(csvInfo.cfgFilePath))
                                    {
                                        using (TextReader cfgReader = new StreamReader(csvInfo.cfgFilePath, Encoding.GetEncoding(settings.CodePage)))
                                        {
                                            if (cfgReader.Peek() > 0)
                                            {
                                                firstHeader = cfgReader.ReadLine().Trim();
                                                fieldInfos = new List<string>(SplitFields(firstHeader, this.csvSeparator));
                                                cfgFileMissing = false;
                                            }
                                        }
                                    }
                                    
                                    if (cfgFileMissing)
                                    {
                                        using (TzFormCSVConfigure frmCSVConfigure = new TzFormCSVConfigure(this, tableInfo, csvInfo))
                                        {
                                            frmCSVConfigure.Name = "FormCSVConfigure";
                                            // Cancelling the dialog stops the import, because the
                                            // table cannot be mapped without field names.
                                            if (frmCSVConfigure.ShowDialog() != DialogResult.OK)
                                            {
                                                throw new TAFParserException(TzLocalization.CreateText(156504, "CSV Table [{0}] config is missing", tableInfo.tafTableName));
                                            }
                                            else
                                            {
                                                fieldInfos = frmCSVConfigure.GetFields();

                                                // The chosen fields are joined with the current
                                                // separator, so the saved config can be read again
                                                // with SplitFields.
                                                firstHeader = string.Empty;
                                                string separator = string.Empty;
                                                foreach (string fastFastCSVKey in fieldInfos)
                                                {
                                                    firstHeader += separator + fastFastCSVKey;
                                                    separator = this.csvSeparator.ToString();
                                                }

                                                using (TextWriter cfgWriter = new StreamWriter(csvInfo.cfgFilePath, false, Encoding.GetEncoding(settings.CodePage)))
                                                {
                                                    cfgWriter.WriteLine(firstHeader);
                                                }
                                            }
                                        }
                                    }
                                }
                                TAFObject tafObject = null;
                                if (csvReader == null) { csvReader = new StreamReader(csvInfo.filePath, Encoding.GetEncoding(settings.CodePage)); }
                                // One object per record. A record may run over several physical
                                // lines when its first line yields too few values.
                                while (csvReader.Peek() > 0)
                                {
                                    if (tafObject == null)
                                    {
                                        tafObject = tableInfo.CreateTAFObject();
                                        tafObject.Parser = this;
                                    }

                                    string str = ReadLine(csvReader, ref currentLine);
                                    string origStr = str;
                                    bool finish = true;
                                    List<string> fieldValues = null;
                                    do
                                    {
                                        if (!finish)
                                        {
                                            // The next line is added with no line break, and both
                                            // lines were trimmed. With three header fields, 1,"ab
                                            // followed by c",x becomes 1,"abc",x.
                                            str += ReadLine(csvReader, ref currentLine);
                                        }
                                        // An empty line or the end marker marks this object as
                                        // failed, so it gets no fields and is not added.
                                        if(String.IsNullOrEmpty(str) || str.StartsWith(csvEof))
                                        {
                                            finish = false;
                                            tafObject.success = false;
                                            break;
                                        }

                                        fieldValues = ParseStringValues(str);
                                        if (fieldValues.Count == fieldInfos.Count)
                                        {
                                            finish = true;
                                            break;
                                        }
                                        
                                        // More values than header fields cannot be fixed by
                                        // reading more lines, so parsing stops with the line
                                        // number and the original text.
                                        if (fieldValues.Count > fieldInfos.Count)
                                        {
                                            throw new Exception(TzLocalization.CreateText(156507, "Line:{0} Parsing Error '{1}'", currentLine, origStr));
                                        }
                                        
                                        // Too few values with nothing left to read is also a fatal
                                        // parse error.
                                        if (csvReader.Peek() <= 0)
                                        {
                                            throw new Exception(TzLocalization.CreateText(156507, "Line:{0} Parsing Error '{1}'", currentLine, origStr));
                                        }

                                        finish = false;
                                    }
                                    while (csvReader.Peek() > 0);

                                    if (finish)
                                    {
                                        // Values are matched to field names by position.
                                        // currentLine is the record's last physical line.
                                        for (int i = 0; i < fieldInfos.Count; i++)
                                        {
                                            string fieldName = fieldInfos[i];
                                            string value = fieldValues[i];
                                            tafObject.AddField(fieldName, value, currentLine);
                                        }
                                    }

                                    if (tafObject.success)
                                    {
                                        tableInfo.Objects.Add(tafObject);
                                    }

                                    tafObject = null;
                                }
                                
                                // The CSV source has no Blg file, so Blg objects are built from
                                // the Bk rows. Consecutive rows with the same BlgNr share one Blg,
                                // filled from the first row of the run. Only adjacent rows group,
                                // so BlgNr 1,1,2,1 gives three Blg objects.
                                if (tableInfo.tafTable == TAFTable.Bk)
                                {
                                    TAFTableInfo blgTableInfo = GetTableInfo(TAFTable.Blg);
                                    TAFBlgObject blgObject = null;
                                    string lastBlgNr = null;

                                    foreach (TAFBkObject bkObj in tableInfo.Objects)
                                    {
                                        string blgNr = bkObj[TAFBkEnum.BlgNr].StrValue;
                                        if (lastBlgNr != blgNr)
                                        {
                                            blgObject = (TAFBlgObject)blgTableInfo.CreateTAFObject();
                                            blgObject.Parser = this;

                                            blgObject.AddField("BlgNr", bkObj[TAFBkEnum.BlgNr].StrValue, currentLine);
                                            blgObject.AddField("Date", bkObj[TAFBkEnum.Date].StrValue, currentLine);
                                            blgObject.AddField("Grp", bkObj[TAFBkEnum.Grp].StrValue, currentLine);
                                            blgObject.AddField("MType", bkObj[TAFBkEnum.MType].StrValue, currentLine);
                                            blgObject.AddField("Orig", bkObj[TAFBkEnum.Orig].StrValue, currentLine);

                                            blgTableInfo.Objects.Add(blgObject);

                                            lastBlgNr = blgNr;
                                        }

                                        // Bk is not in tableTafFilter, so the passes below reach
                                        // these rows only as children of the Blg objects created
                                        // here.
                                        bkObj.parentObject = blgObject;
                                        blgObject.childObjects.Add(bkObj);
                                    }
                                }
                            }
                            finally
                            {
                                if (csvReader != null) { csvReader.Close(); csvReader = null; }
                            }
                        }
                    }
                }
                break;
		    }

            #region Init TAF Objects
		    // Each filtered table is initialised in filter order. Bank rows, when needed, are
		    // loaded right after BAcc so hashBanks is filled before PreProcessing.
		    List<TAFTableInfo> tablesInfoList = new List<TAFTableInfo>();
            foreach (TAFTable tafTable in tableTafFilter)
            {
                TAFTableInfo tableInfo = GetTableInfo(tafTable);
                tablesInfoList.Add(tableInfo);
                OnInfoShowed(TzLocalization.CreateText(156512, "{0} initialization: '{1}'", caption, tableInfo.tafTableName));
                tableInfo.Init();

                if (tafTable == TAFTable.BAcc && tableInfo.Objects.Count > 0 && !this.Settings.IsGLImport
                    &&
                    Settings.TableFilter.Contains(TzTable.Bank))
                {
                    // Init import: the current client's banks are copied, each with a fresh NewID
                    // as FID, which is recorded under its Norm value and inserted at once.
                    if (Settings.ImportKind == TzImportKind.Init)
                    {
                        TzParserEventArgs args = new TzParserEventArgs();
                        args.TableEnum = TzTable.Bank;
                        args.ClientGuid = ClientGuid;
                        OnNeedData(args);
                        if (args.DataTable != null)
                        {
                            foreach (DataRow row in args.DataTable.Rows)
                            {
                                TzDataRow bankRow = new TzDataRow(row);
                                int key = this.NewID();
                                bankRow[TzBankFilter.FID].Value = key;
                                // Geschäftspartner der Bank: Obbenix hat dafür keine Spalte
                                this.hashBanks.Add(bankRow[TzBankFilter.Norm].StringTrimValue, key);
                                InsertRow(bankRow);
                            }
                        }
                    }
                    else
                    {
                        TzParserEventArgs args = new TzParserEventArgs();
                        args.TableEnum = TzTable.Client;
                        OnNeedData(args);

                        if (args.DataTable != null)
                        {
                            using (TzFormTypeImportChoose dlg = new TzFormTypeImportChoose(args.DataTable))
                            {
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    // Choosing -1 in the dialog turns the run into a GL import,
                                    // and no banks are loaded. Continue moves on to the next
                                    // table.
                                    if (dlg.ClientFID == -1)//GL
                                    {
                                        settings.IsGLImport = true;
                                        continue;
                                    }
                                    // Otherwise the banks of the chosen client are copied in the
                                    // same way as for an Init import.
                                    args = new TzParserEventArgs();
                                    args.TableEnum = TzTable.Bank;
                                    args.ClientGuid = dlg.ClientGuid;
                                    OnNeedData(args);

                                    if (args.DataTable != null)
                                    {
                                        foreach (DataRow row in args.DataTable.Rows)
                                        {
                                            TzDataRow bankRow = new TzDataRow(row);
                                            int key = this.NewID();
                                            bankRow[TzBankFilter.FID].Value = key;
                                            // Geschäftspartner der Bank: Obbenix hat dafür keine Spalte
                                            this.hashBanks.Add(bankRow[TzBankFilter.Norm].StringTrimValue, key);
                                            InsertRow(bankRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // PreProcessing gets the parser, so a table can use lookups and bank IDs from tables
            // that are already initialised.
            foreach (TAFTableInfo tableInfo in tablesInfoList)
            {
                OnInfoShowed(TzLocalization.CreateText(156513, "{0} prepare to processing: '{1}'", caption, tableInfo.tafTableName));
                tableInfo.PreProcessing(this);
            }

            foreach (TAFTableInfo tableInfo in tablesInfoList)
            {
                OnInfoShowed(TzLocalization.CreateText(156514, "{0} processing: '{1}'", caption, tableInfo.tafTableName));
                tableInfo.Processing();
            }

            // TAF objects are inserted before the added rows. Insert walks each object's children,
            // which is how the Bk rows under Blg are inserted.
            foreach (TAFTableInfo tableInfo in tablesInfoList)
            {
                OnInfoShowed(TzLocalization.CreateText(156515, "{0} insert objects: '{1}'", caption, tableInfo.tafTableName));
                Insert(tableInfo.Objects);
            }

            OnInfoShowed(TzLocalization.CreateText(156516, "{0} insert addons objects", caption));
            foreach(TzDataTable t in AddonsDS.Tables)
            {
                foreach(TzDataRow row in t.Rows)
                {
                    InsertRow(row);               
                }
            }
            #endregion

            // Called last, after all rows have been handed to InsertRow.
            base.ThreadMethod();
        }

        /// <summary>
        /// Splits a data line at separators outside quotes. Outer quotes are removed and a doubled
        /// quote inside quotes becomes one quote, so "a""b" gives a"b and "x,y",z gives x,y and z.
        /// Unlike SplitFields, quotes are removed here.
        /// </summary>
        List<string> ParseStringValues(string strValues)
        {
            List<string> valuesList = new List<string>();
            int i;

            int length = strValues.Length;
            const int startIndex = 0;
            bool isNew = true;
            bool isEnd = false;
            bool isStringValue = false;

            string valueStr = string.Empty;
            // The loop runs one step past the last character so the final field is flushed at i ==
            // length.
            for (i = startIndex; i <= length; i++)
            {
                if (i == length)
                {
                    isEnd = true;
                }
                else
                {
                    char c = strValues[i];
                    // Starting a new field clears the text and the quoted state left by the
                    // previous field.
                    if (isNew)
                    {
                        valueStr = string.Empty;
                        isStringValue = false;
                        isNew = false;
                        isEnd = false;
                    }

                    if (c == this.csvSeparator && !isStringValue)
                    {
                        isEnd = true;
                    }
                    else
                        if (c == '"')
                        {
                            if (isStringValue)
                            {
                                if (i + 1 < length)
                                {
                                    // A doubled quote inside quotes keeps one quote and skips the
                                    // second.
                                    if (strValues[i + 1] == '"')
                                    {
                                        valueStr += c;
                                        i++;
                                    }
                                    else if (strValues[i + 1] == this.csvSeparator)
                                    {
                                        valueStr += c;
                                        isStringValue = false;
                                        i++;
                                        isEnd = true;
                                    }
                                    else
                                    {
                                        // A closing quote followed by another character ends
                                        // quoting, but the field continues. "a"b keeps its quotes
                                        // because it does not end with one.
                                        valueStr += c;
                                        isStringValue = false;
                                    }
                                }
                                else
                                {
                                    // A closing quote at the end of the line ends the last field.
                                    // Moving i past the end stops the loop, so no extra empty
                                    // field is added.
                                    valueStr += c;
                                    isStringValue = false;
                                    i++;
                                    isEnd = true;
                                }
                            }
                            else
                            {
                                valueStr += c;
                                isStringValue = true;
                            }

                        }
                        else
                        {
                            valueStr += c;
                        }
                }
                    
                if (isEnd)
                {
                    int valueStrLength = valueStr.Length;
                    // Outer quotes are removed only when the value both starts and ends with a
                    // quote. The length check keeps a lone quote from being cut.
                    if (valueStr.StartsWith("\"") && valueStr.EndsWith("\"") && valueStrLength >= 2)
                    {
                        valueStr = valueStr.Substring(1, valueStrLength - 2);
                    }
                    valuesList.Add(valueStr);
                    valueStr = string.Empty;
                    isNew = true;
                }
            }

            return valuesList;
        }

		/// <summary>
		/// Counts lines in the ref counter kept for the current file and trims each line. Leading
		/// and trailing spaces of edge values are lost.
		/// </summary>
		private string ReadLine(TextReader reader, ref int currentLine)
		{
            currentLine++;
			return reader.ReadLine().Trim();
		}

        /// <summary>
        /// Inserts each valid object not yet imported, then its children, so a parent row always
        /// comes before its child rows. The imported flag keeps an object that appears in more than
        /// one list from being inserted twice. Children of invalid or already imported objects are
        /// skipped.
        /// </summary>
        private void Insert(List<TAFObject> objects)
        {
            foreach (TAFObject obj in objects)
            {
                if (obj.IsValid && !obj.imported)
                {
                    obj.imported = true;

                    InsertRow(obj.row);

                    if (obj.childObjects.Count > 0)
                    {
                        Insert(obj.childObjects);
                    }
                }
            }
        }

        /// <summary>
        /// Holds up to three rows (party, debtor, creditor) for one AdrId. Instances are stored in
        /// dictAdrPerson, which Reset clears.
        /// </summary>
        public class Persons
        {
            public string AdrId;
            public TzDataRow personParty;
            public TzDataRow personDebtor;
            public TzDataRow personCreditor;
        }
    }
}
