using System;
using global::IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzDateStringJokerTests
    {
        // Tag-Joker mit zwei Verschiebungen: jede Zahl zählt mit ihrem eigenen Vorzeichen
        [Fact]
        public void OffsetsKeepTheirOwnSigns()
        {
            var manager = new TzDateStringJokerManager(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), new DateTime(2026, 3, 15));
            var joker = new TzDayStringJoker { Parent = manager, CurrentString = "d-5+2" };

            Assert.Equal(12, joker.GetValue());
        }
    }
}
