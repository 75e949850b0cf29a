/*
 * Maps each column of the standing order data view to a TzStandingOrderFilter column through
 * TzItem, and marks how that column can be shown, filtered and sorted. The link comes from the
 * attribute, not from the enum number: startDate is 1 here but 3 in the filter enum.
 */
namespace IxtaVik
{
    public enum TzStandingOrderDataView
    {
        [TzItem( TzStandingOrderFilter.standingOrderID )]
        [TzSelectField( true, false, -1 )]                                                                  standingOrderID,
        [TzItem( TzStandingOrderFilter.startDate )]
        [TzSelectField( true, 0 )]
        [TzCriteriaField( TzFilterDependentType.Client )]
        [TzOrderField]                                                                                      startDate,

        /// <summary>
        /// name is filtered through TzTextCriteria, while the other filterable columns use
        /// TzCriteriaField.
        /// </summary>
        [TzItem( TzStandingOrderFilter.name )]
        [TzSelectField( true, 1 )]
        [TzTextCriteria( TzFilterDependentType.Client )]
        [TzOrderField]                                                                                      name,

        [TzItem( TzStandingOrderFilter.amount )]
        [TzSelectField( true, 2 )]
        [TzCriteriaField( TzFilterDependentType.Client )]
        [TzOrderField]                                                                                      amount,

        [TzItem( TzStandingOrderFilter.isDebit )]
        [TzSelectField( true, 3 )]
        [TzCriteriaField( TzFilterDependentType.Client )]
        [TzOrderField]                                                                                      isDebit,

        [TzItem( TzStandingOrderFilter.recurrence )]
        [TzSelectField( true, 4 )]
        [TzCriteriaField( TzFilterDependentType.Client )]
        [TzOrderField]                                                                                      recurrence,

        [TzItem( TzStandingOrderFilter.periodicity )]
        [TzSelectField( true, 5 )]
        [TzCriteriaField( TzFilterDependentType.Client )]
        [TzOrderField]                                                                                      periodicity
    }
}
