using System.Collections.Generic;

namespace MelroVik.Client.Services.AppUpdate.Dto
{
    public class AppVersion
    {
        public string Version { get; set; }
        public List<string> Artifacts { get; set; } = new List<string>();
    }
}
