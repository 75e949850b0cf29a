/*
 * Query carrying one statement's raw content and its parsing settings, typed to an array of
 * StatementCompareResult.
 */
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class ParseQuery : IRequestQuery<StatementCompareResult[]>
	{
		public ParseQuery()
		{
			// Settings start non-null, so callers may set single options directly.
			ParsingSettings = new CamtParsingSettings();
		}

		/// <summary>
		/// Camt053 file content
		/// </summary>
		public string Statement { get; set; }

		/// <summary>
		/// setiings
		/// </summary>
		public CamtParsingSettings ParsingSettings { get; set; }
	}
}
