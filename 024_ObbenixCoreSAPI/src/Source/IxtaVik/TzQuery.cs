/*
 * Defines a callback signature that receives a query attachment together with a stream.
 */
using System.IO;

namespace IxtaVik
{
    public delegate void TzQueryAttachmentEventHandler(TzQueryAttachment attachment, Stream stream);
}
