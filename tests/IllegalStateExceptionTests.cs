/*
 * The test round-trips an IllegalStateException through BinaryFormatter in memory and checks that
 * both its message and an entry in Data survive the trip.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LCARS_Terminal;
using Xunit;

namespace LCARS_Terminal.Tests
{
    public class IllegalStateExceptionTests
    {
        [Fact]
        public void BinarySerializationKeepsTheMessageAndData()
        {
            var original = new IllegalStateException("broken state");
            original.Data["order"] = 42;
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, original);
            // The stream is rewound here, because Deserialize would otherwise start reading at the
            // end, where Serialize left the stream.
            stream.Position = 0;
            var copy = (IllegalStateException)formatter.Deserialize(stream);
            Assert.Equal("broken state", copy.Message);
            Assert.Equal(42, copy.Data["order"]);
        }
    }
}
