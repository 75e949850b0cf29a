using System;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	public class TzFilterTests
	{
		[Fact]
		public void DateFilterResolvesJokersInTheFiscalYearOfTheDataView()
		{
			using (TzFilterControlDateTimeTemplate filter = new TzFilterControlDateTimeTemplate())
			{
				filter.SetFYDates(new DateTime(2024, 4, 1), new DateTime(2025, 3, 31));
				filter.SetValues(null, "[<dd].[<mm].[<yyyy]", new DateTime(2024, 6, 30), true, false, false);

				Assert.True(filter.Filtered);
				Assert.Equal(new DateTime(2024, 4, 1), filter.FirstValue);
				Assert.Equal(new DateTime(2024, 6, 30), filter.LastValue);

				// ein anderes Geschäftsjahr: derselbe Joker gibt dessen Beginn
				filter.SetFYDates(new DateTime(2023, 1, 1), new DateTime(2023, 12, 31));
				Assert.Equal(new DateTime(2023, 1, 1), filter.FirstValue);
			}
		}

		[Fact]
		public void StringFilterWithOnlySingleTakesNoRange()
		{
			using (TzSimpleStringFilter filter = new TzSimpleStringFilter())
			{
				filter.SetValues(null, "A", "M", true, false, false);
				Assert.Equal("A", filter.FirstValue);
				Assert.Equal("M", filter.LastValue);

				filter.OnlySingle = true;
				Assert.True(filter.IsSingle);
				Assert.Null(filter.LastValue);
			}
		}
	}
}
