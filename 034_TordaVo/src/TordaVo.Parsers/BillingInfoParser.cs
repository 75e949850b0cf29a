/*
 * Turns a structured billing-information string into a BillingInformation object. Parse reads
 * key/value tokens with TokenReader and requires a keyless first token to announce the "S1"
 * format. It then maps each known key to a field. GetVat and GetConditions split compound values
 * into ';'-separated "key:value" pairs through GetKeyValues. Unknown keys are skipped, and a
 * repeated key overwrites the earlier value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TordaVo.Helpers;
using TordaVo.Parsers.QrBillData;
using TordaVo.Core.Services;

namespace TordaVo.Parsers
{
	public class BillingInfoParser : IBillingInfoParser
	{
		public const string SUPPORTED_FORMAT = "S1";

		public const string BILL_NUMBER_KEY = "10";
		public const string VOUCHER_DATE_KEY = "11";
		public const string CUSTOMER_REFERENCE_KEY = "20";
		public const string VAT_KEY = "30";
		public const string VAT_DATE_KEY = "31";
		public const string VAT_DETAILS_KEY = "32";
		public const string VAT_IMPORT_TAX_KEY = "33";
		public const string CONDITIONS_KEY = "40";

		public BillingInformation Parse(string input, ILogger logger = null)
		{
			if (string.IsNullOrWhiteSpace(input)) return null;

			var reader = new TokenReader(input);
			Token token;

			try
			{
				token = reader.Read();
			}
			catch (TokenReaderException)
			{
				logger?.Info("Input string is not dstructured invalid string: " + input);
				return null;
			}

			// Only a keyless first token is compared with the format; a first token that has a key
			// lets parsing go on, and that token itself is not mapped.
			if (token.Key == string.Empty && token.Value != SUPPORTED_FORMAT) return null;

			var info = new BillingInformation();

			while ((token = reader.Read()) != null)
			{
				switch (token.Key)
				{
					case BILL_NUMBER_KEY:
						info.BillNumber = token.Value;
						break;
					case VOUCHER_DATE_KEY:
						// An unparseable six-digit year-month-day value skips the token and leaves
						// VaucherDate unset.
						if (!DateTime.TryParseExact(token.Value, "yyMMdd",
							CultureInfo.InvariantCulture,
							DateTimeStyles.None,
							out var dateTime)) continue;
						info.VaucherDate = dateTime;
						break;
					case CUSTOMER_REFERENCE_KEY:
						info.CustomerReference = token.Value;
						break;
					case VAT_KEY:
						info.VatNumber = token.Value;
						break;
					// Six characters give one VAT date and twelve give a start and end pair; any
					// other length or an invalid date leaves VatDates unchanged.
					case VAT_DATE_KEY:
						if (token.Value.Length == 6 && DateTime.TryParseExact(token.Value, "yyMMdd",
								CultureInfo.InvariantCulture,
								DateTimeStyles.None,
								out var vatDate))
						{
							info.VatDates = new[] { vatDate };
						}
						if (token.Value.Length == 12 && DateTime.TryParseExact(token.Value.Substring(0, 6), "yyMMdd",
								CultureInfo.InvariantCulture,
								DateTimeStyles.None,
								out var vatFirstDate)
							&& DateTime.TryParseExact(token.Value.Substring(6, 6), "yyMMdd",
								CultureInfo.InvariantCulture,
								DateTimeStyles.None,
								out var vatLastDite))
						{
							info.VatDates = new[] { vatFirstDate, vatLastDite };
						}
						break;
					case VAT_DETAILS_KEY:
						info.VatDetails = GetVat(token.Value);
						break;
					case VAT_IMPORT_TAX_KEY:
						info.VatImportTax = GetVat(token.Value);
						break;
					case CONDITIONS_KEY:
						info.Conditions = GetConditions(token.Value);
						break;
				}
			}

			return info;
		}

		private Vat[] GetVat(string input)
		{
			return GetKeyValues(input).Select(kv => new Vat
			{
				Rate = kv.Key.ToDecimal() ?? 0m,
				Amount = kv.Value.ToDecimal()
				}).ToArray();
		}

		/// <summary>
		/// Days stays 0 when a pair has no value or a non-integer one; "2:10" gives Days 10, with
		/// the discount read from "2".
		/// </summary>
		private Condition[] GetConditions(string input)
		{
			return GetKeyValues(input).Select(kv => {
					var days = 0;
					if (kv.Value != null)
						int.TryParse(kv.Value, out days);
					return new Condition
					{
						Discount = kv.Key.ToDecimal() ?? 0m,
						Days = days
					};
				}).ToArray();
		}

		/// <summary>
		/// Empty pieces are dropped in both splits, so "8:" gives key "8" with a null value, and
		/// ":5" gives key "5" rather than a value.
		/// </summary>
		private IEnumerable<KeyValuePair<string, string>> GetKeyValues(string input)
		{
			var tokens = input.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (var token in tokens)
			{
				var keyValue = token.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				yield return new KeyValuePair<string, string>(
					keyValue.Length > 0 ? keyValue[0] : null,
					keyValue.Length > 1 ? keyValue[1] : null);
			}
		}
	}
}
