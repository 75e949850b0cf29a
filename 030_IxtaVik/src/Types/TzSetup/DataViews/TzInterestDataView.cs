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
        name
    }
}
