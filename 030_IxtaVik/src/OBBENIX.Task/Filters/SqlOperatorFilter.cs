/*
 * Logical connectors with their SQL text and a second keyword. The keyword is empty for AND and
 * OR, NOT for the three NOT forms, and EXISTS for the three EXISTS forms.
 */
namespace IxtaVik
{
    public enum TzSQLGroupOperator
    {
        [AlternateName( "AND", "" )]                AND,
        [AlternateName( "OR", "" )]                 OR,
        [AlternateName( "NOT", "NOT" )]             NOT,
        [AlternateName( "EXISTS", "EXISTS" )]       EXISTS,
        [AlternateName( "AND NOT", "NOT" )]         AND_NOT,
        [AlternateName( "OR NOT", "NOT" )]          OR_NOT,
        [AlternateName( "AND EXISTS", "EXISTS" )]   AND_EXISTS,
        [AlternateName( "OR EXISTS", "EXISTS" )]    OR_EXISTS
    }
}
