/*
 * Sets up the virtual manager for postings: it uses TzDataViewPosting views issued with
 * DataViewDoPostingsList, and the concrete manager maps rows into PostingDataView objects.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public class PostingsDataViewManagerBase<TClass> : VirtualDataViewManager<TzDataViewPosting, TClass>
        where TClass : new()
    {
        public Boolean FilterWholeTransactions { get; set; }

        internal override TzCommand Command
        {
            get { return TzCommand.DataViewDoPostingsList; }
        }
    }

    [ComVisible(false)]
    public class PostingsDataViewManager : PostingsDataViewManagerBase<PostingDataView>
    {
        public PostingsDataViewManager()
        {
        }
    }
}
