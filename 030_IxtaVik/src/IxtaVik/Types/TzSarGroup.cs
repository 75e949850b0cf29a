/*
 * Groups access entries under one group area and answers access questions for the whole group.
 * Entries live in a list, which sets the enumeration order, and in a dictionary keyed by each
 * entry's area, which serves lookups; Add and Remove change both so they stay in step. The group
 * counts as accessible when any of its entries grants the requested method.
 */
using System;
using System.Collections.Generic;
using System.Collections;


namespace IxtaVik
{
    public class TzSarGroup : IEnumerable, ITzAccessItem
    {
        public bool IsSimple { get; private set; }        
        
        public string Name { get { return TzLocalization.GetEnumText(GroupArea, false); } }

        public TzGroupAccessArea GroupArea { get; private set; }

        public TzGroupAccessArea ParentGroupArea { get; private set; }

        private List<TzSarInfo> items;
        private Dictionary<Enum, TzSarInfo> hashItems;

        public TzSarGroup(TzGroupAccessArea groupArea, TzGroupAccessArea parentGroupArea, bool isSimple = false)
        {
            IsSimple = isSimple;
            GroupArea = groupArea;
            ParentGroupArea = parentGroupArea;
            ItemEnums = new Enum[] { groupArea };
            items = new List<TzSarInfo>();
            hashItems = new Dictionary<Enum, TzSarInfo>();
        }

        internal void Clear()
        {
            items.Clear();
            hashItems.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for an area already in the group, so areas must
        /// be unique within a group.
        /// </summary>
        internal void Add(TzSarInfo sarInfo)
        {
            items.Add(sarInfo);
            hashItems.Add(sarInfo.area,sarInfo);
        }

        internal void Remove(TzSarInfo sarInfo)
        {
            items.Remove(sarInfo); 
            hashItems.Remove(sarInfo.area);  
        }

        /// <summary>
        /// Keys are boxed enums that compare by type as well as value, so an entry whose area is
        /// another enum type with the same number is not found. A missing key gives null.
        /// </summary>
        public TzSarInfo this[TzAccessArea area]
        {
            get
            {
                if (hashItems.ContainsKey(area))
                    return hashItems[area];
                else
                    return null;
            }
        }

        public bool Access()
        {
            return Access(TzAccessMethod.VISIBLE);
        }

        /// <summary>
        /// Stops at the first entry that grants the method; an empty group returns false.
        /// </summary>
        public bool Access(TzAccessMethod accessMethod)
        {
            foreach (TzSarInfo sarInfo in this)
            {
                if (Access((TzAccessArea)sarInfo.area, accessMethod))
                    return true;
            }

            return false;
        }

        public bool Access(TzAccessArea area)
        {
            return Access(area, TzAccessMethod.VISIBLE);
        }

        public bool Access(TzAccessArea area, TzAccessMethod accessMethod)
        {
            TzSarInfo sarInfo = this[area];
            if (sarInfo == null)
                return false;

            return sarInfo.Access(accessMethod);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public bool Accessed => Access();

        public Enum[] ItemEnums { get; private set; }
    }
}
