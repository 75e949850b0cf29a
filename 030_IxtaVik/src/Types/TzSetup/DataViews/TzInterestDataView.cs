namespace IxtaVik
{
    public enum TzInterestDataView
    {
        [TzItem(TzInterestFilter.interestID)]
        [TzSelectField((object)true, (object)false, -1)]
        interestID,

        [TzItem(TzInterestFilter.name)]
        [TzSelectField((object)true, (object)0)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        name,
        // Name, unter dem die Datenansicht des Clients (015 TzInterestDVManager) die Spalte anspricht
        Name = name,
    }
}
