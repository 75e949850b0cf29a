using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using MediatR;

namespace Obbenix.Core.Messages.Accounting.Synchronization
{
	public class SaveTemplateCommand : IRequestCommand
	{
		/// <summary>
		/// Money Account Code
		/// </summary>
		public string AccountCode { get; set; }

		/// <summary>
		/// Template related to Money Account
		/// </summary>
		public Template Template { get; set; }
	}
}
