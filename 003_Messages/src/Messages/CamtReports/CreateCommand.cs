using Obbenix.Core.Common.DTO.CamtReports;
using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
	public class CreateCommand : IRequestCommand<int[]>
	{
		public CreateCommand()
		{
			ParseSettings = new CamtParsingSettings();
		}

		/// <summary>
		/// File contents: raw xml file content
		/// </summary>
		public string[] Content { get; set; }

		/// <summary>
		/// if true command will automaticly try to resolve created entries
		/// </summary>
		public bool AutoResolve { get; set; }

		/// <summary>
		/// contetn parse settings
		/// </summary>
		public CamtParsingSettings ParseSettings { get; set; }
	}
}
