/*
 * Checks that Check.tryDecimalPosNeg parses signed numbers with a point or a comma under a German
 * culture, and returns false for empty or non-numeric text.
 */
using System.Globalization;
using Ableitungen;
using Xunit;

namespace Program.Tests
{
    public class CheckTests
    {
        [Theory]
        [InlineData("+6.0", true, 6.0)]
        [InlineData("-0.25", true, -0.25)]
        [InlineData("1,5", true, 1.5)]
        [InlineData("", false, 0.0)]
        [InlineData("abc", false, 0.0)]
        public void TryDecimalPosNegUnderGermanCulture(string text, bool ok, double expected)
        {
            // de-DE uses the comma as its decimal mark, so the point cases show that the current
            // culture is ignored.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            decimal value;

            Assert.Equal(ok, Check.tryDecimalPosNeg(text, out value));
            // On failure TryParse leaves value at 0, which matches the 0.0 expected.
            Assert.Equal((decimal)expected, value);
        }
    }
}
