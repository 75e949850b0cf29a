/*
 * Binds the nine columns of the SelectField table to members 0 to 8. Each row ties a user and a
 * client, both joined under TzRemoveConstraint.Auto, to an item with visibility, order and width.
 */
using System;

namespace IxtaVik
{
    [TzSetupTable( TzTable.SelectField )]
    public enum TzSelectFieldFilter
    {
        [TzField( "selectFieldID", TzFieldType.Guid )]                                                      selectFieldID,
        [TzField( "dataViewEnumFID", TzFieldType.Integer1m )]											    dataViewEnumFID,
        [TzField( "userFID", TzFieldType.Integer1m )]
        [TzJoin( TzUserAccountFilter.userID, TzRemoveConstraint.Auto )]								        userFID,
        [TzField( "clientFID", TzFieldType.Integer1m )]
        [TzJoin( TzClientFilter.clientID, TzRemoveConstraint.Auto )]                                        clientFID,
        [TzField( "itemFID", TzFieldType.Integer1m )]														itemFID,
        [TzField( "isVisible", TzFieldType.True )]                                                          isVisible,
        [TzField( "fieldOrder", TzFieldType.Integer1m )]													fieldOrder,
        [TzField( "columnWidth", TzFieldType.Integer1m )]													columnWidth,
        /// <summary>
        /// itemFID and both data view columns have no TzJoin; dataViewEnumFID is an integer, while
        /// dataViewFID is a Guid.
        /// </summary>
        [TzField( "dataViewFID", TzFieldType.Guid )]                                                        dataViewFID,
    }
}
