/*
 * VAT entry made of a numeric Id and its string Code.
 */
namespace Obbenix.Core.Application.Providers.Vats.DTO
{
    public class Vat
    {
        public int Id { get; set; }
        public string Code { get; set; }
    }
}
