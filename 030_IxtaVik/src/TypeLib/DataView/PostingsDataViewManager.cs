using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Data;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// General manager for posting. Data binding depend on TClass. Data view depends on TzDataViewPosting 
    /// </summary>
    /// <typeparam name="TClass">Posting data type</typeparam>
    public class PostingsDataViewManagerBase<TClass> : VirtualDataViewManager<TzDataViewPosting, TClass> where TClass :new ()
    {
        // -------------------
        //   PUBLIC COMPONENT
        // -------------------

        public bool FilterWholeTransactions { get; set; }

        internal override TzCommand Command
        {
            get { return TzCommand.CMD_TRANSACTIONS_GET; }
        }

        // -------------------
        //      CONSTRUCT
        // -------------------

        public PostingsDataViewManagerBase() : base()
        {
        }
    }

    /// <summary>
    /// Implementation of manager for postings
    /// </summary>
    public class PostingsDataViewManager : PostingsDataViewManagerBase<PostingDataView>
    {
    }
}
