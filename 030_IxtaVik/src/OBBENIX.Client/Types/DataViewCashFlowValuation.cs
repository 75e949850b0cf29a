namespace IxtaVik
{
    // Datenansichten Geldflussrechnung (FRTreeView) und Fremdwährungsbewertung (Account), wie TzDataViewEnum sie nennt.
    // Überliefert ist nur der Schlüssel der Tabelle.
    public enum TzCashFlowDataView
    {
        [TzItem( TzFRTreeViewFilter.frTreeViewID )]
        [TzSelectField( true, false, -1 )]                                                                  frTreeViewID,
        [TzItem( TzFRTreeViewFilter.name )]
        [TzSelectField( true, 0 )]
        [TzTextCriteria( TzFilterDependentType.Client )]                                                    name,
    }

    public enum TzValuationDataView
    {
        [TzItem( TzAccountFilter.accountID )]
        [TzSelectField( true, false, -1 )]                                                                  accountID,
        [TzItem( TzAccountFrnFilter.code )]
        [TzSelectField( true, 0 )]
        [TzTextCriteria( TzFilterDependentType.Client )]                                                    code,
        [TzItem( TzAccountFrnFilter.name )]
        [TzSelectField( true, 1 )]
        [TzTextCriteria( TzFilterDependentType.Client )]                                                    name,
    }
}
