/*
 * Attribute variant that hands its four arguments to TzAccessAreaAttribute with the last flag
 * fixed to true.
 */
namespace IxtaVik
{
    public class TzSimpleAccessAreaAttribute : TzAccessAreaAttribute
    {
        public TzSimpleAccessAreaAttribute(TzGroupAccessArea groupAccessArea, TzAccessArea area, TzAccessModule module, TzSarKind kind) :
          base(groupAccessArea, area, module, kind, true)
        {
        }
    }
}
