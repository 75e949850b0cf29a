/*
 * Shared constants for fixed-length payment records: fill characters, date and amount formats, a
 * record length of 128, a CRLF line ending, and widths of 7 and 4 for transaction and record
 * numbers.
 */
namespace IxtaVik.Impl
{
    internal abstract class InternalConstants
    {
        internal const char BLANK = ' ';
        internal const char ZERO = '0';

        internal const string ACCOUNT_PREFIX = "/C/";
        internal const string DATE_FORMAT = "yyMMdd";
        internal const string NUMBER_FORMAT = "#############00.00";

        internal const int RECORD_LENGTH = 128;
        internal const string CRLF = "\x0D\x0A";
        internal const string alphaCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        internal const int TRANSACTION_NUM_LENGTH = 7;
        internal const int RECORD_NUM_LENGTH = 4;
    }
}
