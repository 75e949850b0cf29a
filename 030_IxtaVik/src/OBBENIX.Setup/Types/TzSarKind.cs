/*
 * Flags enum in which UserRights 1 and ClientRights 2 combine to 3, a value with no named member.
 */
using System;

namespace IxtaVik
{
    [Flags]
    public enum TzSarKind
    {
        [TzLocalization( 534250, "None" )]              None = 0,
        [TzLocalization( 534251, "User Rights" )]       UserRights = 1,
        [TzLocalization( 534252, "Client Rights" )]     ClientRights = 2
    }
}
