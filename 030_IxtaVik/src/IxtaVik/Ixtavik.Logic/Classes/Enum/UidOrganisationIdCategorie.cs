/*
 * The two organisation-id categories, CHE and ADM, as enum values 0 and 1.
 */
namespace IxtaVik.E_VAT.Classes
{
    public enum UidOrganisationIdCategorie
    {
        CHE,
        ADM
    }
}
