/*
 * Lists three default states for a party view: party, debtor or creditor.
 */
namespace PelvaTor
{
    public enum TzPartyViewDefaultSate
    {
        Party,
        Debtor,
        Creditor
    }
}
