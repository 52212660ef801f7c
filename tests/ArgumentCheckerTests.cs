/*
 * These xUnit tests pin down which inputs ArgumentChecker accepts and which make it throw
 * ArgumentException, checking only that the parameter's name appears in the message.
 */
using System;
using LCARS_Terminal;
using Xunit;

namespace LCARS_Terminal.Tests
{
    // The fixed texts of the messages are hidden (README.md), so only names and numbers are checked.
    public class ArgumentCheckerTests
    {
        [Fact]
        public void CheckNotNullRejectsNullByNameAndPassesAnObject()
        {
            var ex = Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckNotNull(null, "name"));
            Assert.Contains("name", ex.Message);
            ArgumentChecker.CheckNotNull(new object(), "name");
        }

        [Fact]
        public void CheckNullPassesNullAndRejectsAnObjectByName()
        {
            ArgumentChecker.CheckNull(null, "name");
            var ex = Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckNull(new object(), "name"));
            Assert.Contains("name", ex.Message);
        }

        [Fact]
        public void CheckLengthBoundsAreInclusiveAndOffAtZeroOrBelow()
        {
            // A minimum and maximum of 3 both accept a length of exactly 3, so both bounds are
            // inclusive.
            ArgumentChecker.CheckLength("abc", "text", 3, 3);
            Assert.Contains("text", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckLength("ab", "text", 3)).Message);
            // A length of 4 fails a maximum of 3, while the minimum of -1 is ignored.
            Assert.Contains("text", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckLength("abcd", "text", -1, 3)).Message);
            ArgumentChecker.CheckLength("", "text", 0, 0);
            // A bound of zero or below switches that check off, so "abcd" passes a maximum of -5.
            ArgumentChecker.CheckLength("abcd", "text", -5, -5);
        }

        [Fact]
        public void CheckLengthFailsNullOnlyForAPositiveMinimum()
        {
            // With the default bounds, or with a minimum of 0, a null string passes; a minimum of
            // 1 rejects it.
            ArgumentChecker.CheckLength(null, "text");
            ArgumentChecker.CheckLength(null, "text", 0, 3);
            Assert.Contains("text", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckLength(null, "text", 1)).Message);
        }

        [Fact]
        public void CheckRangeIsHalfOpenAndRejectsNaN()
        {
            // The range is half-open, [0, 10): 0 and 9.99 pass, but 10 fails.
            ArgumentChecker.CheckRange(0, 0, 10, "value");
            ArgumentChecker.CheckRange(9.99, 0, 10, "value");
            Assert.Contains("value", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckRange(10, 0, 10, "value")).Message);
            // A value below the minimum still throws when the name is null, and NaN is rejected as
            // well.
            Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckRange(-0.01, 0, 10, null));
            Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckRange(double.NaN, 0, 10, "value"));
        }

        [Fact]
        public void CheckTrueThrowsOnFalseWithTheGivenMessage()
        {
            ArgumentChecker.CheckTrue(true, "unused");
            // The given text becomes the whole exception message, and a null text still throws.
            Assert.Equal("broken", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckTrue(false, "broken")).Message);
            Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckTrue(false, null));
        }
    }
}
