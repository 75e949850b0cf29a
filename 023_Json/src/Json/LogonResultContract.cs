/*
 * Returns a logon outcome: the connection id that later calls pass as connectionId, its timeout in
 * seconds, which licence kind applies, and whether a verification code is needed.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LogonResultContract{
        public string ConnectionId;
        public int ConnectionTimeoutSeconds;
        public bool IsApplicationLicence;
        public bool IsNamedLicence;
        public bool IsConcurrentLicence;
        public bool IsVerificationCodeNeeded;
        public string PossibleTwoWayAuthenticationType;
        public string TwoWayAuthenticationTargetMail;
    }
}
