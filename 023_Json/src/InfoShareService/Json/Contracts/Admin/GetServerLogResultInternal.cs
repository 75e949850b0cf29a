/*
 * Carries the server log as a raw byte array, which is null until set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetServerLogResultInternal
    {
         public  byte[] GetServerLogResult = default(byte[]);
    }
}
