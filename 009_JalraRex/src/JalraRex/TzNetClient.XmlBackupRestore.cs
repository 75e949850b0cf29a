using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TelbeNix;
using IxtaVik;
using IxtaVik.Shared;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        #region Client XML Backup/Restore

        // bllXMLBackupWizard und bllXMLBackup: nach JalraRex/Server/TzNetClient.XmlBackup.cs verschoben

        // bllXMLRestoreWizard: nach JalraRex/Server/TzNetClient.XmlBackup.cs verschoben

        // bllXMLRestore: nach JalraRex/Server/TzNetClient.XmlBackup.cs verschoben

        #endregion
    }
}
