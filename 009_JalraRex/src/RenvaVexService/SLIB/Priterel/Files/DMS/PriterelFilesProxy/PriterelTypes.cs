/*
 * Wraps a Priterel exception and replaces its message: "AlreadyCheckedOut" becomes a localized
 * text, and an empty message is replaced by the inner exception's message.
 */
using System;
using IxtaVik;

namespace RenvaVex
{
	// Priterel Exception
	public class ObbenixPriterelException : ObbenixException
	{
		// ------------------------------------------------
		public ObbenixPriterelException(Exception ex) : base(TransformMessage(ex, ex.Message), ex) { }

		// -------------------------------------------------
		private static string TransformMessage(Exception ex, string message)
		{
			if (TzIxtaVikHelper.EqualNoCase(message, "AlreadyCheckedOut"))
			{
				return TzLocalization.Localize("ID_ALREADY_CHECKED_OUT");
			}

			// The checked-out test runs first, so it sees the outer message before any inner
			// message is used.
			if (String.IsNullOrEmpty(message) && ex.InnerException != null)
			{
				message = ex.InnerException.Message;
			}

			return message;
		}
	}
}
