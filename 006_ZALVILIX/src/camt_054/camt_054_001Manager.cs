/*
 * Configures camtManager for camt_054 with the BkToCstmrDbtCdtNtfctn root and one Notification per
 * Ntfctn element, exposed as Notifications. No parsing step is overridden.
 */
using System.Collections.Generic;
using ZALVILIX.camt;
using ZALVILIX.camt_054_001;

namespace ZALVILIX
{
    public class camt_054_001Manager : camtManager<Notification>
    {
        public camt_054_001Manager(object document) : base(document)
        {
        }

        protected override string BLevelName => "Ntfctn";

        public List<Notification> Notifications => BLevelItems;

        protected override string RootName => "BkToCstmrDbtCdtNtfctn";
        protected override string ReportTypeName => "camt_054";
    }
}
