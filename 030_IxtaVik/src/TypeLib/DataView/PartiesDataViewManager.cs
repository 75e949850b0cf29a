/*
 * Specialises the virtual data-view manager for parties: rows bind to PartyDataView, the view type
 * is TzDataViewParty, and the command it reports is CMD_PARTIES_GET.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Data;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// DataView manager class to Parties.
    /// </summary>
    public class PartyDataViewManager : VirtualDataViewManager<TzDataViewParty, PartyDataView>
    {
        internal override TzCommand Command
        {
            get { return TzCommand.CMD_PARTIES_GET; }
        }

        public PartyDataViewManager() : base()
        {
        }
    }
}
