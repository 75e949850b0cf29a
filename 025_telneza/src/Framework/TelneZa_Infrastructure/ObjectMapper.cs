using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TelneZa.Infrastructure
{
    internal class ObjectMapper
    {
        /// <summary>
        /// traverses all the mapFrom type properties and fields and try to find coresponding names in mapTo type.
        /// When a name matches it assigns the value to it.
        /// It maps only simple types properties and fields (nor collections neither interfaces)
        /// </summary>
        /// <typeparam name="TMapFrom">type to map from</typeparam>
        /// <typeparam name="TMapTo">type to map to</typeparam>
        /// <param name="mapFrom">map from object</param>
        /// <param name="mapTo">map to object</param>
        public static void Map<TMapFrom, TMapTo>(TMapFrom mapFrom, TMapTo mapTo)
            where TMapFrom : class where TMapTo : class
        {
            if (mapFrom == null)
            {
                throw new ArgumentNullException("Mapping type cannot be null");
            }
            var mapToKvp = new KeyValuePair<Type, Type>(typeof(TMapFrom), typeof(TMapTo));

            var fromType = mapFrom.GetType();
            if (mapTo == null)
            {
                mapTo = Activator.CreateInstance<TMapTo>();
            }
            var toType = mapTo.GetType();

            var toProperties = toType.GetProperties(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(
                    property => property.CanWrite
                    && !property.GetMethod.IsPrivate && !property.SetMethod.IsPrivate
                    && (property.PropertyType == typeof(string) || (property.PropertyType.GetInterface(typeof(System.Collections.IEnumerable).Name) == null &&
                        property.PropertyType.GetInterface(typeof(IEnumerable<>).Name) == null))).ToArray();
            var fromProperties = fromType.GetProperties(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(
                    property => property.CanRead && !property.GetMethod.IsPrivate).ToArray();

            var mapToFields = toType.GetFields();
            var mapFromFields = fromType.GetFields();

            var propertyPairs = toProperties.Join(fromProperties,
                tP => tP.Name,
                fP => fP.Name,
                (tP, fP) => new 
                {
                    ToProperty = tP,
                    FromProperty = fP
                });

            var fieldPairs = mapToFields.Join(mapFromFields,
                tF => tF.Name,
                fF => fF.Name,
                (tF, fF) => new
                {
                    ToField = tF,
                    FromField = fF
                });

            foreach (var propertyPair in propertyPairs)
            {
                // don't map types with different data types
                if (propertyPair.FromProperty.PropertyType.Name != propertyPair.ToProperty.PropertyType.Name)
                {
                    continue;
                }

                var toValue = propertyPair.FromProperty.GetValue(mapFrom, null);
                propertyPair.ToProperty.SetValue(mapTo, toValue, null);
            }

            foreach (var fieldPair in fieldPairs)
            {
                // don't map types with different data types
                if (fieldPair.FromField.FieldType.Name != fieldPair.ToField.FieldType.Name)
                {
                    continue;
                }

                var toValue = fieldPair.FromField.GetValue(mapFrom);
                fieldPair.ToField.SetValue(mapTo, toValue);
            }
        }
    }
}
