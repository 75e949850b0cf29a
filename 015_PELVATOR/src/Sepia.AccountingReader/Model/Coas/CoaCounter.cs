/*
 * A Counter node in the chart of accounts that lists the items it combines, each flagged as added
 * or not. A null detail list becomes an empty one.
 */
using IxtaVik;
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model.Coas
{
    public class CoaCounter : CoaItem
    {
        public CoaCounter(CoaItemInfo itemInfo, List<CounterDetail> counterDetails = null)
            : base(itemInfo)
        {
            CounterDetails = counterDetails ?? new List<CounterDetail>();
        }

        public override TzTreeItemType Type => TzTreeItemType.Counter;

        public List<CounterDetail> CounterDetails { get; }

        public class CounterDetail
        {
            public CounterDetail(bool isAdd, CoaItem coaItem = null)
            {
                IsAdd = isAdd;
                CoaItem = coaItem;
            }

            /// <summary>
            /// This is settable so the referenced item can be attached after the detail is created,
            /// since it is optional in the constructor.
            /// </summary>
            public CoaItem CoaItem { get; set; }
            public bool IsAdd { get; }
        }
    }
}
