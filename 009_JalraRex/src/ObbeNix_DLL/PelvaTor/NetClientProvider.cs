/*
 * Holds one TzNetClient and hands out independent copies of it. The getter throws until a client
 * is assigned, so set TZ_CI before calling GetClone.
 */
using System;
using System.Net.NetworkInformation;
using JalraRex.Core;
using IxtaVik;

namespace JalraRex
{
    public class NetClientProvider : INetClientProvider
    {
        private TzNetClient _TZ_CI;
        public TzNetClient TZ_CI
        {
            get
            {
                if (_TZ_CI == null)
                {
                    throw new NullReferenceException("TZ_CI is not assigned");
                }
                return _TZ_CI;
            }
            set { _TZ_CI = value; }
        }

        public TzNetClient GetClone()
        {
            TzNetClient n = new TzNetClient(TZ_CI.Server);
            TzIxtaVikHelper.CopyFieldsTo(TZ_CI, n);
            TzIxtaVikHelper.CopyPropertiesTo(TZ_CI, n);
            // Field and property copying run first, then both queries are replaced, so a clone
            // never shares query objects with the original.
            n.readQuery = new TzQuery();
            n.sendQuery = new TzQuery();
            return n;
        }
    }
}
