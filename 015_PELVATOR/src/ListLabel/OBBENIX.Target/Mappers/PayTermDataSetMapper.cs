/*
 * Maps payment terms to Payterm rows holding code, description and due days. Through the
 * child-table base, each term's Details become PayTermDetail rows. Each detail row holds discount,
 * within-days and the ID of its term.
 */
using System.Collections.Generic;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class PayTermDataSetMapper : ChildTableDataSetMapper<Model.PayTerm, Model.PayTermDetail>
    {
        public const string TABLE = "PayTerm";
        public const string ID = "payTermID";

        protected override TzTable TableEnum => TzTable.Payterm;
        protected override TzTable ChildTableEnum => TzTable.PayTermDetail;

        protected override IEnumerable<Model.PayTerm> GetModel(Model.ModelData model) => model.PayTerms;

        /// <summary>
        /// A null Details collection throws in the base's loop, and an empty one gives the term no
        /// detail rows.
        /// </summary>
        protected override IEnumerable<Model.PayTermDetail> GetChild(Model.PayTerm item) => item.Details;

        protected override void MapItem(Model.PayTerm item, TzDataRow row, Abstractions.IIdentityManager identityManager)
        {
            row[TzPayTermFilter.Code].Value = item.Code;
            row[TzPayTermFilter.Description].Value = item.Description;
            row[TzPayTermFilter.DueDays].Value = item.DueDays;
        }

        protected override void MapChildItem(Model.PayTerm item, Model.PayTermDetail childItem, TzDataRow row, Abstractions.IIdentityManager identityManager)
        {
            row[TzPayTermDetailFilter.Discount].Value = childItem.Discount;
            row[TzPayTermDetailFilter.WithinDays].Value = childItem.WithinDays;
            // GetIntId(item) is the call that set the parent row's ID in OnAssignId, which ties
            // each detail to its term.
            row[TzPayTermDetailFilter.ParentID].Value = identityManager.GetIntId(item);
        }
    }
}
