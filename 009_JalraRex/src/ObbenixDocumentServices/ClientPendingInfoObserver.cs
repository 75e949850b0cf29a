/*
 * Pushes each received pending-info notice to every logged-in client whose user clients include
 * the notice's client GUID, sending one AnnounceClientPendingInfo query per matching client.
 */
using System;
using System.Linq;
using Obbenix.Core.Common.DTO.Documents;
using IxtaVik;

namespace JalraRex.Core
{
    public class ClientPendingInfoObserver : IObserver<ClientPendingInfo>
    {
        public void OnNext(ClientPendingInfo value)
        {
            foreach (INetClient n in TzServer.Instance.GetLoginedClients(TZ_CI => ((IDBInfo)TZ_CI).UserClients.Any(uc => uc[TzUserClientFrnFilter.ClientGuid].GuidValue == value.ClientId)))
            {
                using (TzQuery Query = new TzQuery(TzCommand.AnnounceClientPendingInfo))
                {
                    Query.AddObject(value);
                    Query.QueryType = TzQueryType.Undefined;
                    n.PrepareQuery(Query);
                    n.SendQuery(Query);
                }
            }
        }

        /// <summary>
        /// Completion and errors from the observed source are ignored; only OnNext sends anything.
        /// </summary>
        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }
    }
}
