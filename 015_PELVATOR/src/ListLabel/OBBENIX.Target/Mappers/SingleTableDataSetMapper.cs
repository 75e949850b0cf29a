/*
 * Template for mappers that turn one model collection into one table. Map creates the table, then
 * for each item from GetModel adds a row. The row's ID is assigned from the identity manager, and
 * then MapItem fills its columns. Finally the table is exported into the context's DataSet.
 * Subclasses that override the On methods must call base so the table is still created and
 * exported.
 */
using System.Collections.Generic;
using System.Data;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Mappers;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    // base class for most of the mappers
    public abstract class SingleTableDataSetMapper<T> : IDataSetMapper
    {
        /// <summary>
        /// Recreated at the start of each Map, so rows never carry over between runs.
        /// </summary>
        private TzDataTable _table;

        protected abstract TzTable TableEnum { get; }

        protected abstract IEnumerable<T> GetModel(Model.ModelData model);

        protected abstract void MapItem(T model, TzDataRow row, IIdentityManager identityManager);

        protected virtual void OnBeginMapping()
        {
            // OnMapItem uses this table and fails if it was not created.
            _table = new TzDataTable(TableEnum);
        }

        protected virtual void OnEndMapping(DataSet ds)
        {
            _table?.ExportPrimaryToDataSet(ds);
        }

        /// <summary>
        /// Override to give rows an ID other than the identity manager's ID for the model object.
        /// </summary>
        protected virtual void OnAssignId(T model, TzDataRow row, IIdentityManager identityManager)
        {
            row.ID = identityManager.GetIntId(model);
        }

        public virtual void Map(MappingContext mappingContext)
        {
            OnBeginMapping();

            foreach (var item in GetModel(mappingContext.Model))
            {
                OnMapItem(item, mappingContext.IdentityManager);
            }

            // Runs only after every item, so an exception in the loop leaves this table out of the
            // DataSet.
            OnEndMapping(mappingContext.DataSet);
        }

        protected virtual void OnMapItem(T item, IIdentityManager identityManager)
        {
            var row = _table.AddNewRow();
            OnAssignId(item, row, identityManager);
            MapItem(item, row, identityManager);
        }
    }
}
