/*
 * Describes access rights as a tree: UserGroupDetails holds AccessAreaGroup nodes, and each node
 * can hold AccessArea leaves and further groups.
 */
using System.Collections.Generic;


namespace NorteNix.Models
{
    public class UserGroup
    {
        /// <summary>
        /// String members start as string.Empty through their initializers, so they read as empty
        /// text until assigned.
        /// </summary>
        public string name { get; set; } = string.Empty;
    }

    public class UserGroupDetails
    {
        public UserGroupDetails()
        {
            groups = new List<AccessAreaGroup>();
        }

        public string name { get; set; } = string.Empty;
        public List<AccessAreaGroup> groups { get; set; }
    }

    public class AccessAreaGroup
    {
        public int id { get; set; }
        public string name { get; set; } = string.Empty;
        public string localizedName { get; set; } = string.Empty;
        /// <summary>
        /// Unlike groups on UserGroupDetails, neither list is created here, so both start null.
        /// </summary>
        public List<AccessArea> areas { get; set; }
        public List<AccessAreaGroup> groups { get; set; }
    }

    public class AccessArea
    {
        public int id { get; set; }
        /// <summary>
        /// Nullable, so each of these five flags can be true, false or null, and null is a separate
        /// state from false.
        /// </summary>
        public bool? allowed { get; set; }
        public string name { get; set; } = string.Empty;
        public string localizedName { get; set; } = string.Empty;
        public bool? read { get; set; }
        public bool? create { get; set; }
        public bool? update { get; set; }
        public bool? delete { get; set; }
    }
}
