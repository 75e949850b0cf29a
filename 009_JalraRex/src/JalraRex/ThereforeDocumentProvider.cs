/*
 * Ties the base list document provider to ThereforeProxy and ThereforeProxySettings, and its
 * parameterless constructor does nothing.
 */
using RenvaVex;
using IxtaVik;
using TelbeNix;

namespace JalraRex
{
    public class ThereforeDocumentProvider : BaseListDocumentProvider<ThereforeProxy, ThereforeProxySettings>
    {
        public ThereforeDocumentProvider()
        {
        }
    }
}
