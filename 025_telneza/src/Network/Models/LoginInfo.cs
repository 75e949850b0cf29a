/*
 * Holds a login's details, such as product version, installation code, login name and passkey, as
 * plain settable properties.
 */
using System;
using TelneZa.Network;
using TelneZa.Mapper;

namespace TelneZa.Models
{
    internal class LoginInfo
    {
        public String productVersion { get; set; }

        public String installationCode { get; set; }

        public String login { get; set; }

        public bool isSysLogin { get; set; }

        public String passkey { get; set; }

        /// <summary>
        /// ID stays Guid.Empty until a value is assigned.
        /// </summary>
        public Guid ID { get; set; } = Guid.Empty;

        public String instance { get; set; }

        public Int32 compatibleResult { get; set; }

        public LoginInfo() { }
    }
}
