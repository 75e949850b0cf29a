/*
 * Declares OnMDVatGroupDetail, an empty nested SQLTransaction subclass inside OnMDVatCommon.
 */
using IxtaVik;

namespace JalraRex
{
    internal partial class OnMDVatCommon
    {
        internal class OnMDVatGroupDetail : SQLTransaction
        {
        }
    }
}
