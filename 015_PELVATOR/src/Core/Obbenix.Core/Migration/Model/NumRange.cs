/*
 * Number range with a fixed current number and default flag. StartNum starts at 1 unless set, and
 * FiscalYear stays null until assigned.
 */
namespace Obbenix.Core.Migration.Model
{
    public class NumRange
    {
        public NumRange(string code, string name, int currNum, bool isDefault)
        {
            Code = code;
            Name = name;
            CurrNum = currNum;
            IsDefault = isDefault;
        }

        public string Code { get; }
        public string Name { get; }
        public int CurrNum { get; }
        public int StartNum { get; set; } = 1;
        public bool IsDefault { get; }

        public FiscalYear FiscalYear { get; set; }
    }
}
