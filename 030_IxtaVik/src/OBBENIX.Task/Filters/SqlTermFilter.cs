/*
 * Comparison operators with their SQL text. IN, NOT IN and LIKE carry surrounding spaces and NONE
 * is empty; four LIKE members share one text, so the text alone cannot tell them apart.
 */
namespace IxtaVik
{
    public enum TzSQLOperator
    {
        [Name("")]              NONE,
        [Name("=")]             EQUAL,
        [Name("!=")]            NOT_EQUAL,
        [Name("<")]             LESS,
        [Name("<=")]            LESS_EQUAL,
        [Name(">")]             MORE,
        [Name(">=")]            MORE_EQUAL,
        [Name(" IN ")]          IN,
        [Name(" NOT IN ")]      NOT_IN,
        [Name(" LIKE ")]        LIKE,
        [Name(" LIKE ")]        LIKE_CS,
        [Name(" LIKE ")]        LIKE_NO_ESCAPE,
        [Name(" LIKE ")]        LIKE_NO_ESCAPE_CS
    }
}
