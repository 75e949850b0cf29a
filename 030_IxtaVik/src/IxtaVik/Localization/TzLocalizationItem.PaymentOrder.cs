namespace IxtaVik
{
    /// <summary>
    /// Übersetzungs-IDs der Zustände eines Zahlungsauftrags und der Statusgründe der Bank (pain.002; 027 TzPaymentOrderState,
    /// TzPaymentOrderMessage). Die Nummern sind hier vergeben (eigener Bereich 3098xx), keine Datei nennt sie.
    /// </summary>
    public static partial class TzLocalizationItem
    {
        #region PaymentOrder

        public const int PAY_ORDER_STATE_SENT = 309801;
        public const int PAY_ORDER_STATE_NOT_SENT = 309802;
        public const int PAY_ORDER_STATE_ACCEPTED = 309803;
        public const int PAY_ORDER_STATE_RECEIVED = 309804;
        public const int PAY_ORDER_STATE_PARTIALLY_ACCEPTED = 309805;
        public const int PAY_ORDER_STATE_REJECTED = 309806;
        public const int PAY_ORDER_STATE_PENDING = 309807;
        public const int PAY_ORDER_STATE_ACCEPTED_WITH_CHANGES = 309808;
        public const int PAY_ORDER_STATE_MESSAGE_AC01 = 309809;
        public const int PAY_ORDER_STATE_MESSAGE_AGNT = 309810;
        public const int PAY_ORDER_STATE_MESSAGE_AM01 = 309811;
        public const int PAY_ORDER_STATE_MESSAGE_AM02 = 309812;
        public const int PAY_ORDER_STATE_MESSAGE_AM03 = 309813;
        public const int PAY_ORDER_STATE_MESSAGE_AM10 = 309814;
        public const int PAY_ORDER_STATE_MESSAGE_AM18 = 309815;
        public const int PAY_ORDER_STATE_MESSAGE_BE01 = 309816;
        public const int PAY_ORDER_STATE_MESSAGE_BE09 = 309817;
        public const int PAY_ORDER_STATE_MESSAGE_CH03 = 309818;
        public const int PAY_ORDER_STATE_MESSAGE_CH04 = 309819;
        public const int PAY_ORDER_STATE_MESSAGE_CH07 = 309820;
        public const int PAY_ORDER_STATE_MESSAGE_CH11 = 309821;
        public const int PAY_ORDER_STATE_MESSAGE_CH15 = 309822;
        public const int PAY_ORDER_STATE_MESSAGE_CH16 = 309823;
        public const int PAY_ORDER_STATE_MESSAGE_CH17 = 309824;
        public const int PAY_ORDER_STATE_MESSAGE_CH20 = 309825;
        public const int PAY_ORDER_STATE_MESSAGE_CH21 = 309826;
        public const int PAY_ORDER_STATE_MESSAGE_CURR = 309827;
        public const int PAY_ORDER_STATE_MESSAGE_DT01 = 309828;
        public const int PAY_ORDER_STATE_MESSAGE_DT06 = 309829;
        public const int PAY_ORDER_STATE_MESSAGE_DU01 = 309830;
        public const int PAY_ORDER_STATE_MESSAGE_DU02 = 309831;
        public const int PAY_ORDER_STATE_MESSAGE_DU05 = 309832;
        public const int PAY_ORDER_STATE_MESSAGE_MD01 = 309833;
        public const int PAY_ORDER_STATE_MESSAGE_RC01 = 309834;
        public const int PAY_ORDER_STATE_MESSAGE_RR12 = 309835;

        #endregion
    }
}
