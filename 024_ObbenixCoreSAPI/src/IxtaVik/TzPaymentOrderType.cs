/*
 * Names the kinds of payment order, each tagged with a localization id and fallback text, the
 * person role it belongs to, and a help topic. LSV, DIRECT_DEBIT and PAIN_008 carry DebtorPerson;
 * every other member, including UNKNOWN and NONE, carries CreditorPerson.
 */
namespace IxtaVik
{
   public enum TzPaymentOrderType
   {
      /// <summary>
      /// UNKNOWN (-1) is distinct from NONE (0), so a "no type set" check that compares against
      /// NONE alone does not catch UNKNOWN.
      /// </summary>
      [TzLocalizationAttribute(537420/*UNKNOWN*/, "unknown")]
      [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Obbenix_Financial_accounting)]
      UNKNOWN = -1, 

      [TzLocalizationAttribute(537421/*NONE*/, "not set")]
      [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Obbenix_Financial_accounting)]
      NONE = 0,

      [TzLocalizationAttribute(537422/*DTA*/, "DTA")]
      [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Kreditoren_paymentOrder)]
      DTA = 1,

      [TzLocalizationAttribute(537423/*LSV*/, "LSV")]
      [TzPersonRoleAttribute(TzPersonRole.DebtorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Debitoren_LSV)]
      LSV = 2,

      [TzLocalizationAttribute(537424/*EZAG*/, "EZAG")]
      [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Kreditoren_paymentOrder)]
      EZAG = 3,

      [TzLocalizationAttribute(537425/*DIRECT_DEBIT*/, "Direct Debit")]
      [TzPersonRoleAttribute(TzPersonRole.DebtorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Debitoren_debit_direct)]
      DIRECT_DEBIT = 4,

      /// <summary>
      /// PAIN_001 and PAIN_008 correspond to the ISO 20022 pain.001 credit transfer and pain.008
      /// direct debit messages, and their role tags split creditor/debtor the same way as DTA and
      /// LSV.
      /// </summary>
      [TzLocalizationAttribute(537426/*PAIN_001*/, "pain 001")]
      [TzPersonRoleAttribute(TzPersonRole.CreditorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Obbenix_Financial_accounting)]
      PAIN_001 = 5,

      [TzLocalizationAttribute(537427/*PAIN_008*/, "pain 008")]
      [TzPersonRoleAttribute(TzPersonRole.DebtorPerson)]
      [TzHelpTopicAttribute(TzHelpTopic.Debitoren_debit_direct)]
      PAIN_008 = 6
   };
}
