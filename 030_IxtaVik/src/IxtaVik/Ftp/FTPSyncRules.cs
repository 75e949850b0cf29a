using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Brief synchronization rules.
	/// </summary>
	public class FTPSyncRules
	{
		// Properties

		private TransferDirection		direction = TransferDirection.UPLOAD;
		private bool					inclusionFilter = true;
		private bool					recurseDirs = true;
		private bool					matchingOnly;
		private bool					newOnly;
		private bool					deleteIfAbsentSource;
		private bool					caselessMatching;
		private bool					dateIgnore;
		private const string          REGEX_RESERVED = "\\+.{}[]^$()";

		/// <summary>
		/// Returns or sets whether the source file is to be deleted if it
		/// does not exist in the destination directory tree.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(false)]
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.Description("When set, this flag will advise that if a file exists on the target but not on the source then that file should be deleted.")]
		public bool DeleteIfSourceAbsent
		{
			get { return deleteIfAbsentSource; }
			set { deleteIfAbsentSource = value; }
		}

		/// <summary>
		/// Returns or sets the direction that files are to be transferred in.
		/// UPLOAD is the default.
		/// </summary>
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.DefaultValue(TransferDirection.UPLOAD)]
		[global::System.ComponentModel.Description("Controls the direction of synchronization.")]
		public TransferDirection Direction
		{
			get { return this.direction; }
			set { this.direction = value; }
		}

		private string fileFilter = null;

		private Regex[] fileFilterExpressions = null;

		private IxtaVik.Ftp.FTPFilterType typeOfFilter = FTPFilterType.Wildcard;

		/// <summary>
		/// Returns or sets a comma-separated set of wildcard or regular
		/// expressions to apply to file-names prior to placing them under 
		/// consideration for transfer. When null or empty, no file
		/// filtering takes place.
		/// </summary>
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.DefaultValue((string) null)]
		[global::System.ComponentModel.Description("Comma-separated list of wildcard or regular expressions determining which files are synchronized.")]
		public string FileNameFilter
		{
			get {	return this.fileFilter;	}
			set {
					if (value != null && value.Trim() != "")
					{
						this.fileFilterExpressions = this.GetFilters(value, 
							this.typeOfFilter, this.caselessMatching);
					}
					else
					{
						this.fileFilterExpressions = null;
					}


					this.fileFilter = value;	
				}		
		}

		internal Regex[] FileRegEx
		{
			get	{ return this.fileFilterExpressions; }
		}

		/// <summary>
		/// Returns or sets how the file-name filters should be interpreted
		/// when deciding whether to apply them. When set to FTPFilterType.Wildcard
		/// the filters are treated as simple wildcard file-name selectors.
		/// When set to FTPFilterType.RegularExpression they are evaluated as
		/// full .NET regular expressions. Warning: mal-formed regular expressions
		/// will result in exceptions within this object.
		/// </summary>
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.DefaultValue(FTPFilterType.Wildcard)]
		[global::System.ComponentModel.Description("Controls whether the FileNameFilter should be interpreted as a wildcard string or a regular expression.")]
		public FTPFilterType FilterType
		{
			get {	return this.typeOfFilter; }
			set {
					// Redo filter expressions
					if (fileFilterExpressions != null)
					{
						this.fileFilterExpressions = this.GetFilters(fileFilter, 
							value, this.caselessMatching);
					}

					this.typeOfFilter = value;	
				}		
		}
		
		/// <summary>
		/// Converts a comma- or semicolon-separated list of filters into
		/// regular expressions.
		/// </summary>
		private Regex[] GetFilters(string filters, FTPFilterType type, bool ignoreCase)
		{
			string[]		filterExpressions = filters.Split(new char[] {';', ','});
			Regex[]			regExps = new Regex[filterExpressions.Length];

			for (int i = 0; i < filterExpressions.Length; i++)
			{
				string		filter = filterExpressions[i];

				if (type == FTPFilterType.Wildcard)
				{
                  foreach(char regChar in REGEX_RESERVED)
                     filter = filter.Replace(regChar.ToString(),@"\" + regChar);

					filter = filter.Replace("*", ".*").Replace("?", ".");
				}

				regExps[i] = new Regex (filter, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
			}

			return regExps;
		}

		/// <summary>
		/// Returns or sets whether the file dates are to be ignored
		/// in synchronization.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(false)]
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.Description("Controls whether or not dates are taken into consideration when performing file comparisons.")]
		public bool IgnoreDate
		{
			get	{ return dateIgnore;	}
			set	{ dateIgnore = value;	}
		}

		/// <summary>
		/// Returns or sets whether the file-filter is an inclusion-filter or
		/// an exclusion-filter used against the <b>FileNameFilter</b>
		/// property.
		/// </summary>
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.DefaultValue(true)]
		[global::System.ComponentModel.Description("Controls whether the filter is an inclusion-filter or an exclusion-filter.")]
		public bool IncludeFilesInFilter
		{
			get	{ return this.inclusionFilter; }
			set	{ this.inclusionFilter = value; }
		}

		/// <summary>
		/// Returns or sets whether subdirectoires are recursed during
		/// synchronization operations.
		/// </summary>
		[global::System.ComponentModel.Description("Causes files in subdirectories to be included")]
		[global::System.ComponentModel.DefaultValue(true)]
		public bool IncludeSubdirectories
		{
			get { return recurseDirs; }
			set { recurseDirs = value; }
		}

		/// <summary>
		/// Returns or sets Only transfers files that exist on source and target
		/// file-system.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(false)]
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.Description("If TransferMatchingOnly is set then only files that exist both on the source and target file-systems will be considered.")]
		public bool TransferMatchingOnly
		{
			get { return matchingOnly; }
			set { matchingOnly = value; }
		}

		/// <summary>
		/// Returns or sets whether files are only to be transferred if the 
		/// target directory lacks an entry for the file being considered for
		/// transfer.
		/// </summary>
		[global::System.ComponentModel.Category("Synchronization")]
		[global::System.ComponentModel.Description("If TransferNewOnly is set then only files that do not exist on the target file-system will be considered.")]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool TransferNewOnly
		{
			get { return newOnly; }
			set { newOnly = value; }
		}
	}
}
