namespace IxtaVik
{
    public enum TzImportKind
    {
        FULL_CLIENT = 1,
        FISCAL_YEAR,
        MANDALINK,
        CUSTOM
    }
}
