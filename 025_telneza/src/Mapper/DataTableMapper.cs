/*
 * Converts DataTable rows to objects and objects to DataTable rows, using the injected
 * IPopertiesProvider to choose which properties map to which column names for a type. Rows fill
 * new or given entities by matching column names to properties, and a list of entities becomes a
 * table whose columns come from the first item's runtime type. The static helpers go through one
 * shared instance built with PropertiesProvider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace TelneZa.Mapper
{
    internal class DataTableMapper
    {
        private IPopertiesProvider _propertiesProvider;

        /// <param name="propertiesProvider">Provide proper set of Properties based on mapping of one item</param>
        public DataTableMapper(IPopertiesProvider propertiesProvider)
        {
            _propertiesProvider = propertiesProvider;
        }


        public List<TEntity> Map<TEntity>(DataTable dt) where TEntity : class, new()
        {
            List<TEntity> entities = new List<TEntity>(dt.Rows.Count);

            foreach (DataRow dr in dt.Rows)
            {
                TEntity ent = new TEntity();
                Map(dr, ent);
                entities.Add(ent);
            }
            return entities;
        }

        private void Map<TEntity>(DataRow dr, TEntity entity)
        {
            // Columns with no matching property are skipped.
            var typePropertiesNames = _propertiesProvider.GetTypeProperties(entity.GetType());
            // map only columns wich are exists in property set
            foreach (DataColumn dc in dr.Table.Columns)
            {
                PropertyInfo pi = null;
                if (typePropertiesNames.TryGetValue(dc.ColumnName, out pi))
                {
                    // Any failure to convert or assign is swallowed, leaving that property at its
                    // current value.
                    try
                    {
                        // Conversion targets the inner type of Nullable<T>, so an int column value
                        // fills an int? property; DBNull becomes null.
                        var propertyType = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;

                        object propertyValue = dr[dc.ColumnName] == null || Convert.IsDBNull(dr[dc.ColumnName]) ? null : Convert.ChangeType(dr[dc.ColumnName], propertyType);
                        pi.SetValue(entity, propertyValue, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public void MapSingle<TEntity>(DataTable dt, TEntity entity)
        {
            // Only the first row is read, so the table must contain at least one row.
            Map(dt.Rows[0], entity);
        }

        public void MapSingle<TEntity>(DataRow dr, TEntity entity)
        {
            Map(dr, entity);
        }
        
        public DataTable Map<TEntity>(IList<TEntity> entites)
        {
            // An empty list throws because the schema is taken from the first item.
            if (entites.Count == 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            var entityExempler = entites[0];
            // Every item is read with the first item's PropertyInfo objects, so all items should
            // share its type.
            var type = entityExempler.GetType();
            var dt = new DataTable(_propertiesProvider.GetTypeName(type));
            var typePropertiesNames = _propertiesProvider.GetTypeProperties(type);
            

            //Creating a table based on properties
            foreach (var propName in typePropertiesNames.Keys)
            {
                // A DataColumn takes the non-nullable type; null property values are stored as
                // DBNull below.
                var columnType = Nullable.GetUnderlyingType(typePropertiesNames[propName].PropertyType) ?? typePropertiesNames[propName].PropertyType;
                dt.Columns.Add(new DataColumn(propName, columnType));
            }

            //Mapping
            foreach (var entity in entites)
            {
                var dr = dt.NewRow();
                foreach (var propName in typePropertiesNames.Keys)
                {
                    dr[propName] = typePropertiesNames[propName].GetValue(entity) ?? DBNull.Value;   
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }
        public DataTable MapSingle<TEntity>(TEntity entity)
        {
            return Map(new List<TEntity>() { entity});
        }




        public static List<TEntity> MapTable<TEntity>(DataTable dt) where TEntity : class, new()
        {
            return Mapper.Map<TEntity>(dt);
        }

        public static DataTable MapEntity<TEntity>(TEntity entity)
        {
            return Mapper.MapSingle(entity);
        }

        public static void MapEntity<TEntity>(DataTable dt, TEntity entity)
        {
            Mapper.MapSingle(dt, entity);
        }

        public static DataTable MapEntities<TEntity>(IList<TEntity> listEntity) where TEntity : class, new()
        {
            return Mapper.Map(listEntity);
        }

        /// <summary>
        /// Shared by every static helper and created when the type is initialized.
        /// </summary>
        public static DataTableMapper Mapper = new DataTableMapper(new PropertiesProvider());
    }
}
