/*
 * Carries a person's names, salutations, phone, email and language code. Only FirstName and
 * LastName are marked required.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("Value DTO (immutable) representing a person object.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PersonMsgDto
    {
        public string Salutation { get; set; }
        public string SalutationForLetters { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// With default RequiredAttribute settings, a null, empty or whitespace-only name fails
        /// validation.
        /// </summary>
        [Required]
        public string FirstName { get; set; }
        [Required]
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public string NickName { get; set; }
        public string Phone { get; set; }
        public string MobilePhone { get; set; }
        public string Email { get; set; }
        public string LanguageCode { get; set; }
    }
}
