/*
 * Declares a single method contract mapping a sequence of accounts to another sequence of
 * accounts.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Abstractions
{
	public interface IAccountConvertionDialog
	{
		IEnumerable<Account> GetConvertingAccounts(IEnumerable<Account> account);
	}
}
