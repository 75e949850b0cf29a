using System;

namespace IxtaVik
{
   /// <summary>
   /// PersonRoleFilter defines all local Fields of PersonRole Table
   /// </summary>
   [TzSetupTable(TzTable.PersonRole)]
   public enum TzPersonRoleFilter
   {
      [TzField("personRoleID", TzFieldType.Integer1m)]
      personRoleID = 0, 
      [TzField("name", TzFieldType.String, 1, 24)]
      [TzCoincedenceField]
      name = 1 
   };

   /// <summary>
   /// PersonRoleFilterEnum is used to determin filter for TzPersonGetObjects method
   /// </summary>
   [Flags]
   public enum TzPersonRoleFilterEnum 
   {
      None = 0,
      PartyPerson = 1,
      DebtorPerson = 2,     
      CreditorPerson = 4,
      All = 7,
      // Quellen der wiederkehrenden Buchungen (009 TzRecurrentPostingDVManager): allgemeine Buchungen, Debitoren,
      // Kreditoren (wie recurrent_personRoleFID: 1 allgemein, 2 Debitor, 3 Kreditor)
      General = PartyPerson,
      Receivable = DebtorPerson,
      Debit = CreditorPerson,
   };
}   
