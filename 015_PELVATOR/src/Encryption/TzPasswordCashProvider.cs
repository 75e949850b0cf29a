/*
 * Adds client awareness to the base password cache. The static constructor subscribes once to
 * client changes, and every change clears the cache through the static Reset.
 */
using System;
using IxtaVik;
using IxtaVik.Encryption;

namespace PelvaTor.Encryption
{
    /// <summary>
    /// OBBENIX implementations of <see cref="IPasswordCashProvider"/>
    /// </summary>
    public class TzPasswordCashProvider : PasswordCashProvider
    {
        #region cctor

        /// <summary>
        /// Runs once per application domain, before first use, so the handler is added exactly once
        /// however many instances exist.
        /// </summary>
        static TzPasswordCashProvider()
        {
            TzClient.AfterChangeClient += TzClient_ClientChanged;
        }


        #endregion

        #region init
        public TzPasswordCashProvider(int cashPeriod) : base(cashPeriod, "") { }
        #endregion


        private static void TzClient_ClientChanged(object sender, EventArgs e)
        {
            PasswordCashProvider.Reset();
        }
    }
}
