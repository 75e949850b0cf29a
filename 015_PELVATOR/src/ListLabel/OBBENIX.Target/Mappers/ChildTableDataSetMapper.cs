/*
 * Extends the single-table mapper with a second table for each item's children. For each parent,
 * the base first adds and fills the parent row. Then each element from GetChild becomes a child
 * row with its own ID, filled by MapChildItem. At the end the parent table is exported to the
 * DataSet, then the child table.
 */
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public abstract class ChildTableDataSetMapper<T, TChild> : SingleTableDataSetMapper<T>
    {
        /// <summary>
        /// Created only in OnBeginMapping, so OnMapItem depends on Map having started.
        /// </summary>
        private TzDataTable _childTable;

        protected abstract TzTable ChildTableEnum { get; }
        
        protected abstract IEnumerable<TChild> GetChild(T item);
        protected abstract void MapChildItem(T item, TChild childItem, TzDataRow row, Abstractions.IIdentityManager identityManager);

        protected override void OnBeginMapping()
        {
            // Must come first so the parent table exists as well.
            base.OnBeginMapping();

            _childTable = new TzDataTable(ChildTableEnum);
        }
        protected override void OnMapItem(T item, Abstractions.IIdentityManager identityManager)
        {
            // Adds the parent row before its children.
            base.OnMapItem(item, identityManager);

            // A null child sequence throws here, and an empty one adds no rows.
            foreach (var childItem in GetChild(item))
            {
                var row = _childTable.AddNewRow();
                row.ID = identityManager.GetIntId(childItem);
                MapChildItem(item, childItem, row, identityManager);
            }
        }

        protected override void OnEndMapping(DataSet ds)
        {
            base.OnEndMapping(ds);

            _childTable?.ExportPrimaryToDataSet(ds);
        }
    }
}
