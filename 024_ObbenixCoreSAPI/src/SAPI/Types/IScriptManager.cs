/*
 * Evaluates or converts formula strings and returns errors through out strings.
 */
using System;

namespace IxtaVik
{
	public interface IScriptManager
	{
		Decimal Execute(string formula, out string error);
		string Convert(string formula, out string error);
		IMethodsProvider MethodsProvider { get; set; }
	}
}
