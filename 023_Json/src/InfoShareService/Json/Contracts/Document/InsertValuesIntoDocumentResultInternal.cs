/*
 * Holds the result as a byte array, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InsertValuesIntoDocumentResultInternal
    {
         public  byte[] InsertValuesIntoDocumentResult = default(byte[]);
    }
}
