
/*
 * Stores an access setting as four integer fields marked for configuration storage. Each field is
 * exposed as an enum-typed property whose getter casts the stored integer to the enum and whose
 * setter casts it back, so configuration code and callers see one value in two forms.
 */
namespace IxtaVik
{
    [TzCustomConfigClass]
    public class TzAccessInfo
    {
        /// <summary>
        /// The backing integers are what gets persisted; the enum properties below keep no state of
        /// their own.
        /// </summary>
        [TzConfigItem]
        public int groupAreaValue=0;

        [TzConfigItem]
        public int areaValue = 0;

        [TzConfigItem]
        public int methodValue = 0;

        [TzConfigItem]
        public int sarKindValue = 0;


        public TzGroupAccessArea groupArea
        {
            get
            {
                return (TzGroupAccessArea)groupAreaValue;
            }

            set
            {
                groupAreaValue = (int)value;
            }
        }
        
        public TzAccessArea area
        {
            get
            {
                return (TzAccessArea)areaValue;
            }

            set
            {
                areaValue = (int)value;
            }
        }

        public TzAccessMethod method
        {
            get
            {
                return (TzAccessMethod)methodValue;
            }

            set
            {
                methodValue = (byte)value;
            }
        }

        public TzSarKind sarKind
        {
            get
            {
                return (TzSarKind)sarKindValue;
            }

            set
            {
                sarKindValue = (int)value;
            }
        }
   }
}
