using System;
using IxtaVik.Ftp;
using Xunit;

namespace Obbenix.Tests.Ftp
{
    public class WildcardFilterTests
    {
        [Theory]
        [InlineData("*.xml", "camt053.XML", true)]
        [InlineData("*.xml", "camt053.xml.bak", false)]
        [InlineData("*.bak", "camt053.bak.bak", true)]
        [InlineData("pain?.txt", "pain1.txt", true)]
        [InlineData("pain?.txt", "pain12.txt", false)]
        [InlineData("a*b*c", "aXXbYYc", true)]
        [InlineData("a*b*c", "aXXcYYb", false)]
        public void WildcardMatchesFileNames(string wildcard, string name, bool expected)
        {
            Assert.Equal(expected, new WildcardFilter(wildcard).Accept(new FTPFile("/in/" + name, 1, false, DateTime.Now)));
        }

        [Fact]
        public void DirectoriesAlwaysPass()
        {
            Assert.True(new WildcardFilter("*.xml").Accept(new FTPFile("/in/archive", 0, true, DateTime.Now)));
        }
    }
}
