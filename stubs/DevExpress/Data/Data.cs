// Stand-in for the third-party control suite: a small working replacement on plain WinForms, written from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Data
{
    public enum UnboundColumnType
    {
        Bound,
        Integer,
        Decimal,
        DateTime,
        String,
        Boolean,
        Object
    }

    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>Reads the rows of a bound data source and the fields of a row.</summary>
    internal static class ListSourceHelper
    {
        /// <summary>The rows of a list, a list source or any enumerable; empty for null.</summary>
        public static List<object> GetRows(object dataSource)
        {
            var listSource = dataSource as IListSource;
            var rows = listSource != null ? listSource.GetList() : dataSource as IEnumerable;
            return rows == null || dataSource is string ? new List<object>() : rows.Cast<object>().ToList();
        }

        /// <summary>The fields of the source's item type (from a typed list, the enumerable's item type, or the first row).</summary>
        public static PropertyDescriptorCollection GetItemProperties(object dataSource, IList<object> rows)
        {
            var typedList = dataSource as ITypedList;
            if (typedList != null)
            {
                return typedList.GetItemProperties(null);
            }

            Type itemType = null;
            if (dataSource != null)
            {
                var enumerable = dataSource.GetType().GetInterfaces().Concat(new[] { dataSource.GetType() })
                    .FirstOrDefault(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                itemType = enumerable != null ? enumerable.GetGenericArguments()[0] : null;
            }

            if (itemType == null || itemType == typeof(object))
            {
                return rows.Count > 0 && rows[0] != null ? TypeDescriptor.GetProperties(rows[0]) : PropertyDescriptorCollection.Empty;
            }

            if (!itemType.IsInterface)
            {
                return TypeDescriptor.GetProperties(itemType);
            }

            // An interface's own descriptors leave out the members of the interfaces it extends.
            var properties = new List<PropertyDescriptor>();
            foreach (var type in new[] { itemType }.Concat(itemType.GetInterfaces()))
            {
                properties.AddRange(TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>()
                    .Where(property => properties.All(known => known.Name != property.Name)));
            }

            return new PropertyDescriptorCollection(properties.ToArray());
        }

        /// <summary>The value of a row's field, or null when the row has no such field.</summary>
        public static object GetValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            var property = TypeDescriptor.GetProperties(row).Find(fieldName, false);
            return property != null ? property.GetValue(row) : null;
        }

        /// <summary>The type of a field, or null when unknown.</summary>
        public static Type GetFieldType(PropertyDescriptorCollection properties, string fieldName)
        {
            var property = string.IsNullOrEmpty(fieldName) ? null : properties.Find(fieldName, false);
            return property != null ? property.PropertyType : null;
        }
    }
}
