using System;
using LCARS_Terminal;
using Xunit;

namespace LCARS_Terminal.Tests
{
    public class ArgumentCheckerTests
    {
        [Fact]
        public void CheckNotNullRejectsNullByNameAndPassesAnObject()
        {
            var ex = Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckNotNull(null, "name"));
            Assert.Contains("name", ex.Message);
            ArgumentChecker.CheckNotNull(new object(), "name");
        }
    }
}
