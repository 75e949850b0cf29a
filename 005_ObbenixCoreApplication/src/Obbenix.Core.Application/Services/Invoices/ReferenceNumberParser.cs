/*
 * Turns a payment reference number into an InvoiceFilter. CreateFilter first normalizes the input
 * with FormatPayslip. It then either copies the whole reference into the filter, or cuts party and
 * invoice numbers out at the positions from the settings, as integers or as free-text strings. Any
 * failure while cutting or converting is logged and rethrown as ReferenceNumberParserExeption with
 * the reference number in its message.
 */
using System;
using System.Linq;
using Microsoft.Extensions.Logging;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Application.Services.Invoices.Dto;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Application.Services.Invoices
{
    public class ReferenceNumberParserExeption : Exception
    {
        public ReferenceNumberParserExeption(string message) : base(message)
        {
        }
    }

    public class ReferenceNumberParser : IReferenceNumberParser
    {
        private ILogger<ReferenceNumberParser> _logger;

        public ReferenceNumberParser(ILogger<ReferenceNumberParser> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public InvoiceFilter CreateFilter(InvoicePaymentSettings settings, PersonRole personRole,
            string referenceNumber)
        {
            referenceNumber = FormatPayslip(referenceNumber);

            var filter = new InvoiceFilter();
            filter.PersonRole = personRole;

            // For creditors, or when UseReferenceNumber is set, the normalized reference is
            // matched as a whole and no substrings are parsed.
            if (personRole == PersonRole.Creditor || settings.UseReferenceNumber)
            {
                filter.ReferenceNumber = referenceNumber;
            }
            else
            {
                // A PartyNumLength of zero or less skips the party lookup, while an invoice number
                // is always parsed in this branch.
                if (settings.PartyNumLength > 0)
                {
                    if (settings.UsePartyFreeNumber)
                        filter.FreePartyNumber = ParseFreePartyNum(settings, referenceNumber);
                    else
                        filter.PartyNumber = ParsePartyNum(settings, referenceNumber);
                }

                if (settings.UseInvoiceFreeNumber)
                    filter.FreeInvoiceNumber = ParseFreeInvoiceNum(settings, referenceNumber);
                else
                    filter.InvoiceNumber = ParseInvoiceNum(settings, referenceNumber);
            }

            return filter;
        }


        private int ParsePartyNum(InvoicePaymentSettings settings, string referenceNumber)
        {
            try
            {
                // Example: with the reference "000000000000000000001234567", index 20 and length
                // 7, the result is 1234567. Substring throws when the range passes the end, and
                // Convert.ToInt32 throws on non-digits or on values beyond the int range; all of
                // these become ReferenceNumberParserExeption.
                return Convert.ToInt32(referenceNumber.Substring(settings.PartyNumIndex, settings.PartyNumLength));
            }
            catch (Exception ex)
            {
                var error = $"Error parsing party number from referencenumber: {referenceNumber}";
                _logger.LogError(ex, error);
                throw new ReferenceNumberParserExeption(error);
            }
        }

        private string ParseFreePartyNum(InvoicePaymentSettings settings, string referenceNumber)
        {
            try
            {
                var result = referenceNumber.Substring(settings.PartyNumIndex, settings.PartyNumLength);
                if (!string.IsNullOrWhiteSpace(result) && settings.TrimPartyFreeNumber)
                {
                    // Example: "0004711" becomes "4711"; an all-zero slice trims to an empty
                    // string.
                    return result.TrimStart('0');
                }

                return result;
            }
            catch (Exception ex)
            {
                var error = $"Error parsing party free number from referencenumber: {referenceNumber}";
                _logger.LogError(ex, error);
                throw new ReferenceNumberParserExeption(error);
            }
        }


        private int ParseInvoiceNum(InvoicePaymentSettings settings, string referenceNumber)
        {
            try
            {
                // Same slicing and failure rules as ParsePartyNum, using the invoice index and
                // length.
                return Convert.ToInt32(referenceNumber.Substring(settings.InvoiceNumIndex, settings.InvoiceNumLength));
            }
            catch (Exception ex)
            {
                var error = $"Error parsing invoice number from referencenumber: {referenceNumber}";
                _logger.LogError(ex, error);
                throw new ReferenceNumberParserExeption(error);
            }
        }

        private string ParseFreeInvoiceNum(InvoicePaymentSettings settings, string referenceNumber)
        {
            try
            {
                var result = referenceNumber.Substring(settings.InvoiceNumIndex, settings.InvoiceNumLength);
                if (!string.IsNullOrWhiteSpace(result) && settings.TrimInvoiceFreeNumber)
                {
                    return result.TrimStart('0');
                }

                return result;
            }
            catch (Exception ex)
            {
                var error = $"Error parsing invoice free number from referencenumber: {referenceNumber}";
                _logger.LogError(ex, error);
                throw new ReferenceNumberParserExeption(error);
            }
        }

        private string FormatPayslip(string payslip)
        {
            // A null reference becomes empty, and only space characters are removed.
            payslip = payslip?.Replace(" ", string.Empty) ?? string.Empty;

            // An empty string passes All, but the length check below excludes it.
            if (payslip.All(c => Char.IsDigit(c)))
            {
                // Digit strings of length 1–14 or 16–26 are left-padded with zeros to 27
                // characters, so "1234567" gains 20 zeros. Lengths of 15, and of 27 or more, stay
                // unchanged.
                if ((payslip.Length > 0 && payslip.Length < 15) || (payslip.Length > 15 && payslip.Length < 27))
                {
                    payslip = payslip.PadLeft(27, '0');
                }
            }

            return payslip;
        }
    }
}
