namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
	/// Result envelope holding the request outcome, an edited-entries flag and the exchange rate
	/// rows.
	/// </summary>
	public class ExchangeRatesResultContract
	{
	
		public RequestResultContract RequestResult;
	
		public bool HasEditedEntries;
	
		public ExchangeRateContract[] ExchangeRates;
	}
}
