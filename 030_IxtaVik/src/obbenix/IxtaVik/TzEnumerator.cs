using System;
using System.Collections;

namespace IxtaVik
{
    /// <summary>
    /// Durchläuft die Einträge einer Liste in ihrer Reihenfolge (TzHashTable: Einfügereihenfolge).
    /// </summary>
    public class TzEnumerator : IEnumerator
    {
        private readonly IList list;
        private int index = -1;

        public TzEnumerator(IList list)
        {
            this.list = list;
        }

        public object Current
        {
            get
            {
                if (index < 0 || index >= list.Count)
                    throw new InvalidOperationException();
                return list[index];
            }
        }

        public bool MoveNext()
        {
            return ++index < list.Count;
        }

        public void Reset()
        {
            index = -1;
        }
    }
}
