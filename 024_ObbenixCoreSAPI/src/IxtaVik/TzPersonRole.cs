/*
 * Numbers the three person roles; only debtor and creditor carry localized names.
 */
namespace IxtaVik
{
   public enum TzPersonRole
   { 
      PartyPerson = 1,
      [TzLocalizationAttribute(533551/*DebtorPerson*/, "Debtor")]
      DebtorPerson = 2,
      [TzLocalizationAttribute(533550/*CreditorPerson*/, "Creditor")]
      CreditorPerson = 3
   };
}
