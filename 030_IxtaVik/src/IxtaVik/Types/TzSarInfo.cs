/*
 * Describes one access entry: the group and area it belongs to, stored as untyped Enum values,
 * plus a module, a kind and a configurable access flag value. The typed properties return the area
 * or group only when the stored enum has that exact type, and NONE otherwise. Access checks the
 * requested method flags against the stored flags, and Accessed and ItemEnums expose the same
 * entry through the access-item interface.
 */
using System;


namespace IxtaVik
{
    [TzCustomConfigClass("area")]
    public class TzSarInfo : ITzAccessItem
    {
        public readonly Enum groupArea;
        public readonly Enum area;
        public readonly TzAccessModule module;
        public readonly TzSarKind kind;

        /// <summary>
        /// The only configurable member; the access property reads and writes through it.
        /// </summary>
        [TzConfigItem]
        public int accessValue = 0;

        public TzGroupAccessArea GroupAccessArea
        {
            get
            {
                // Checks the runtime type of the boxed enum, so a group stored as TzReportGroup
                // yields NONE here and gives its value through ReportGroup instead.
                return groupArea.GetType() == typeof(TzGroupAccessArea) ? (TzGroupAccessArea)groupArea : TzGroupAccessArea.NONE;
            }
        }

        public TzAccessArea AccessArea
        {
            get
            {
                return area.GetType() == typeof(TzAccessArea) ? (TzAccessArea)area : TzAccessArea.NONE;
            }
        }

        public TzReportGroup ReportGroup
        {
            get
            {
                return groupArea.GetType() == typeof(TzReportGroup) ? (TzReportGroup)groupArea : TzReportGroup.NONE;
            }
        }

        public TzReportType ReportType
        {
            get
            {
                return area.GetType() == typeof(TzReportType) ? (TzReportType)area : TzReportType.NONE;
            }
        }

        public bool IsSimple { get; }

        public TzAccessMethod access
        {
            get
            {
                return (TzAccessMethod)accessValue;
            }

            set
            {
                accessValue = (byte)value;
            }
        }

        private readonly Enum[] accessEnums;

        public TzSarInfo(Enum groupArea, Enum area, TzAccessModule module, TzSarKind kind, bool isSimple = false)
        {
            this.groupArea = groupArea;
            this.area = area;
            this.module = module;
            this.kind = kind;

            accessEnums = new Enum[]{ area};

            IsSimple = isSimple;
            // Simple entries start as ALLOWED; all others start with the INSERT, UPDATE, DELETE
            // and SELECT flags set.
            access = isSimple ? TzAccessMethod.ALLOWED : TzAccessMethod.INSERT | TzAccessMethod.UPDATE | TzAccessMethod.DELETE | TzAccessMethod.SELECT;
        }

        /// <summary>
        /// A request of NONE, or an area equal to TzAccessArea.NONE or TzReportType.NONE, passes at
        /// once. Otherwise every flag in the request must also be in access: with access
        /// SELECT|UPDATE, a request for SELECT passes, while SELECT|DELETE fails on DELETE.
        /// </summary>
        public bool Access(TzAccessMethod accessMethod = TzAccessMethod.SELECT)
        {
            if (accessMethod == TzAccessMethod.NONE)
                return true;

            if ((area.GetType() == typeof(TzAccessArea) && (TzAccessArea)area == TzAccessArea.NONE) || (area.GetType() == typeof(TzReportType) && (TzReportType)area == TzReportType.NONE))
                return true;

            foreach (TzAccessMethod accessFlag in new TzFilter(typeof(TzAccessMethod)).All ^ TzAccessMethod.NONE)
            {
                if (Convert.ToBoolean(accessFlag & accessMethod))
                {
                    if (!Convert.ToBoolean(accessFlag & access))
                        return false;
                }
            }

            return true;
        }

        public string GetGroupAreaName()
        {
            return TzLocalization.GetEnumText(groupArea, false);
        }

        public string GetAreaName()
        {
            return TzLocalization.GetEnumText(area, false);
        }

        public string GetModuleName()
        {
            return TzLocalization.GetEnumText(module, false);
        }

        public override string ToString()
        {
            return area.ToString();
        }

        public bool Accessed => Access(TzAccessMethod.SELECT);

        public Enum[] ItemEnums => accessEnums;
    }
}
