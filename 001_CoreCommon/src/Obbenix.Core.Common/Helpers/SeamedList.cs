using System;
using System.Collections;
using System.Collections.Generic;

namespace Obbenix.Core.Common.Helpers
{
    // Sortierte Liste von Abschnitten: GetStartingFrom liefert ab dem Abschnitt, der zum gesuchten Wert gilt
    // (dem letzten, der nicht grösser ist), dann alle folgenden
    public class SeamedList<T> : IEnumerable<T> where T : IComparable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count => _items.Count;

        public void Add(T item)
        {
            int index = _items.Count;
            while (index > 0 && _items[index - 1].CompareTo(item) > 0) index--;
            _items.Insert(index, item);
        }

        public IEnumerable<T> GetStartingFrom(T item)
        {
            int start = 0;
            for (int i = 0; i < _items.Count && _items[i].CompareTo(item) <= 0; i++) start = i;

            for (int i = start; i < _items.Count; i++) yield return _items[i];
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
