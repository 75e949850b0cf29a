namespace IxtaVik
{
	public enum TzPeriodType
	{
		Days=0,
		Monthes=1,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		daily = Days,
		monthly = Monthes,
		// Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate)
		Month = Monthes,
		Day = Days,
	}
}
