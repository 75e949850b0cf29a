/*
 * Builds and parses hyphen-joined identifiers for payment orders, their details and transactions,
 * using a fixed separator-free timestamp so the parts split back apart. It also maps order status
 * integers to localized text and display colours, checks direct-debit order types against the
 * CHF/EUR rules, translates comma-separated bank message codes, and revises the group status held
 * by a pain_002_001Manager from its payment-information statuses.
 */
using System;
using System.Globalization;
using ZALVILIX;
using System.Drawing;

namespace IxtaVik
{
	public static class TzPaymentOrderHelper
	{
		/// <summary>
		/// A 17-character timestamp down to milliseconds with no separators, so it never contains
		/// '-' and the IDs split cleanly on hyphens.
		/// </summary>
		public const string dateFromat = "yyyyMMddHHmmssfff";

		/// <summary>
		/// Produces the order number, a hyphen and the timestamp, e.g. 42 becomes "42-" followed by
		/// the 17 digits; detail and transaction IDs append further "-n" parts in the same way.
		/// </summary>
		public static string GetOrderID(int orderNumber, DateTime orderDate)
		{
			return string.Format("{0}-{1}", orderNumber, orderDate.ToString(dateFromat));
		}

		public static string GetOrderID(TzDataRow drPaymentOrder)
		{
			return GetOrderID(drPaymentOrder[TzPaymentOrderFilter.OrderNumber].IntValue,
				drPaymentOrder[TzPaymentOrderFilter.OrderDate].DateTimeValue);
		}

		public static string GetOrderDetailID(int orderNumber, DateTime dateTime, int detailNumber)
		{
			return string.Format("{0}-{1}-{2}", orderNumber, dateTime.ToString(dateFromat), detailNumber);
		}

		public static string GetOrderDetailID(TzDataRow drPaymentOrder,
			TzDataRow drPaymentOrderDetail)
		{
			return GetOrderDetailID(drPaymentOrder[TzPaymentOrderFilter.OrderNumber].IntValue,
				drPaymentOrder[TzPaymentOrderFilter.OrderDate].DateTimeValue,
				drPaymentOrderDetail[TzPaymentOrderDetailFilter.ItemNum].IntValue);
		}

		public static string GetOrderTransactionID(int orderNumber, DateTime dateTime, int detailNumber, int transactionNumber)
		{
			return string.Format("{0}-{1}-{2}-{3}", orderNumber, dateTime.ToString(dateFromat), detailNumber, transactionNumber);
		}

		public static string GetOrderTransactionID(TzDataRow drPaymentOrder,
			TzDataRow drPaymentOrderDetail, TzDataRow drPaymentOrderTransaction)
		{
			return GetOrderTransactionID(drPaymentOrder[TzPaymentOrderFilter.OrderNumber].IntValue,
				drPaymentOrder[TzPaymentOrderFilter.OrderDate].DateTimeValue,
				drPaymentOrderDetail[TzPaymentOrderDetailFilter.ItemNum].IntValue,
				drPaymentOrderTransaction[TzPaymentOrderTransactionFilter.TransactionNum].IntValue);
		}

		/// <summary>
		/// Parts after the date are ignored, so detail and transaction IDs parse here too. A
		/// negative order number leaves parts[0] empty and fails; with only the number present,
		/// false is returned while orderDate is still Today, whereas a failed date parse leaves it
		/// at DateTime.MinValue.
		/// </summary>
		public static bool ExtractOrderNumAndDate(string orderID, out int orderNumber, out DateTime orderDate)
		{
			orderNumber = 0;
			orderDate = DateTime.Today;

			string[] parts = orderID.Split('-');

			if (!int.TryParse(parts[0], out orderNumber))
				return false;
			if (parts.Length < 2 || !DateTime.TryParseExact(parts[1], dateFromat, CultureInfo.InvariantCulture, DateTimeStyles.None, out orderDate))
				return false;

			return true;
		}

		/// <summary>
		/// Never reports failure: each missing or unparsable part keeps its sentinel, -1 for the
		/// numbers and DateTime.MinValue for the date, so callers must test these values
		/// themselves.
		/// </summary>
		public static void ExtractOrderParams(string orderID, out int orderNumber, out DateTime orderDate, out int paymentNum, out int transactionNum)
		{
			orderNumber = -1;
			orderDate = DateTime.MinValue;
			paymentNum = -1;
			transactionNum = -1;

			string[] parts = orderID.Split('-');
			// TryParse writes 0 when it fails, so the order number is reset to the -1 sentinel.
			if (!int.TryParse(parts[0], out orderNumber))
				orderNumber = -1;
			if (parts.Length > 1 && !DateTime.TryParseExact(parts[1], dateFromat, CultureInfo.InvariantCulture, DateTimeStyles.None, out orderDate))
				orderDate = DateTime.MinValue;
			if (parts.Length > 2 && !int.TryParse(parts[2], out paymentNum))
				paymentNum = -1;
			if (parts.Length > 3 && !int.TryParse(parts[3], out transactionNum))
				transactionNum = -1;
		}

		public static string GetOrderState(int status)
		{
			// Only values defined in TzPaymentOrderState reach the enum localizer; anything else
			// yields the localized "Unknown" text.
			if (Enum.IsDefined(typeof(TzPaymentOrderState), status))
				return TzLocalization.GetEnumText((TzPaymentOrderState)status, false);

			return TzLocalization.CreateText(537628, "Unknown");
		}

		public static Color GetOrderStateColor(int status)
		{
			// Defined states not listed below show green; integers outside the enum show blue, the
			// same as SENT.
			if (Enum.IsDefined(typeof(TzPaymentOrderState), status))
			{
				switch ((TzPaymentOrderState)status)
				{
					case TzPaymentOrderState.NOT_SENT:
						return SystemColors.ControlText;
					case TzPaymentOrderState.SENT:
						return Color.Blue;
					case TzPaymentOrderState.PDNG:
						return Color.Yellow;
					case TzPaymentOrderState.PART:
					case TzPaymentOrderState.RJCT:
						return Color.Red;
					default:
						return Color.Green;
				}
			}

			return Color.Blue;
		}

		public static TzCommandError CheckDDPayment(string baCurrency, string invoiceCurrency, DDPaymentOrderType type)
		{
			// Currency checks are ordinal and case-sensitive, so only exactly "CHF" or "EUR" pass;
			// "eur", for instance, is rejected here.
			if (!IsValidCurrency(invoiceCurrency))
				return TzCommandError.TPE_PAYMENT_CURRENCY_NOT_SUPPORTED;

			switch (type)
			{
				// PostFinance rejects only a EUR invoice on a non-EUR bank account; CHF invoices
				// pass whatever the account currency.
				case DDPaymentOrderType.PostFinance:
					if (!IsEURCurrency(baCurrency) && IsEURCurrency(invoiceCurrency))
						return TzCommandError.TPE_POSTFINANCE_PAYMENT_CURRENCY_MISMATCH_BA_EUR;
					return TzCommandError.OK;
				case DDPaymentOrderType.LSV:
					return TzCommandError.OK;
				// SEPA allows only EUR invoices, so a CHF invoice that passed the first check
				// fails here; order types not listed fall through to OK.
				case DDPaymentOrderType.SEPA:
					if (!IsEURCurrency(invoiceCurrency))
						return TzCommandError.TPE_PAYMENT_CURRENCY_NOT_SUPPORTED;
					return TzCommandError.OK;
			}

			return TzCommandError.OK;
		}

		private static bool IsValidCurrency(string currency)
		{
			return IsCHFCurrency(currency) || IsEURCurrency(currency);
		}

		private static bool IsEURCurrency(string currency)
		{
			return String.CompareOrdinal(currency, "EUR") == 0;
		}

		private static bool IsCHFCurrency(string currency)
		{
			return String.CompareOrdinal(currency, "CHF") == 0;
		}

		public static string GetOrderBankMessageText(string bankMessage)
		{
			// Empty entries are dropped, so "A,,B" yields two translated entries joined as
			// "textA,textB"; codes that don't parse as TzPaymentOrderMessage are kept verbatim.
			string[] messages = bankMessage.Split(new [] {","}, StringSplitOptions.RemoveEmptyEntries);
			string messageText = String.Empty;
			string separator = string.Empty;

			foreach (var message in messages)
			{
				messageText += separator + MessageByCode(message);
				separator = ",";
			}

			return messageText;
		}

		private static string MessageByCode(string code)
		{
			var orderMessage = TzPaymentOrderMessage.NONE;


			if (Enum.TryParse(code, out orderMessage))
				return TzAttributProvider.GetLocalizationText(orderMessage, true);

			return code;
		}

		public static void FixStates(pain_002_001Manager manager)
		{
			// Only an accepted group status is revised; any other group status is left as
			// reported.
			if (manager.GroupInformation.GrpSts != TransactionStatusCode.ACCP) return;

			var waitDDAccept = false;
			var needOtherStatus = false;
			var needWaitStatus = false;

			// RJCT entries set waitDDAccept, PDNG entries set needWaitStatus, and every other
			// status sets needOtherStatus.
			foreach (var paymentInfo in manager.PaymentsInformation)
			{
				if (paymentInfo.PmtInfSts == TransactionStatusCode.RJCT)
					waitDDAccept = true;
				else
				{
					if (paymentInfo.PmtInfSts == TransactionStatusCode.PDNG)
						needWaitStatus = true;
					else
						needOtherStatus = true;
				}
			}

			// Rejections with no status other than RJCT or PDNG make the whole group RJCT, e.g.
			// [RJCT, PDNG] becomes RJCT.
			if (waitDDAccept && !needOtherStatus)
			{
				manager.GroupInformation.GrpSts = TransactionStatusCode.RJCT;
				return;
			}
			// && binds before ||, so [RJCT, ACCP] or any pending entry such as [PDNG, ACCP] gives
			// PDNG; with no RJCT or PDNG entries, or an empty list, the group stays ACCP.
			if (waitDDAccept && needOtherStatus || needWaitStatus)
				manager.GroupInformation.GrpSts = TransactionStatusCode.PDNG;
		}
	}
}
