/*
 * Import source formats numbered from 1 (XML) to 5 (ABACUS_CSV); 0 names none.
 */
namespace IxtaVik
{
    public enum TzImportSource
    {
        XML = 1,
        SESAM,
        TAF,
        CSV,
        ABACUS_CSV
    }
}
