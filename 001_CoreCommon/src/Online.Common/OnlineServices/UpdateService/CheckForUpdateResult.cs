using System.Collections.Generic;

namespace Obbenix.Core.Common.OnlineServices.UpdateService
{
    // Ergebnis der Suche nach Updates: neueste Version (für IUpdateService.Update) und ihre Artefakte
    public class CheckForUpdateResult
    {
        public string Version { get; set; }
        public IEnumerable<IArtifact> Artifacts { get; set; }
    }
}
