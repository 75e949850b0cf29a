namespace Obbenix.Core.Common.Constants
{
    // Nachkommastellen beim Runden (wie Domain.Helpers.CalcHelper)
    public static class AmountConstants
    {
        public const int AmountDecimalNumbers = 2;
        public const int ExchageRateDecimalNumbers = 6;
    }
}
