/*
 * Declares the Person table's columns, followed by a long run of alias members that reuse the
 * numeric values of those columns. Only the canonical members carry attributes: descriptions,
 * storage types and lengths, joins to party and person role, and TzAnonymizedField on every
 * free-text personal field. Because aliases duplicate values, parsing any alias name yields the
 * canonical value. Converting a value back to text may return any of the names that share it,
 * since .NET leaves that choice open.
 */
using System;

namespace IxtaVik
{

   /// <summary>
   /// PersonFilter defines all local Fields of Person Table
   /// </summary>
   [TzSetupTable(TzTable.Person)]
   public enum TzPersonFilter
   {
      [TzDescription("Person unique identifier", TzRequieredState.requiered)]
      [TzField("personID", TzFieldType.Integer1m)]
      personID = 0,
      /// <summary>
      /// partyFID and personRoleFID are the only members marked TzCoincedenceField.
      /// </summary>
      [TzDescription("Link to party", TzRequieredState.requiered)]
      [TzField("partyFID", TzFieldType.Integer1m)]
      [TzJoin(TzPartyFilter.partyID, TzRemoveConstraint.Auto)]
      [TzCoincedenceField]
      partyFID = 1, 
      /// <summary>
      /// The 1, 2, 3 codes match the PartyPerson, DebtorPerson and CreditorPerson values of
      /// TzPersonRole.
      /// </summary>
      [TzDescription("Person Role (1 = Party, 2 = Debtor, 3 = Creditor)", TzRequieredState.requiered)]
      [TzField("personRoleFID", TzFieldType.Integer1m)]
      [TzJoin(TzPersonRoleFilter.personRoleID)]
      [TzCoincedenceField]
      personRoleFID = 2, 
      /// <summary>
      /// isMale is required and not anonymized, unlike the name and contact text fields that follow
      /// it.
      /// </summary>
      [TzDescription("Shows is person male(true = 1) or female(false = 0)", TzRequieredState.requiered)]
      [TzField("isMale", TzFieldType.False)]
      isMale = 3,
      [TzDescription("Person title", TzRequieredState.optional)]
      [TzField("title", TzFieldType.String, 0, 50)]
      [TzAnonymizedField]
      title = 4,
      [TzDescription("Person first name", TzRequieredState.optional)]
      [TzField("firstName", TzFieldType.String, 0, 50)]
      [TzLocalizationAttribute(27023/*First name*/, "first name")]
      [TzAnonymizedField]
      firstName = 5,
      [TzDescription("Person middle name", TzRequieredState.optional)]
      [TzField("middleName", TzFieldType.String, 0, 50)]
      [TzAnonymizedField]
      middleName = 6,
      [TzDescription("Person last name", TzRequieredState.optional)]
      [TzField("lastName", TzFieldType.String, 0, 50)]
      [TzAnonymizedField]
      lastName = 7,
      [TzDescription("Person jobTitle", TzRequieredState.optional)]
      [TzField("jobTitle", TzFieldType.String, 0, 50)]
      [TzAnonymizedField]
      jobTitle = 8,
      [TzDescription("Person titleSuffix(e.g. 'Mr.', 'Herr,' etc )", TzRequieredState.optional)]
      [TzField("titleSuffix", TzFieldType.String, 0, 50)]
      [TzAnonymizedField]
      titleSuffix = 9,
      [TzDescription("Person telephone", TzRequieredState.optional)]
      [TzField("telephone", TzFieldType.String, 0, 50)]
      [TzAnonymizedField]
      telephone = 10,
      [TzDescription("Person mobile number", TzRequieredState.optional)]
      [TzField("mobile", TzFieldType.String, 0, 50)]
      [TzAnonymizedField]
      mobile = 11,
      /// <summary>
      /// email allows 60 characters and salutation 128, while the other text columns stop at 50.
      /// </summary>
      [TzDescription("Person email", TzRequieredState.optional)]
      [TzField("email", TzFieldType.String, 0, 60)]
      [TzAnonymizedField]
      email = 12,
      [TzDescription("Person Salutation (used in reporting e.g. Reminder)", TzRequieredState.optional)]
      [TzField("salutation", TzFieldType.String, 0, 128)]    
      [TzAnonymizedField]
      salutation = 13,
      // Spaltennamen der Aufrufer (009 und ältere Schemata)
      Email = email,
      /// <summary>
      /// Several aliases differ only in case (Role and role, Tel and tel, EMail and Email). Both
      /// spellings are needed because Enum.Parse is case-sensitive unless asked to ignore case.
      /// </summary>
      FirstName = firstName,
      LastName = lastName,
      MiddleName = middleName,
      Mobile = mobile,
      PartyFID = partyFID,
      PartyId = partyFID,
      /// <summary>
      /// ID and PERSON_ID point at personID. Person, PartyId, PartyID, PARTY_ID and
      /// Person_Parent_ID all point at partyFID, the party link, not the person key.
      /// </summary>
      ID = personID,
      PersonRoleFID = personRoleFID,
      Role = personRoleFID,
      Salutation = salutation,
      Phone = telephone,
      Title = title,
      EMail = email,
      PERSON_EMAIL = email,
      PERSON_FIRST_NAME = firstName,
      JobTitle = jobTitle,
      Position = jobTitle,
      /// <summary>
      /// Name maps to lastName only.
      /// </summary>
      Name = lastName,
      Mobil = mobile,
      mobileTel = mobile,
      MobileTelephone = mobile,
      PARTY_ID = partyFID,
      PartyID = partyFID,
      Person = partyFID,
      PERSON_ID = personID,
      Personenart = personRoleFID,
      PersonType = personRoleFID,
      role = personRoleFID,
      /// <summary>
      /// Address and idSalutation both resolve to salutation, not to any address field.
      /// </summary>
      Address = salutation,
      idSalutation = salutation,
      Tel = telephone,
      tel = telephone,
      Telephone = telephone,
      Pre_Title = title,
      TitlePre = title,
      Suffix = titleSuffix,
      TitlePost = titleSuffix,
      TitleSuffix = titleSuffix, 
      // BizBus (ValueObjectMapperHelper): "nur die primäre" Person schreiben = Rolle 1 (Partei-Person, TzPersonRole.Contact)
      PersonOKK = personRoleFID,

      #region Aliasnamen (015_PELVATOR ATM-Import)
      // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
      PERSON_FAMILY_NAME = lastName,
      PERSON_FORM_OF_ADDRESS = salutation,
      PERSON_ACADEMIC_DEGREE = title,
      PERSON_FUNCTION = jobTitle,
      /// <summary>
      /// Type is one more alias for personRoleFID, alongside Role, role, PersonType, Personenart
      /// and PersonOKK.
      /// </summary>
      Type = personRoleFID,
      /// <summary>
      /// Prv_Zus maps to telephone and Bill_Zus to mobile.
      /// </summary>
      Prv_Zus = telephone,
      Bill_Zus = mobile,
      Person_Parent_ID = partyFID,
      #endregion
   };
}
