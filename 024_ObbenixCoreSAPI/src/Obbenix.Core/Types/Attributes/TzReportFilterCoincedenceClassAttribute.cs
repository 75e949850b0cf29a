/*
 * Types and marker attributes for configuration objects. TzConfigArray is an ArrayList that
 * records the element type it is meant to hold. The configuration classes expose such arrays and
 * plain fields marked with TzConfigItem, and each class is tagged TzConfigClass or
 * TzCustomConfigClass, which differ only in isCustom. TzConfigItems<T> wraps one TzConfigArray
 * behind typed add, index and remove members. Tree nodes nest through their own Nodes arrays to
 * any depth.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IxtaVik
{

    /// <summary>
    /// ArrayType is only recorded: the ArrayList itself accepts items of any type.
    /// </summary>
    public class TzConfigArray : System.Collections.ArrayList
    {
        public readonly Type ArrayType = null;
        public TzConfigArray(Type arrayType)
        {
            this.ArrayType = arrayType;
        }
        public override string ToString()
        {
            return "Array: Type='" + this.ArrayType + "' Items: Count='" + Count.ToString() + "'";
        }
    }

    [TzCustomConfigClass]
    public class TzConfigItems<T> : System.Collections.IEnumerable
    {
        private Type itemType = typeof(T);
        private TzConfigArray items = new TzConfigArray(typeof(T));

        /// <summary>
        /// Replaces the backing array with a new, empty one of the given type, so items added
        /// earlier are discarded, and later reads still cast to T whatever itemType is.
        /// </summary>
        public void Init(Type itemType)
        {
            this.itemType = itemType;
            this.items = new TzConfigArray(itemType);

        }

        public T this[int index]
        {
            // The cast to T throws InvalidCastException when the stored item is not a T, which can
            // happen for items added through AddRange or Items, since neither checks element
            // types.
            get { return (T)items[index]; }
            set { items[index] = value; }
        }
        public virtual string Name
        {
            get { return "TzConfigItems"; }
        }
        [TzConfigItem]
        public TzConfigArray Items
        {
            get { return items; }
        }

        public int Count 
        { 
            get
            {
                return items.Count;
            }
        }

        public void Add(T item)
        {
            items.Add(item);
        }
        public void AddRange(System.Collections.ICollection items)
        {
            this.items.AddRange(items);
        }
        public bool Contains(T item)
        {
            return items.Contains(item);
        }
        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// ArrayList.Sort with no comparer needs every item to implement IComparable and throws
        /// InvalidOperationException otherwise.
        /// </summary>
        public void Sort()
        {
            items.Sort();

        }
        public void Sort(System.Collections.IComparer comparer)
        {
            items.Sort(comparer);

        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public object[] ToArray()
        {
            return items.ToArray();
        }

        public void Remove(T item)
        {
            items.Remove(item);
        }
        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

    }

    [TzCustomConfigClass]
    public class TzConfigTreeView
    {
        [TzConfigItem]
        public TzConfigArray Nodes = new TzConfigArray(typeof(TzConfigTreeNode));
    }

    [TzConfigClass]
    public class TzConfigTreeNode
    {
        [TzConfigItem]
        public string Name;
        [TzConfigItem]
        public Guid TagID;
        [TzConfigItem]
        public int FilterID;
        [TzConfigItem]
        public TzConfigNodeType ItemType;
        [TzConfigItem]
        public bool Expanded;

        [TzConfigItem]
        public TzConfigArray Nodes = new TzConfigArray(typeof(TzConfigTreeNode));

        /// <summary>
        /// The parameterless constructor sets FilterID to -1 with type None and skips the
        /// consistency check of the full constructor.
        /// </summary>
        public TzConfigTreeNode()
        {
            Name = string.Empty;
            TagID = Guid.Empty;
            FilterID = -1;
            ItemType = TzConfigNodeType.None;
            Expanded = false;

        }

        /// <summary>
        /// Passes -1 as the filter ID, so this overload succeeds only for node types other than
        /// Filter.
        /// </summary>
        public TzConfigTreeNode(string name, Guid tagID, TzConfigNodeType itemType, bool expanded):
            this(name, tagID, -1, itemType, expanded)
        {
        }

        public TzConfigTreeNode(string name, Guid tagID, int filterID, TzConfigNodeType itemType, bool expanded)
        {
            Name = name;
            TagID = tagID;
            FilterID = filterID;
            ItemType = itemType;
            Expanded = expanded;
            // A node must have a filter ID exactly when it is a Filter node: ID 5 with type Filter
            // passes, ID -1 with type Filter throws, and ID 5 with any other type throws. The
            // fields are already assigned when the exception is raised.
            if ((filterID == -1) == (itemType == TzConfigNodeType.Filter))
            {
                throw new Exception("TzConfigTreeNode filterID=" + filterID.ToString() + ", itermType=" + itemType.ToString());
            }
        }

        public override string ToString()
        {
            return Name;
        }

    }

    [TzCustomConfigClass]
    public class TzReportTreeConfig
    {
        [TzConfigItem]
        public string str_Groups;
        [TzConfigItem]
        public string str_MasterData;
        [TzConfigItem]
        public string str_Client;
        [TzConfigItem]
        public string str_GL;
        [TzConfigItem]
        public string str_Debtor;
        [TzConfigItem]
        public string str_Creditor;
        [TzConfigItem]
        public string str_Party;
        [TzConfigItem]
        public string str_COA;
        [TzConfigItem]
        public string str_Budget;
		[TzConfigItem]
		public string str_Document;
    }
    [TzConfigClass]
    public class TzCustomSettingsConfigItem
    {
        [TzConfigItem]
        public string ApplicationID { get; set; }
        [TzConfigItem]
        public string Settings { get; set; }
    }
    [TzConfigClass]
    public class TzCustomUserSettings
    {
        [TzConfigItem]
        public TzConfigArray SettingArray = new TzConfigArray(typeof(TzCustomSettingsConfigItem));
    }

    /// <summary>
    /// Marker placed on the fields and properties of the configuration classes; like
    /// TzConfigIgnoreItem below, it carries no data.
    /// </summary>
    public class TzConfigItemAttribute : Attribute 
    {
    }
    public class TzConfigIgnoreItemAttribute : Attribute
    {
    }

    public class TzConfigClassAttribute : Attribute
    {
        /// <summary>
        /// NameProperty stays empty unless the string constructor is used.
        /// </summary>
        public readonly string NameProperty = string.Empty;
        public TzConfigClassAttribute()
        { }
        public TzConfigClassAttribute(string nameProperty)
        {
            this.NameProperty = nameProperty;
        }
        /// <summary>
        /// Returns false here and true in TzCustomConfigClassAttribute, which is the only
        /// behavioural difference between the two attributes.
        /// </summary>
        public virtual bool isCustom
        {
            get
            {
                return false;
            }
        }
    }
    public class TzCustomConfigClassAttribute : TzConfigClassAttribute
    {
        public TzCustomConfigClassAttribute()
        { }
        public TzCustomConfigClassAttribute(string nameProperty):
            base(nameProperty)
        {
        }

        public override bool isCustom
        {
            get
            {
                return true;
            }
        }
    }
}
