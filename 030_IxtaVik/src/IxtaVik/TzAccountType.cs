namespace IxtaVik
{
    /// <summary>
    /// Kontoarten in der Zählung von TzAccountTypeEnum, unter den Namen der Datenansichten (009 TzFiscalYearDVManager)
    /// </summary>
    public enum TzAccountType
    {
        // Bilanzkonten (TzAccountTypeEnum.Balance)
        atBalance = (int)TzAccountTypeEnum.Balance,
    }
}
