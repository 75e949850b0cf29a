/*
 * Closes NetClient over Query and QueryStreamer and passes an optional configuration, null by
 * default, to the base constructor. Its IQueryManager and IDisposable members are all inherited.
 */
using System;
using System.Data.Common;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using TelneZa.Network;
using IxtaVik;

namespace TelneZa
{
    internal class ObbenixNetClient : NetClient<Query, QueryStreamer>, IQueryManager, IDisposable
    {
        internal ObbenixNetClient(FenvaVikConfiguration configuration = null) : base(configuration)
        {
        }
    }
}
