using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using MediatR;

namespace Obbenix.Core.Messages.Accounting.Synchronization
{
	public class ParseQuery : IRequestQuery<ParsingResult>
	{
		/// <summary>
		/// Money account code
		/// </summary>
		public string AccountCode { get; set; }

		/// <summary>
		/// Csv template
		/// </summary>
		public Template Template { get; set; }

		/// <summary>
		/// Test csv file name
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// test csv file file content
		/// </summary>
		public byte[] FileData { get; set; }
	}
}
