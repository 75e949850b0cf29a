namespace IxtaVik
{
    /// <summary>
    /// Seite eines Zahlungswegs, wie die BizBus-Mapper (CustomerMapper, SupplierMapper) ihn lesen: die Personenrolle des
    /// Zahlungswegs (TzPayMethodFilter.personRole), die ValueObjectMapperHelper.ToDataTable mit TzPersonRole schreibt
    /// </summary>
    public enum TzPosttype
    {
        Debit = TzPersonRole.DebtorPerson,
        Credit = TzPersonRole.CreditorPerson,
    }
}
