namespace TordaVo
{
    /// <summary>
    /// Ergebnis der Prüfung einer ESR-Codierzeile (PayslipNumber)
    /// </summary>
    public enum ESRCheckResult
    {
        OK,
        VALID = OK,
        ESR_INVALID_PAYSLIP_CODE,
        ESR_INVALID_REFERENCE_NUM,
        CHECK_DIGIT_INVALID_REFERENCE_NUM,
        CHECK_DIGIT_INVALID_AMOUNT,
        CHECK_DIGIT_INVALID_PARTY_NUM
    }
}
