/*
 * Defines the posting account DTO and three messages built around it: a query envelope carrying
 * PostingAccountQueryMsgDto, a broadcast announcing that one account was created, changed or
 * deleted, and a result message answering a query with an array of accounts. Each message derives
 * from IxteRioMessageBase for MessageId and PublisherId, while the account DTO carries the tenant
 * through TenantGuid. A result refers back to its query through OriginalMessageId.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO describing a posting account as defined in the accounting system.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PostingAccountMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("The account code / number defined in the accounting system")]
        public string AccountCode { get; set; }

        [Required]
        [Description("The type of an account such as assets, liabilities, revenue, cost, ...")]
        public PostingAccountType AccountType { get; set; }

        [Description("The VAT code if one is assigned to the account (revenue and cost only).")]
        public string VatCode { get; set; }

        [Description("The name of the account.")]
        public string AccountName { get; set; }
        
        /// <summary>
        /// MinLength and MaxLength of 3 together demand exactly three characters: "CHF" passes,
        /// while "CH" and "CHFX" fail. A null value passes both length checks and is caught only by
        /// [Required].
        /// </summary>
        [Required]
        [MinLength(3)]
        [MaxLength(3)]
        [Description("The ISO currency code, e.g. USD, EUR, CHF, ....")]
        public string CurrencyCode { get; set; }
    }

    [Description("A query message containing a query DTO to return specific posting account objects.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PostingAccountQueryMsg : IxteRioMessageBase
    {
        [Required]
        public PostingAccountQueryMsgDto QueryDto { get; set; }
    }

    [Description("A broadcast message containing information about a state change of a specific object sent to subscribed consumers. This should be used if posting accounts have changed, deleted or new ones were created in the accountingapplication.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PostingAccountBroadcastMsg : IxteRioMessageBase
    {
        /// <summary>
        /// As a non-nullable long, an omitted value arrives as 0 and sorts before every real
        /// publication time.
        /// </summary>
        [Required]
        [Description("Date and time of publication of this broadcast message. The date must be set as UNIX EPOCH (Unix time). The consumer may sort incoming broadcasts by this value to update the state of its objects.")]
        public long PublicationDateTime { get; set; }

        /// <summary>
        /// An unset value reads as All, the enum's zero member.
        /// </summary>
        [Required]
        public BbBroadcastType BroadcastType { get; set; }

        [Description("Additional information about the information contained in a broadcast message. This is intended to be used in a GUI to inform end-user, it is not machine-readable such as an ENUM.")]
        public string AdditionalInformation { get; set; }

        [Required]
        public PostingAccountMsgDto PostingAccountMsgDto { get; set; }
    }

    [Description("A query result message containing an array of resulting PostingAccountMsgDto objects matching the sent query criteria.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PostingAccountQueryResultMsg : IxteRioMessageBase
    {
        [Required]
        [Description("The ID of the original message which is a 'stringified GUID.")]
        public string OriginalMessageId { get; set; }

        /// <summary>
        /// [Required] rejects a null array but accepts an empty one.
        /// </summary>
        [Required]
        public PostingAccountMsgDto[] PostingAccountResults { get; set; }
    }
}
