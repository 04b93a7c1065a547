/*
 * Tests the conversion between numbers and eight-character base-36 line identifiers both ways,
 * using values at the rollover points (36 gives "00000010", and 36^8 − 1 = 2821109907455 gives
 * "ZZZZZZZZ"). It also checks that sorting identifiers ordinally keeps the order of their numbers.
 */
using System.Linq;
using Belmetia.Core.Extensions;
using Xunit;

namespace Belmetia.Tests
{
    public class StringExtensionsTests
    {
        [Theory]
        [InlineData(1L, "00000001")]
        [InlineData(36L, "00000010")]
        [InlineData(2821109907455L, "ZZZZZZZZ")]
        public void ALineIdentifierGivesItsNumberBack(long number, string identifier)
        {
            Assert.Equal(identifier, number.IntToAlphabet());
            Assert.Equal(number, identifier.AlphabetToInt());
        }

        [Fact]
        public void LineIdentifiersSortAsTheirNumbers()
        {
            // The pairs 35/36 and 1295/1296 (36^2) straddle a carry into a new digit, where a bad
            // padding or alphabet would break the order.
            long[] numbers = { 9, 10, 35, 36, 1295, 1296 };

            string[] identifiers = numbers.Select(number => number.IntToAlphabet()).ToArray();

            Assert.Equal(identifiers.OrderBy(identifier => identifier, System.StringComparer.Ordinal), identifiers);
        }
    }
}
