namespace IxtaVik
{
	public enum TzPaymentTransactionType
	{
		None = -1,
		All = 0,
		Manual = 1,
		ESR = 2,
		PaymentRun = 3
	}
}
