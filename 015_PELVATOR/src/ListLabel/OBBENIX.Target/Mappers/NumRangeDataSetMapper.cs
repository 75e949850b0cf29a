/*
 * Turns each number range in the model into a NumRange row. The row holds code, name, start and
 * current number, default flag and the owning fiscal year's ID.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Mappers;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class NumRangeDataSetMapper : SingleTableDataSetMapper<Model.NumRange>
    {
        public const string TABLE = "NumRange";
        public const string ID = "numRangeID";

        protected override TzTable TableEnum => TzTable.NumRange;

        protected override IEnumerable<Model.NumRange> GetModel(Model.ModelData model) => model.NumRanges;

        /// <summary>
        /// Only calls the base, so the create, map each item, then export order is unchanged.
        /// </summary>
        public override void Map(MappingContext mappingContext)
        {
            base.Map(mappingContext);
        }

        protected override void MapItem(Model.NumRange model, TzDataRow row, Abstractions.IIdentityManager identityManager)
        {
            row[TzNumRangeFilter.Code].Value = model.Code;
            row[TzNumRangeFilter.Name].Value = model.Name;
            row[TzNumRangeFilter.StartNum].Value = model.StartNum;
            row[TzNumRangeFilter.CurrNum].Value = model.CurrNum;
            row[TzNumRangeFrnFilter.IsDefault].Value = model.IsDefault;
            // Same GetIntId call that the fiscal year mapper uses to set the year's row ID.
            row[TzNumRangeFilter.FiscalYearID].Value = identityManager.GetIntId(model.FiscalYear);
        }
    }
}
