namespace DradaVel
{
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    
    using IxtaVik;

    [ComVisible(false)]
    public class DataRowList<T> : List<T>, IData where T : TzDataRow
    {
        public new T this[int index]
        {
            get { return base[index]; }
            set { base[index] = value; }
        }

        private readonly object syncRoot = new object();

        /// <summary>
        /// Sperrobjekt der Liste (die Aufrufer sperren die Liste, während sie sie neu laden); eigenes Objekt, denn
        /// über IData (IList) ist diese Eigenschaft zugleich ICollection.SyncRoot: der Umweg über die Schnittstelle
        /// riefe sie selbst wieder auf (Stapelüberlauf)
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        public override string ToString()
        {
            return "Count = " + this.Count.ToString();
        }

        #region IData Members

        int IData.Count
        {
            get { return this.Count; }
        }

        object IData.GetItem(int index)
        {
            return this[index];
        }

        private int index = -1;

        void IData.Reset()
        {
            index = -1;
        }

        bool IData.MoveNext()
        {
            if (++index >= this.Count)
                return false;

            return true;
        }

        object IData.Current
        {
            get
            {
                if (index == -1)
                    return null;
                return this[index];
            }
        }

        int IData.Add(object record)
        {
            T rec = record as T;

            this.Add(rec);
            return this.Count - 1;
        }

        void IData.Remove(object record)
        {
            T rec = record as T;
            this.Remove(rec);
        }

        void IData.Clear()
        {
            this.Clear();
        }
        #endregion
    }
}
