using TordaVo.Parsers.PayslipData;

namespace TordaVo.Core.Parsers
{
    public interface IPayslipParser
    {
        Payslip Parse(string payslip);
    }
}
