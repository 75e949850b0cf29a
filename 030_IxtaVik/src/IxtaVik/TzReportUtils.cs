/*
 * Prepares report data and layouts for printing. GetReportDataSet filters and renames incoming
 * tables by their "_Report_" prefix, orders them by name through SortDataSet, and builds
 * DataRelations from a relation table. SetMultipleFields rewrites the text of prefixed controls in
 * the layout XML stored in a "Report" table's first row, using first-row values from other tables
 * of the same set. A nested replacer rewrites page-number calls in report body text into offset
 * expressions. The remaining methods look up report metadata through TzAttributProvider, load
 * report definition files, and pack a DataSet into a zipped Base64 string and back.
 */
namespace IxtaVik
{
	using System;
	using System.Data;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Windows.Forms;
	using System.Collections.Generic;

	public class TzReportUtils
	{
		/// <summary>
		/// Holds one report body text and rewrites every call of a named method written as Name$()
		/// into other text.
		/// </summary>
		private class TzReportBodyReplacer
		{
			#region Constants

			/// <summary>
			/// Prefix, method name and suffix form a pattern such as "Page$()" or "page$ ( )": the
			/// name, a dollar sign and empty parentheses, with optional spaces or tabs, matched
			/// case-insensitively.
			/// </summary>
			private const string ll_methodPrefix = @"(?<pageNum>";
			private const string ll_methodSuffix = "\\$[ \\t]*\\([ \\t]*\\))";
			private const string ll_pageNumMethod = "Page";
			private const string ll_pageCountMethod = "TotalPages";

			/// <summary>
			/// The offset is inserted as text between prefix and suffix, so for offset 3, Page$()
			/// is replaced by Fstr$((val(Page$ ())+val("3")) ,"?&amp;"). Regex.Replace makes a
			/// single pass, so the Page$ () inside the replacement is not rewritten again.
			/// </summary>
			private const string ll_pageNumMethodReplaceStringPrefix = "Fstr$((val(Page$ ())+val(\"";
			private const string ll_pageNumMethodReplaceStringSuffix = "\")) ,\"?&\")";
			private const string ll_pageCountMethodReplaceStringPrefix = "Fstr$((val(TotalPages$ ())+val(\"";
			private const string ll_pageCountMethodReplaceStringSuffix = "\")) ,\"?&\")";

			#endregion

			#region Fields

			private string m_reportBody = string.Empty;
			private string m_currentReplaceValue = string.Empty;

			#endregion //Fields

			#region Constructors

			public TzReportBodyReplacer( string reportBody )
			{
				m_reportBody = reportBody;
			}

			#endregion //Constructors

			#region Methods

			/// <summary>
			/// Builds a new regex on each call and returns the rewritten text without changing
			/// m_reportBody.
			/// </summary>
			public string RepalceLLMethod( string methodName, string replaceString )
			{
				System.Text.RegularExpressions.Regex expression =
					new System.Text.RegularExpressions.Regex(
						ll_methodPrefix + methodName + ll_methodSuffix,
						System.Text.RegularExpressions.RegexOptions.IgnoreCase |
						System.Text.RegularExpressions.RegexOptions.Multiline |
						System.Text.RegularExpressions.RegexOptions.Compiled );
				m_currentReplaceValue = replaceString;
				return expression.Replace( m_reportBody, replaceString );
			}

			/// <summary>
			/// Replace major report offsets.
			/// </summary>
			public static string GetReplacedOffset( string reportBody, int pageOffset, int pageCountOffces )
			{
				// Each result is stored back into m_reportBody before the next call, because
				// RepalceLLMethod always reads that field. Without this, the TotalPages pass would
				// start from the original body and the Page rewrite would be lost.
				TzReportBodyReplacer replacer = new TzReportBodyReplacer( reportBody );

				replacer.m_reportBody = replacer.RepalceLLMethod(
					ll_pageNumMethod,
					ll_pageNumMethodReplaceStringPrefix + pageOffset.ToString() + ll_pageNumMethodReplaceStringSuffix );

				replacer.m_reportBody = replacer.RepalceLLMethod(
					ll_pageCountMethod,
					ll_pageCountMethodReplaceStringPrefix + pageCountOffces.ToString() + ll_pageCountMethodReplaceStringSuffix );

				return replacer.m_reportBody;
			}

			#endregion // Methods
		}

		#region Constants

		/// <summary>
		/// SetMultipleFields rebuilds the Text of any control whose Name attribute starts with this
		/// text.
		/// </summary>
		private static readonly string strMultipleField = "_m_";
		/// <summary>
		/// Separates the parts of such a control's Text.
		/// </summary>
		private static readonly char chSpliteChar = '&';

		// Report relation tables
		private static readonly string reportRelationTableName = "_Report_Relation";
		/// <summary>
		/// GetReportDataSet takes tables with these names out of the set and handles them
		/// separately.
		/// </summary>
		private static readonly string reportTableName = "_Report_Report";

		#endregion

		/// <summary>
		/// Requires a "Report" table whose first row holds the layout XML as bytes in reportBody,
		/// with an ActiveReportsLayout root that has a Sections child. Any exception, such as a
		/// missing table, column or attribute or bad XML, yields REPORTS_ERROR. In that case the
		/// row is left unchanged, because the new bytes are only written at the end.
		/// </summary>
		public static TzCommandError SetMultipleFields( ref DataSet ds_out )
		{
			try
			{
				DataTable dt = ds_out.Tables[ "Report" ];
				MemoryStream ms = new MemoryStream( (byte[])dt.Rows[ 0 ][ "reportBody" ] );
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load( ms );
				ms.Close();

				// Only Control elements directly under a Section element are examined.
				foreach( XmlNode section in xmlDoc[ "ActiveReportsLayout" ][ "Sections" ] )
				{
					if( section.Name == "Section" && section.HasChildNodes )
					{
						foreach( XmlNode control in section.ChildNodes )
						{
							if( control.Name == "Control" &&
								control.Attributes.GetNamedItem( "Name" ).Value.Length >= strMultipleField.Length &&
								control.Attributes.GetNamedItem( "Name" ).Value.Substring( 0, strMultipleField.Length ) == strMultipleField )
							{
								string s = control.Attributes.GetNamedItem( "Text" ).Value;
								// Each '&'-separated part is either table.column, replaced by that
								// column's trimmed first-row value, or literal text, which is
								// trimmed and kept. Example: "Cust.Name&, &Cust.City" with Name
								// "Acme " and City "Oslo" becomes "Acme,Oslo", since the literal
								// ", " is trimmed as well.
								string[] ss = s.Split( chSpliteChar );
								s = string.Empty;
								foreach( string ms_s in ss )
								{
									string[] ss1 = ms_s.Split( '.' );
									if( ss1.Length > 1 )
									{
										string tablename = ss1[ 0 ];
										string columnname = ss1[ 1 ];
										// A reference to a missing table or column, or to a table
										// with no rows, adds nothing. Any parts after a second dot
										// are ignored.
										if( ds_out.Tables.Contains( tablename ) &&
											ds_out.Tables[ tablename ].Columns.Contains( columnname ) &&
											ds_out.Tables[ tablename ].Rows.Count > 0 )
										{
											s += ds_out.Tables[ tablename ].Rows[ 0 ][ columnname ].ToString().Trim();
										}
									}
									else
									{
										s += ss1[ 0 ].ToString().Trim();
									}
								}
								control.Attributes.GetNamedItem( "Text" ).Value = s;
							}
						}
					}
				}

				// The document is saved to a new stream. MemoryStream.ToArray still returns the
				// bytes after Close.
				MemoryStream ms2 = new MemoryStream();
				xmlDoc.Save( ms2 );
				ms2.Close();
				byte[] bb = ms2.ToArray();

				dt.Rows[ 0 ][ "reportBody" ] = bb;
			}
			catch
			{
				return TzCommandError.REPORTS_ERROR;
			}
			return TzCommandError.OK;
		}

		/// <summary>
		/// Reorders the tables of the same DataSet. Tables move to a temporary set one at a time,
		/// smallest name first by string.Compare, and then come back in that order. A table can
		/// belong to only one DataSet, so each is removed before it is added. Tables with no rows
		/// also get their columns sorted; tables with rows keep their column order.
		/// </summary>
		public static void SortDataSet( DataSet ds_out )
		{
			DataSet ds_temp = new DataSet( ds_out.DataSetName );

			while( ds_out.Tables.Count > 0 )
			{
				DataTable dt = FindMinimum( ds_out );
				ds_out.Tables.Remove( dt );
				ds_temp.Tables.Add( dt );
			}

			while( ds_temp.Tables.Count > 0 )
			{
				DataTable dt = ds_temp.Tables[ 0 ];
				ds_temp.Tables.Remove( dt );
				if( dt.Rows.Count == 0 )
				{
					ds_out.Tables.Add( SortColumns( dt ) );
				}
				else
				{
					ds_out.Tables.Add( dt );
				}
			}
		}

		/// <summary>
		/// Returns a new table with the same name, with the columns moved over in ascending name
		/// order. Rows are then imported by column name from a copy taken first. The passed table
		/// is left without columns.
		/// </summary>
		private static DataTable SortColumns( DataTable dt )
		{
			DataTable dt_t = dt.Copy();
			DataTable dt_res = new DataTable( dt.TableName );

			while( dt.Columns.Count > 0 )
			{
				DataColumn dms_c = FindMinimum( dt );
				dt.Columns.Remove( dms_c.ColumnName );
				dt_res.Columns.Add( dms_c );
			}

			foreach( DataRow row in dt_t.Rows )
			{
				dt_res.ImportRow( row );
			}

			return dt_res;
		}

		/// <summary>
		/// Returns the table with the smallest name by a linear scan, so the set must hold at least
		/// one table. The overload below does the same for columns.
		/// </summary>
		private static DataTable FindMinimum( DataSet ds_out )
		{
			string minTableName = ds_out.Tables[ 0 ].TableName;

			foreach( DataTable table in ds_out.Tables )
			{
				if( string.Compare( table.TableName, minTableName ) < 0 )
					minTableName = table.TableName;
			}
			return ds_out.Tables[ minTableName ];
		}

		private static DataColumn FindMinimum( DataTable dt )
		{
			string minColumnName = dt.Columns[ 0 ].ColumnName;

			foreach( DataColumn column in dt.Columns )
			{
				if( string.Compare( column.ColumnName, minColumnName ) < 0 )
					minColumnName = column.ColumnName;
			}
			return dt.Columns[ minColumnName ];
		}

		/// <summary>
		/// Works on ds_in itself: ds_out is the same object, so the caller's set is changed.
		/// _Report_Relation and _Report_Report are removed and renamed Relation and Report, and
		/// Report is handed back through dtReport. Tables without the prefix are dropped, and the
		/// rest lose it. Example: _Report_Invoice, Temp and _Report_Report leave only Invoice in
		/// the set.
		/// </summary>
		public static DataSet GetReportDataSet( DataSet ds_in, ref DataTable dtReport )
		{
			DataSet ds_out = ds_in;
			DataTable dt_relation = null;

			for( int i = 0; i < ds_in.Tables.Count; i++ )
			{
				DataTable dt = ds_in.Tables[ i ];
				if( dt.TableName == reportRelationTableName )
				{
					dt_relation = dt;
					ds_out.Tables.Remove( dt );
					dt.TableName = dt.TableName.Replace( "_Report_", string.Empty );
					// A removal shifts the later tables down one place, so i steps back to avoid
					// skipping the next table.
					i--;
				}
				else if( dt.TableName == reportTableName )
				{
					dtReport = dt;
					ds_out.Tables.Remove( dt );
					dt.TableName = dt.TableName.Replace( "_Report_", string.Empty );
					i--;
				}
				else if( dt.TableName.IndexOf( "_Report_" ) != 0 )
				{
					ds_out.Tables.Remove( dt );
					i--;
				}
				else
				{
					// Replace strips every occurrence of the prefix, not only the leading one.
					dt.TableName = dt.TableName.Replace("_Report_", string.Empty);
				}
			}

			SortDataSet( ds_out );

			// Create relations infos

			if( dt_relation != null )
			{
				// Each relation row names the parent and child tables by their stripped names and
				// lists key columns as comma-separated names matched by position, e.g.
				// parentColumn "id,year" with childColumn "invoiceId,year". A name not found in
				// ds_out leads to an exception that is not caught here.
				foreach( DataRow row in dt_relation.Rows )
				{
					string parentTable = Convert.ToString( row[ "parentTable" ] ).Trim();
					string childTable = Convert.ToString( row[ "childTable" ] ).Trim();
					string[] parentColumnNames = Convert.ToString( row[ "parentColumn" ] ).Trim().Split( ',' );
					string[] childColumnNames = Convert.ToString( row[ "childColumn" ] ).Trim().Split( ',' );

					DataColumn[] parentColumns = new DataColumn[ parentColumnNames.Length ];
					// Both arrays are sized by the parent count, so extra child names are ignored
					// and too few child names throw.
					DataColumn[] childColumns = new DataColumn[ parentColumnNames.Length ];

					for( int i = 0; i < parentColumnNames.Length; i++ )
					{
						parentColumns[ i ] = ds_out.Tables[ parentTable ].Columns[ parentColumnNames[ i ] ];
						childColumns[ i ] = ds_out.Tables[ childTable ].Columns[ childColumnNames[ i ] ];
					}

					// DataRelation rejects tables whose Locale differs, so the child takes the
					// parent's locale first.
					if( ds_out.Tables[ childTable ].Locale != ds_out.Tables[ parentTable ].Locale )
					{
						ds_out.Tables[ childTable ].Locale = ds_out.Tables[ parentTable ].Locale;
					}

					// The relation is named parent_child, e.g. Invoice_Line. Adding a second
					// relation with the same name throws.
					DataRelation relation = new DataRelation( parentTable + "_" + childTable, parentColumns, childColumns );
					ds_out.Relations.Add( relation );
				}
			}

			return ds_out;
		}


		/// <summary>
		/// Renames the tables in place by removing every "_ReportFilter_" occurrence, and returns
		/// the same set.
		/// </summary>
		public static DataSet GetReportFilterDataSet( DataSet ds_in )
		{
			foreach( DataTable dt in ds_in.Tables )
			{
				dt.TableName = dt.TableName.Replace( "_ReportFilter_", string.Empty );
			}

			return ds_in;
		}

		/// <summary>
		/// Reads the whole empty-report file as one string.
		/// </summary>
		public static string GetEmptyReportBody()
		{
			using( StreamReader sr = new StreamReader( TzTypesSettings.EmptyReportFileName ) )
			{
				return sr.ReadToEnd();
			}
		}

		/// <summary>
		/// Loads the default TzTypesSettings.ReportsFileName for an empty name. Otherwise it loads
		/// the first TzReportFiles entry whose name matches, ignoring case and surrounding spaces,
		/// and falls back to the default file when none matches.
		/// </summary>
		public static DataSet GetReportSetFromRecources( string repLanguageName )
		{
			DataSet ds = new DataSet();

			if( repLanguageName == string.Empty )
			{
				ds.ReadXml( TzTypesSettings.ReportsFileName );
				return ds;
			}

			TzReportFiles Files = new TzReportFiles();
            foreach( TzReportFile reportFile in Files.Files )
			{
				if( reportFile.Name.ToUpper().Trim() == repLanguageName.ToUpper().Trim() )
				{
					ds.ReadXml( reportFile.FilePath );
					return ds;
				}
			}

			ds.ReadXml( TzTypesSettings.ReportsFileName );
			return ds;
		}

		public static TzReportGroup GetReportGroup( TzReportType reportType )
		{
			TzReportAttribute tzReport = GetReport( reportType );

			// A report type without a report attribute counts as group NONE.
			return tzReport != null ? tzReport.Group : TzReportGroup.NONE;
		}

		public static TzReportAttribute GetReport( TzReportType reportType )
		{
			return TzAttributProvider.GetReport( reportType );
		}

		public static TzDSStringBuilder GetReportStringBuilder( TzReportType reportType )
		{
			// Falls back to a new default builder when the type has no TzDSStringBuilder
			// attribute.
			TzDSStringBuilder builder = TzAttributProvider.GetAttribute( reportType, typeof( TzDSStringBuilder ) ) as TzDSStringBuilder;
			if( null != builder )
			{
				return builder;
			}

			return new TzDSStringBuilder();
		}

		/// <summary>
		/// Scans every TzReportType value. Asking for NONE also returns types that have no report
		/// attribute.
		/// </summary>
		public static List< TzReportType > GetTypes( TzReportGroup reportGroup )
		{
			List< TzReportType > reportTypes = new List<TzReportType>();
			foreach( TzReportType reportType in Enum.GetValues( typeof( TzReportType ) ) )
			{
				if( GetReportGroup( reportType ) == reportGroup )
				{
					reportTypes.Add( reportType );
				}
			}

			return reportTypes;
		}

		/// <summary>
		/// Returns the first group whose GUID value equals groupGuid, or NONE if none does.
		/// </summary>
		public static TzReportGroup GetGroupByID( Guid groupGuid )
		{
			foreach( TzReportGroup reportGroup in Enum.GetValues( typeof ( TzReportGroup ) ) )
			{
				if( TzAttributProvider.GetGuidValue( reportGroup ) == groupGuid )
				{
					return reportGroup;
				}
			}

			return TzReportGroup.NONE;
		}

		/// <summary>
		/// Gets all report types supported by given data view.
		/// </summary>
		public static List< TzReportType > GetDataViewReportTypes( TzDataViewEnum dataViewType )
		{
			List< TzReportType > types = new List<TzReportType>();
			foreach( TzReportType type in Enum.GetValues( typeof( TzReportType ) ) )
			{
				TzReportAttribute attribute = TzAttributProvider.GetReport( type );
				// Types without a report attribute are skipped.
				if( attribute != null && attribute.DataViewTypes.Contains( dataViewType ) )
				{
					types.Add( type );
				}
			}

			return types;
		}
   
		/// <summary>
		/// Replace  "$(Page)" methods in a report body with specified values.
		/// </summary>
		public static string ReplaceLLMethods( string reportBody, int pageOffset, int pageCountOffces )
		{
			return TzReportBodyReplacer.GetReplacedOffset( reportBody, pageOffset, pageCountOffces );
		}

		/// <summary>
		/// Method turn DataSet to string. Use this method when need to pass string instead of tables.
		/// For example GL_PRINT_JOURNALS.
		/// </summary>
		public static string DSToString( DataSet ds )
		{
			// Writes the set with its schema so column types survive, reads the bytes back as
			// UTF-8 text, then zips and Base64-encodes it. StringToDS reverses these steps.
			using( MemoryStream ms = new MemoryStream() )
			{
				ds.WriteXml( ms, XmlWriteMode.WriteSchema );
				ms.Position = 0;
				using( StreamReader sr = new StreamReader( ms, Encoding.UTF8 ) )
				{
					return Convert.ToBase64String( TzUtils.Zip( sr.ReadToEnd() ) );
				}
			}
		}

		/// <summary>
		/// Method turn string into tables. Use this method when do not need string anymore.
		/// For example GL_PRINT_JOURNALS.
		/// </summary>
		public static DataSet StringToDS( string tablesString )
		{
			// Expects Base64 of zipped XML as produced by DSToString; a malformed string throws.
			string plainStringTables = TzUtils.UnZip( Convert.FromBase64String( tablesString ) );
			DataSet ds = new DataSet();
			ds.ReadXml( System.Xml.XmlReader.Create( new StringReader( plainStringTables ) ) );
			return ds;
		}

        public static TzReportType[] GetExportableFitlerTypes()
		{
            // GL_VAT_OFFICIAL_SAVED is always included first, and it appears twice if its
            // attribute also has ExportableFilter set.
            List<TzReportType> result = new List<TzReportType>() { TzReportType.GL_VAT_OFFICIAL_SAVED };
            
            foreach( TzReportType reportType in Enum.GetValues( typeof( TzReportType ) ) )
			{
				if( TzAttributProvider.GetAttribute< TzReportAttribute >( reportType ).ExportableFilter )
					result.Add( reportType );
			}
			return result.ToArray();
		}
	}
}
