/*
 * Parses a text record into a plain object that adds nothing to the base initialisation.
 */
using IxtaVik;

namespace ATM
{
   public class TAFBTextObject : TAFObject
   {
        public TAFBTextObject(TAFTableInfo tafTableInfo)
      : base(tafTableInfo)
        {
        }

        public override void Init()
        {
            base.Init();

        }
    }
}
