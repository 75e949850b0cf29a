/*
 * Levels 0, 1 and 2 with short display texts; both sets all 32 bits, so a bitwise AND with
 * optional or requiered is non-zero.
 */
namespace IxtaVik
{
    public enum TzRequieredState : uint
    {
        [TzText( "none" )]
        none = 0x00,

        [TzText( "opt." )]
        optional = 0x01,

        [TzText( "req." )]
        requiered = 0x02,

        [TzText( "opt./req." )]
        both = 0xffffffff
    }
}
