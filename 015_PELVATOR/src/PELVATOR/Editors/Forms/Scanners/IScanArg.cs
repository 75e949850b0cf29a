/*
 * Mutable carrier for one scan: file path, OCR state, info and error messages, and the scanned
 * invoice.
 */
namespace PelvaTor
{
    using System;


    public interface IScanArg
    {        
        String FilePath            { get; set; }
        OCRState State        { get; set; }
        String   InfoMessage  { get; set; }
        String   ErrorMessage { get; set; }

        IScanInvoice Invoice { get; set; }
    }
}
