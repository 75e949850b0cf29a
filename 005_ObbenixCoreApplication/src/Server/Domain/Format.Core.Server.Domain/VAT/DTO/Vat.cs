/*
 * VAT record holding an id and a code.
 */
namespace Obbenix.Core.Server.Domain.VAT.DTO
{
    public class Vat
    {
        // Attributes
        public int Id {get;set;}
        public string Code {get;set;}
    }
}
