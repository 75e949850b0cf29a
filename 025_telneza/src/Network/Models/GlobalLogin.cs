/*
 * Groups a login's credentials and client settings as plain settable properties, and gives the
 * class the name GlobalLogin through the Map attribute.
 */
using System;
using TelneZa.Network;
using TelneZa.Mapper;

namespace TelneZa.Models
{
    [Map(name: "GlobalLogin")]
    internal class GlobalLogin
    {
        public String login { get; set; }

        public String password { get; set; }

        public String passkey { get; set; }

        /// <summary>
        /// The Map attribute gives this property the name isAutoClient, which differs from its C#
        /// name useDefaults.
        /// </summary>
        [Map(name: "isAutoClient")]
        public bool useDefaults { get; set; }

        public String locLanguage { get; set; }

        public String locVersion { get; set; }

        public String installationCode { get; set; }

        public bool isDropUser { get; set; }

        public String instance { get; set; }

        public GlobalLogin() {}
    }
}
