/*
 * Data view over the party table. When the view is in last-entries mode, criteria building adds a
 * filter that keeps only the party IDs returned by GetLastEntriesList.
 */
namespace IxtaVik {
    using System;

    public class TzDataViewParty : TzDataView {
        public TzDataViewParty() :
            base(TzTable.Party, TzDataViewEnum.Party, typeof(TzPartyDataView), TzHelpTopic.Adressen_Personenkonten_list_party_address) {
        }
        /// <summary>
        /// Lets another view enum, enum type and help topic reuse the party table and its
        /// last-entries filter.
        /// </summary>
        public TzDataViewParty(TzDataViewEnum dvEnum, System.Type enumType, TzHelpTopic helpID) :
            base(TzTable.Party, dvEnum, enumType, helpID) {
        }

        public override void SetCriteriaField(TzCriteria criteria, System.DateTime dateFrom, System.DateTime dateUntil) {
            base.SetCriteriaField(criteria, dateFrom, dateUntil);
            // The base criteria are added first, so the AND group operator narrows them with the
            // party-ID IN list rather than replacing them.
            if(IsLastEntriesMode) {
                criteria.GroupOperator(TzSQLGroupOperator.AND);//immer
                criteria.Add(TzPartyFilter.partyID, TzSQLOperator.IN, GetLastEntriesList(), true);
            }
        }
    }
}
