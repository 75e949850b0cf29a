/*
 * Binds the base list document provider to MFilesProxy and MFilesProxySettings, with no added
 * behavior.
 */
using RenvaVex;
using IxtaVik;
using TelbeNix;

namespace JalraRex
{
    public class MFilesDocumentProvider : BaseListDocumentProvider<MFilesProxy, MFilesProxySettings>
    {
        public MFilesDocumentProvider()
        {
        }
    }
}
