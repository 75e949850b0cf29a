/*
 * Lists four text field kinds with explicit values 0 to 3, so each number stays fixed even if
 * members are reordered.
 */
namespace SelviRel
{
    public enum TextField
    {
        PartyName = 0,
        RemittanceInfo = 1,
        ReferenceNumber = 2,
        AdditionalInfo = 3
    }
}
