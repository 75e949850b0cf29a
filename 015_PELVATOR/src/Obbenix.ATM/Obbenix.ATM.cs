/*
 * Declares the parser exception and message delegate types and the currency field index enum. Each
 * enum member ties its index to a currency column filter and a value type.
 */
using System;
using IxtaVik;

namespace ATM
{
    /// <summary>
    /// Event delegate declarations.
    /// </summary>
	public delegate void ParserExceptionEventHandler(string message, bool byUser, System.Exception ex);
	/// <summary>
	/// Handlers receive three strings in the order caprion, message, description.
	/// </summary>
	public delegate void ParserMessageEventHandler(string caprion, string message, string description);

	#region Account related
	/// <summary>
	/// Currency data fields.
	/// </summary>
	public enum TAFFCurEnum	{	[TAFFieldAttribute(IxtaVik.TzCurrencyFilter.Code, typeof(string))]
		                        CurId = 0,
                                /// <summary>
                                /// Index 1, a decimal tied to Rate.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzCurrencyFilter.Rate, typeof(decimal))]
		                        Rate,
                                /// <summary>
                                /// Index 2, also a decimal.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzCurrencyFilter.Unit, typeof(decimal))]
                                Unit,
                                /// <summary>
                                /// Index 3, a string taken from the Frn filter's AccountID.
                                /// </summary>
                                [TAFFieldAttribute(IxtaVik.TzCurrencyFrnFilter.AccountID, typeof(string))]
                                AccId
	};
	#endregion
}
