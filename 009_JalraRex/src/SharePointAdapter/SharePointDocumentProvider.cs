using RenvaVex;
using TelbeNix;
using JalraRex.Action.DMS.FileProxy.SharePoint;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Beschreibt einen SharePoint-Dokumentenprovider.
    /// </summary>
    public class SharePointDocumentProvider : BaseListDocumentProvider<SharePointFilesProxy, SharePointFilesProxySettings>
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public SharePointDocumentProvider()
        {
        }
    }
}
