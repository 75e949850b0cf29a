/*
 * Builds Account objects from a code, and PostParse then completes an account using the chart and
 * VAT parsers as of a date.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    using System;

    using Model.Coas;

    public interface IAccountParser
    {
        Account CreateBy( string code, CoaAccount account, AccountArea accArea );
        Account Parse( string code, CoaParsingContext coaParsingContext );

        void PostParse( Account account, ICoaParser coaParser, IVatParser vatParser, DateTime date );
    }
}
