using System;
using System.Linq;
using global::IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzEnumAliasTests
    {
        // Alias-Member (gleicher Wert, anderer Name) bekommen den Text des Members mit dem [TzLocalization]-Attribut,
        // auch wenn Mono für den Wert den Alias-Namen liefert; die Aufzählung für die Lokalisierung nennt jeden Wert einmal.
        [Fact]
        public void AliasValueFindsTheLocalizationTextOfItsMember()
        {
            Assert.Equal("Command completed successfully", TzLocalization.GetEnumText(TzCommandError.NoError));
            Assert.Equal("Command completed successfully", TzLocalization.GetEnumText(TzCommandError.None));
            Assert.Equal("SSL Init", TzLocalization.GetEnumText(TzCommand.InitSSL));
            Assert.Equal("Delete party", TzLocalization.GetEnumText(TzCommand.DeleteParty));

            var errors = TzAttributProvider.GetEnums(typeof(TzCommandError));
            Assert.Single(errors, e => e.Equals(TzCommandError.OK));
            Assert.Equal(errors.Count, errors.Distinct().Count());
        }
    }
}
