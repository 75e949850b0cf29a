/*
 * Instantiates the base list document provider with PriterelFilesProxy and
 * PriterelFilesProxySettings, adding no members.
 */
using RenvaVex;
using IxtaVik;
using TelbeNix;

namespace JalraRex
{
    public class PriterelDocumentProvider : BaseListDocumentProvider<PriterelFilesProxy, PriterelFilesProxySettings>
    {
        public PriterelDocumentProvider()
        {
        }
    }
}
