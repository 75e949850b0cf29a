/*
 * Turns invoice data into a scan invoice of a requested IScanInvoice type with
 * ObbenixObjectSerializer. The extension method serializes an existing invoice and reads the text
 * back as T. The other method deserializes text it is given.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using IxtaVik;

namespace PelvaTor
{
    public static class InvoiceHelper
    {
        public static T CreateScanInvoice<T>(this TordaVo.DTO.IInvoice invoice) where T: IScanInvoice
        {
            ObbenixObjectSerializer serializer = new ObbenixObjectSerializer();

            var xml = serializer.Serialize(invoice);

            return serializer.Deserialize<T>(xml);
        }

        public static T CreateScanInvoice<T>(string invoice) where T : IScanInvoice
        {
            ObbenixObjectSerializer serializer = new ObbenixObjectSerializer();
            
            return serializer.Deserialize<T>(invoice);
        }     
    }
}
