using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX
{
    /// <summary>
    /// Summary description for pain_008_001Manager.
    /// </summary>
    public abstract partial class pain_008_001Manager : XmlDocumentManager
    {
    }
}
