using System.Collections.Generic;
using At.Application.Elf2Serwis.Enums;

namespace At.Application.Elf2Serwis.Manager.Models
{
    /// <summary>
    /// The plug-in's permission profile, stored as XML in LoginUser.PermissionsProfile.
    /// </summary>
    public class Elf2PermissionProfile
    {
        public string Name { get; set; }

        /// <summary>The permissions the profile grants.</summary>
        public List<Permission> Permissions { get; set; } = new List<Permission>();

        /// <summary>When set, no frame can be edited.</summary>
        public bool IsReadOnly { get; set; }
    }
}
