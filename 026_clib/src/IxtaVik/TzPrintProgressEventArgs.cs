/*
 * Event data for one print progress notification: a flag and an index fixed at construction, plus
 * a Cancel flag that handlers can set.
 */
using System;

namespace IxtaVik {
    public class TzPrintProgressEventArgs : System.EventArgs {
        public bool IsGetPageCount{
          get { return isGetPageCount; }
        }
        public int Index {
          get { return index; }
        }
        /// <summary>
        /// The true initializer never survives, because the only constructor always assigns this
        /// field.
        /// </summary>
        private readonly bool isGetPageCount         = true;
        private readonly int index;
        private          bool cancel;
        public bool Cancel {
          get { return cancel; }
          set { cancel = value; }
        }
        public TzPrintProgressEventArgs(bool isGetPageCount, int index) {
          this.isGetPageCount = isGetPageCount;
          this.index = index;
        }
    } // TzPrintProgressEventArgs
} // IxtaVik
