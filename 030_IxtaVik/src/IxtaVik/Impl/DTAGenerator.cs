/*
 * Turns one payment record into a fixed-width text record: a common header block followed by body
 * segments chosen by the record's transaction type. generateRecord builds the header from base
 * PaymentRecord fields plus the caller's index. It then downcasts the record to the subtype
 * matching TransactionType and appends that subtype's segments. Each body segment after the first
 * opens with a two-digit literal marker, and fields are sized through the Util padding helpers.
 * The class keeps no state, so calls do not affect one another.
 */
using System;
using System.Linq;
using System.Text;

namespace IxtaVik.Impl
{
    /// <summary>
    /// Supplies the generateRecord override for AbstractDTALSVGenerator; every other member is a
    /// private helper reached only through that override.
    /// </summary>
    class DTAGenerator : AbstractDTALSVGenerator
    {
        /// <summary>
        /// The index is written into the header as a five-character zero-filled field, so numbering
        /// is the caller's job. Each cast assumes the record's runtime class matches its
        /// TransactionType: a TA_830 record that is not a TA830PaymentRecord throws
        /// InvalidCastException.
        /// </summary>
        public override string generateRecord(PaymentRecord record, int index)
        {
            StringBuilder buffer = new StringBuilder();
            TRANSACTION_TYPE type = record.TransactionType;

            // The header goes first and the body text follows it directly, with no separator or
            // line break between them.
            buffer.Append(generateHeader(record, index));

            switch (type)
            {
                case TRANSACTION_TYPE.TA_826:
                    buffer.Append(generateTA826Text((TA826PaymentRecord)record));
                    break;
                case TRANSACTION_TYPE.TA_827:
                    buffer.Append(generateTA827Text((TA827PaymentRecord)record));
                    break;
                case TRANSACTION_TYPE.TA_830:
                    buffer.Append(generateTA830Text((TA830PaymentRecord)record));
                    break;
                case TRANSACTION_TYPE.TA_832:
                    buffer.Append(generateTA832Text((TA832PaymentRecord)record));
                    break;
                case TRANSACTION_TYPE.TA_836:
                    buffer.Append(generateTA836Text((TA836PaymentRecord)record));
                    break;
                case TRANSACTION_TYPE.TA_890:
                    buffer.Append(generateTA890Text((TA890PaymentRecord)record));
                    break;
                // Any transaction type not listed falls through here, so the result is the header
                // alone with no body.
                default:
                    break;
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Builds the leading block shared by every type. Its pieces come in a fixed order, and
        /// pieces a type does not use are replaced by zeros or blanks rather than dropped, so later
        /// fields keep their positions.
        /// </summary>
        private string generateHeader(PaymentRecord record, int index)
        {
            StringBuilder buffer = new StringBuilder();
            TRANSACTION_TYPE type = record.TransactionType;

            // The block opens with the literal "01", alongside the "02", "03" and later markers
            // that open the body segments.
            buffer.Append("01");
            // Only TA_826 and TA_827 carry the processing date; every other type gets six '0'
            // characters here instead.
            buffer.Append(type == TRANSACTION_TYPE.TA_826 || type == TRANSACTION_TYPE.TA_827
                            ? Util.formatDate(record.ProcessingDate.DateTime)
                            : Util.getSymbols(6, '0'));
            // The AccountTo clearing number is written only for TA_827 records whose
            // ShowHeaderClearing is true; all other cases get twelve blanks, and the flag is
            // ignored for other types.
            buffer.Append((type == TRANSACTION_TYPE.TA_827 && record.ShowHeaderClearing
                            ? Util.getFormattedField(record.AccountTo.ClearingNumber, 12, ' ', true)
                            : Util.getSymbols(12, ' ')));
            buffer.Append(Util.getSymbols(5, '0'));
            buffer.Append(Util.formatDate(record.CreationDate.DateTime));
            // TA_890 gets seven blanks instead of the sender clearing number, so the header never
            // reads AccountFrom for that type.
            buffer.Append(type == TRANSACTION_TYPE.TA_890
                            ? Util.getSymbols(7, ' ')
                            : Util.getFormattedField(record.AccountFrom.ClearingNumber, 7, ' ', true));
            buffer.Append(Util.getFormattedField(record.DataFileSenderID, 5, ' ', true));
            // For example, index 7 is passed as "7" and formatted to five characters with '0' as
            // the fill.
            buffer.Append(Util.getFormattedField(index.ToString(), 5, '0', false));
            // Appends the enum's underlying integer as decimal digits, not its name, so the digit
            // count depends on the enum values.
            buffer.Append((int)type);
            // PaymentType is written only for TA_827 and TA_836; every other type gets "0".
            buffer.Append(type == TRANSACTION_TYPE.TA_827 | type == TRANSACTION_TYPE.TA_836
                            ? record.PaymentType.ToString()
                            : "0");
            buffer.Append('0');

            return buffer.ToString();
        }

        /// <summary>
        /// Body for TA_826: a first segment that continues the header, then "02" with the sender
        /// address and "03" with the beneficiary and ESR reference. The widths in "02" sum to
        /// 2+80+46 = 128 characters, and those in "03" sum to 2+3+9+80+27+2+5 = 128. Changing one
        /// width therefore needs an opposite change to a blank filler.
        /// </summary>
        private string generateTA826Text(TA826PaymentRecord record)
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(Util.getFormattedField(record.DataFileCreatorID, 5, ' ', true));
            buffer.Append(Util.getFormattedField(record.TransactionNumber, 11, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AccountNumber, 24, ' ', true));
            // Six blanks sit where the TA_830, TA_832 and TA_836 bodies put the value date. With
            // them, the requested widths before "02" total 5+11+24+6+3+12+14 = 75 characters.
            buffer.Append(Util.getSymbols(6, ' '));
            buffer.Append(Util.getFormattedField(record.Currency, 3, ' ', true));
            // The amount is turned into text by Util.formatDouble and given 12 characters. The
            // value-dated types allow 15 and shorten the following blank filler from 14 to 11 to
            // match.
            string temp = Util.formatDouble(record.Amount);
            buffer.Append(Util.getFormattedField(temp, 12, ' ', true));
            buffer.Append(Util.getSymbols(14, ' '));
            buffer.Append("02");
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine1, 20, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine2, 20, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine3, 20, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine4, 20, ' ', true));
            buffer.Append(Util.getSymbols(46, ' '));
            buffer.Append("03");
            buffer.Append("/C/");
            // Unlike the other account fields, this beneficiary account is zero-filled with the
            // false flag into only nine characters.
            buffer.Append(Util.getFormattedField(record.AccountTo.AccountNumber, 9, '0', false));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine1, 20, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine2, 20, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine3, 20, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine4, 20, ' ', true));
            // ESRReferenceNumber must be non-null, since its Length is read directly. The field is
            // 27 characters either way: a reference of exactly 15 characters is space-filled with
            // the true flag, and any other length is zero-filled with the false flag.
            if (record.ESRReferenceNumber.Length == 15)
            {
                buffer.Append(Util.getFormattedField(record.ESRReferenceNumber, 27, ' ', true));
            }
            else
            {
                buffer.Append(Util.getFormattedField(record.ESRReferenceNumber, 27, '0', false));
            }
            // The two-character check digit and five blanks close the "03" segment.
            buffer.Append(Util.getFormattedField(record.ESRCheckDigit, 2, ' ', true));
            buffer.Append(Util.getSymbols(5, ' '));

            return buffer.ToString();
        }

        /// <summary>
        /// Body for TA_827: the same first segment as TA_826, then "02" with four 24-character
        /// sender lines (2+96+30 = 128) and "03" with a 27-character account and a 48-character
        /// first address line (2+3+27+48+24+24 = 128). Segments "04" and "05" are optional and keep
        /// their fixed markers. A postal payment without reason text therefore has "05" directly
        /// after "03".
        /// </summary>
        private string generateTA827Text(TA827PaymentRecord record)
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(Util.getFormattedField(record.DataFileCreatorID, 5, ' ', true));
            buffer.Append(Util.getFormattedField(record.TransactionNumber, 11, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AccountNumber, 24, ' ', true));
            buffer.Append(Util.getSymbols(6, ' '));
            buffer.Append(Util.getFormattedField(record.Currency, 3, ' ', true));
            string temp = Util.formatDouble(record.Amount);
            buffer.Append(Util.getFormattedField(temp, 12, ' ', true));
            buffer.Append(Util.getSymbols(14, ' '));
            buffer.Append("02");
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine1, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine2, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine3, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine4, 24, ' ', true));
            buffer.Append(Util.getSymbols(30, ' '));
            buffer.Append("03");
            buffer.Append("/C/");
            buffer.Append(Util.getFormattedField(record.AccountTo.AccountNumber, 27, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine1, 48, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine3, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine4, 24, ' ', true));
            // The reason segment is written only when isReasonForPaymentEmpty returns false. All
            // four lines then go in, even blank ones, for 2+4×28+14 = 128 characters.
            if (!record.isReasonForPaymentEmpty())
            {
                buffer.Append("04");
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine1, 28, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine2, 28, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine3, 28, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine4, 28, ' ', true));
                buffer.Append(Util.getSymbols(14, ' '));
            }
            // The end-beneficiary segment is added only for the POSTAL internal payment type, and
            // EndBeneficiary is read only on this path. Its widths are 2+3+27+4×24 = 128.
            if (record.InternalPaymentType == TA_827_PAYMENT.POSTAL)
            {
                buffer.Append("05");
                buffer.Append("/C/");
                buffer.Append(Util.getFormattedField(record.EndBeneficiary.AccountNumber, 27, ' ', true));
                buffer.Append(Util.getFormattedField(record.EndBeneficiary.AddressLine1, 24, ' ', true));
                buffer.Append(Util.getFormattedField(record.EndBeneficiary.AddressLine2, 24, ' ', true));
                buffer.Append(Util.getFormattedField(record.EndBeneficiary.AddressLine3, 24, ' ', true));
                buffer.Append(Util.getFormattedField(record.EndBeneficiary.AddressLine4, 24, ' ', true));
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Body for TA_830: a first segment with the value date and a 15-character amount, then
        /// "02" with the conversion rate and sender address, "03" for the beneficiary bank and "04"
        /// for the beneficiary. Optional "05" reason and "06" instruction segments follow. The
        /// widths in "04" sum to 2+3+21+4×24+6 = 128, matching the other segments.
        /// </summary>
        private string generateTA830Text(TA830PaymentRecord record)
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(Util.getFormattedField(record.DataFileCreatorID, 5, ' ', true));
            buffer.Append(Util.getFormattedField(record.TransactionNumber, 11, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AccountNumber, 24, ' ', true));
            // The value date takes the slot that TA_826 and TA_827 fill with six blanks.
            buffer.Append(Util.formatDate(record.ValueDate.DateTime));
            buffer.Append(Util.getFormattedField(record.Currency, 3, ' ', true));
            string temp = Util.formatDouble(record.Amount);
            buffer.Append(Util.getFormattedField(temp, 15, ' ', true));
            buffer.Append(Util.getSymbols(11, ' '));
            buffer.Append("02");
            // A conversion rate of exactly 0 leaves the text empty, so the 12-character field is
            // built from "" and shows no rate rather than a formatted zero.
            string conversion = "";
            if (record.ConversionRate != 0)
            {
                conversion = Util.formatDouble(record.ConversionRate);
            }
            buffer.Append(Util.getFormattedField(conversion, 12, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine1, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine2, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine3, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine4, 24, ' ', true));
            buffer.Append(Util.getSymbols(18, ' '));
            buffer.Append("03");
            // IdentificationOfBankAddress is appended unpadded, so its length shifts everything
            // after it. The fixed widths here total 2+3+21+96+5 = 127, so a one-character value
            // brings the segment to 128.
            buffer.Append(record.IdentificationOfBankAddress);
            buffer.Append("/C/");
            buffer.Append(Util.getFormattedField(record.BeneficiaryBank.AccountNumber, 21, ' ', true));
            buffer.Append(Util.getFormattedField(record.BeneficiaryBank.AddressLine1, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.BeneficiaryBank.AddressLine2, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.BeneficiaryBank.AddressLine3, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.BeneficiaryBank.AddressLine4, 24, ' ', true));
            buffer.Append(Util.getSymbols(5, ' '));
            buffer.Append("04");
            buffer.Append("/C/");
            buffer.Append(Util.getFormattedField(record.AccountTo.AccountNumber, 21, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine1, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine2, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine3, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine4, 24, ' ', true));
            buffer.Append(Util.getSymbols(6, ' '));
            // The "05" and "06" markers are fixed. If the reason is empty, the instruction segment
            // still starts with "06".
            if (!record.isReasonForPaymentEmpty())
            {
                buffer.Append("05");
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine1, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine2, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine3, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine4, 30, ' ', true));
                buffer.Append(Util.getSymbols(6, ' '));
            }
            // Present only when isBankPaymentInstructionEmpty returns false: four 30-character
            // lines plus six blanks, 2+120+6 = 128.
            if (!record.isBankPaymentInstructionEmpty())
            {
                buffer.Append("06");
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine1, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine2, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine3, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine4, 30, ' ', true));
                buffer.Append(Util.getSymbols(6, ' '));
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Body for TA_832 matches TA_830 except that it has no beneficiary-bank segment. "03"
        /// carries the beneficiary directly, and the optional reason and instruction segments are
        /// marked "04" and "05" instead.
        /// </summary>
        private string generateTA832Text(TA832PaymentRecord record)
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(Util.getFormattedField(record.DataFileCreatorID, 5, ' ', true));
            buffer.Append(Util.getFormattedField(record.TransactionNumber, 11, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AccountNumber, 24, ' ', true));
            buffer.Append(Util.formatDate(record.ValueDate.DateTime));
            buffer.Append(Util.getFormattedField(record.Currency, 3, ' ', true));
            string temp = Util.formatDouble(record.Amount);
            buffer.Append(Util.getFormattedField(temp, 15, ' ', true));
            buffer.Append(Util.getSymbols(11, ' '));
            // Same "02" layout as TA_830: rate, four sender lines and filler, 2+12+96+18 = 128
            // characters.
            buffer.Append("02");
            string conversion = "";
            if (record.ConversionRate != 0)
            {
                conversion = Util.formatDouble(record.ConversionRate);
            }
            buffer.Append(Util.getFormattedField(conversion, 12, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine1, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine2, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine3, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine4, 24, ' ', true));
            buffer.Append(Util.getSymbols(18, ' '));
            buffer.Append("03");
            buffer.Append("/C/");
            buffer.Append(Util.getFormattedField(record.AccountTo.AccountNumber, 21, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine1, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine2, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine3, 24, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine4, 24, ' ', true));
            buffer.Append(Util.getSymbols(6, ' '));
            if (!record.isReasonForPaymentEmpty())
            {
                buffer.Append("04");
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine1, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine2, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine3, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.ReasonForPaymentLine4, 30, ' ', true));
                buffer.Append(Util.getSymbols(6, ' '));
            }
            if (!record.isBankPaymentInstructionEmpty())
            {
                buffer.Append("05");
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine1, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine2, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine3, 30, ' ', true));
                buffer.Append(Util.getFormattedField(record.BankPaymentInstructionLine4, 30, ' ', true));
                buffer.Append(Util.getSymbols(6, ' '));
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Body for TA_836: the same first segment and zero-rate rule as TA_830, then three
        /// 35-character sender lines (2+12+105+9 = 128). "03" holds the bank identification, two
        /// institution lines and a 34-character account, "04" three beneficiary lines, and "05"
        /// purpose text and charge rules. No segment here is optional.
        /// </summary>
        private string generateTA836Text(TA836PaymentRecord record)
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(Util.getFormattedField(record.DataFileCreatorID, 5, ' ', true));
            buffer.Append(Util.getFormattedField(record.TransactionNumber, 11, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AccountNumber, 24, ' ', true));
            buffer.Append(Util.formatDate(record.ValueDate.DateTime));
            buffer.Append(Util.getFormattedField(record.Currency, 3, ' ', true));
            string temp = Util.formatDouble(record.Amount);
            buffer.Append(Util.getFormattedField(temp, 15, ' ', true));
            buffer.Append(Util.getSymbols(11, ' '));
            buffer.Append("02");
            string conversion = "";
            if (record.ConversionRate != 0)
            {
                conversion = Util.formatDouble(record.ConversionRate);
            }
            buffer.Append(Util.getFormattedField(conversion, 12, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine1, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine3, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountFrom.AddressLine4, 35, ' ', true));
            buffer.Append(Util.getSymbols(9, ' '));
            buffer.Append("03");
            // As in TA_830, the identification code is appended without padding. The fixed widths
            // of this segment total 2+70+34+21 = 127.
            buffer.Append(record.IdentificationOfBankAddress);
            buffer.Append(Util.getFormattedField(record.BeneficiaryInstitutionLine1, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.BeneficiaryInstitutionLine2, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AccountNumber, 34, ' ', true));
            buffer.Append(Util.getSymbols(21, ' '));
            buffer.Append("04");
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine1, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine3, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.AccountTo.AddressLine4, 35, ' ', true));
            buffer.Append(Util.getSymbols(21, ' '));
            // IdentificationPurpose is also appended unpadded; the fixed widths after it come to
            // 2+105+1+19 = 127.
            buffer.Append("05");
            buffer.Append(record.IdentificationPurpose);
            buffer.Append(Util.getFormattedField(record.PurposeLine1, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.PurposeLine2, 35, ' ', true));
            buffer.Append(Util.getFormattedField(record.PurposeLine3, 35, ' ', true));
            // The charge rule is an int turned into decimal text and given a one-character field,
            // so the layout assumes a single-digit value.
            int rules = record.RulesForCharges;
            buffer.Append(Util.getFormattedField(rules.ToString() ?? "", 1, ' ', true));
            buffer.Append(Util.getSymbols(19, ' '));

            return buffer.ToString();
        }

        /// <summary>
        /// Body for TA_890 carries only the amount in 16 characters plus 59 blanks. That is 75
        /// characters in all, the same total as the first body segment of TA_826, and no account
        /// data is read.
        /// </summary>
        private string generateTA890Text(TA890PaymentRecord record)
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(Util.getFormattedField(Util.formatDouble(record.Amount), 16, ' ', true));
            buffer.Append(Util.getSymbols(59, ' '));

            return buffer.ToString();
        }
    }
}
