/*
 * Binds the base list provider to EloProxy and EloProxySettings, adding nothing.
 */
using RenvaVex;
using IxtaVik;
using TelbeNix;

namespace JalraRex
{
    public class EloDocumentProvider : BaseListDocumentProvider<EloProxy, EloProxySettings>
    {
        public EloDocumentProvider()
        {
        }
    }
}
