/*
 * Defines transaction kinds with explicit values 0 to 4, None being the default.
 */
namespace IxtaVik
{
    public enum TzTransactionType
    {
        None = 0,
        Simple = 1, 
        Compound = 2,
        Invoice = 3,
        Payment = 4,         
    }
}
