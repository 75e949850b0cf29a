using Obbenix.Core.ISO20022;

using Obbenix.Core;
using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX 
{
    public abstract partial class pain_001_001Manager : XmlDocumentManager
    {
    }
}
