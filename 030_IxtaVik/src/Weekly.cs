/*
 * Weekly holds two 16-bit unsigned fields. WhichWeek numbers weeks from 1 to 5, with 5 naming the
 * last week.
 */
namespace IxtaVik {
	internal struct Weekly {
		public ushort WeeksInterval;
		public ushort DaysOfTheWeek;
	}

	public enum WhichWeek : short {
		FirstWeek = 1,
		SecondWeek = 2,
		ThirdWeek = 3,
		FourthWeek = 4,
		LastWeek = 5,
	}
}
