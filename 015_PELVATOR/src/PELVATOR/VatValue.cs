/*
 * Holds a code paired with a decimal rate; both are set once by the constructor and cannot change
 * afterward.
 */
namespace PelvaTor
{
    public class VatValue
    {
        public string Code { get; }
        public decimal Rate { get; }

        public VatValue(string code, decimal rate)
        {
            Code = code;
            Rate = rate;
        }
    }
}
