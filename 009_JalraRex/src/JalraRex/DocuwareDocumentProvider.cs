/*
 * Specializes the base list document provider for DocuwareFilesProxy and
 * DocuwareFilesProxySettings, adding no members.
 */
using RenvaVex;
using IxtaVik;

namespace JalraRex
{
    public class DocuwareDocumentProvider : BaseListDocumentProvider<DocuwareFilesProxy, DocuwareFilesProxySettings>
    {
        public DocuwareDocumentProvider()
        {
        }
    }

}
