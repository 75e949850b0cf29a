using System;
using System.Collections.Generic;

namespace Therefore
{
    /// <summary>
    /// Objektart für GetObjects (Therefore Web API)
    /// </summary>
    public enum CategoryType
    {
        CategoryObject = 1
    }

    /// <summary>
    /// Auswahl der Objekte für GetObjects
    /// </summary>
    [Flags]
    public enum ObjectFlags
    {
        None = 0,
        Category = 1
    }

    /// <summary>
    /// Feldtyp eines Kategoriefelds (Nummern der Therefore Web API)
    /// </summary>
    public enum CategoryFieldType
    {
        String = 1,
        Int = 2,
        Date = 3,
        Label = 4,
        Money = 5,
        Logical = 6
    }

    public class GetObjectsParams
    {
        public CategoryType Type { get; set; }
        public ObjectFlags Flags { get; set; }
    }

    public class Item
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int FolderNo { get; set; }
        public Guid Guid { get; set; }
    }

    public class GetObjectsResponse
    {
        public List<Item> ItemList { get; set; } = new List<Item>();
    }

    public class GetCategoryInfoParams
    {
        public int CategoryNo { get; set; }
    }

    public class CategoryField
    {
        public int FieldNo { get; set; }
        public string FieldID { get; set; }
        public string Caption { get; set; }
        public CategoryFieldType FieldType { get; set; }
    }

    public class GetCategoryInfoResponse
    {
        public List<CategoryField> CategoryFields { get; set; } = new List<CategoryField>();
    }

    /// <summary>
    /// Eine Kategorie (Ablage) mit ihren Textfeldern
    /// </summary>
    public class Category
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int FolderNo { get; set; }
        public Guid Guid { get; set; }
        public List<CategoryField> CategoryFields { get; set; } = new List<CategoryField>();
    }

    /// <summary>
    /// .NET-Typ zu einem Therefore-Feldtyp
    /// </summary>
    public static class FieldTypeResolver
    {
        public static Type GetType(CategoryFieldType fieldType)
        {
            switch (fieldType)
            {
                case CategoryFieldType.Int:
                    return typeof(int);
                case CategoryFieldType.Date:
                    return typeof(DateTime);
                case CategoryFieldType.Money:
                    return typeof(decimal);
                case CategoryFieldType.Logical:
                    return typeof(bool);
                default:
                    return typeof(string);
            }
        }

        public static Type GetType(int? fieldType)
        {
            return fieldType.HasValue ? GetType((CategoryFieldType)fieldType.Value) : typeof(string);
        }
    }
}
