/*
 * Checks that Language.GetString maps a known id to its text and hands an unknown id back
 * unchanged.
 */
using Xunit;

namespace PubVIP.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void KnownIdGivesItsTextAndUnknownIdGivesItself()
        {
            Assert.Equal("会员:", Language.GetString("#0310"));
            Assert.Equal("#nope", Language.GetString("#nope"));
        }
    }
}
