/*
 * Runs ZegoSession into a StringWriter and checks that the four callbacks fire in order with code
 * 0 and the given ids, that "False" is never printed, and that the version line appears.
 */
using System.IO;
using System.Linq;
using QLExample;
using Xunit;

namespace FENVEVEX.QL.Tests
{
    public class ZegoTests
    {
        [Fact]
        public void Session_FiresEachCallbackInOrderWithTheIdsPassed()
        {
            var output = new StringWriter();
            ZegoSession.Run(output, "room-7", "stream-9");
            // Trim drops a trailing '\r' left when lines end in "\r\n".
            var callbacks = output.ToString().Split('\n').Where(l => l.StartsWith("zego On")).Select(l => l.Trim());
            Assert.Equal(new[] { "zego OnInitSDK 0", "zego OnLoginRoom 0 room-7 streams 0", "zego OnPublishStateUpdate 0 stream-9", "zego OnPlayStateUpdate 0 stream-9" }, callbacks);
            Assert.DoesNotContain("False", output.ToString());
            Assert.Contains("zego version ZegoApi stand-in", output.ToString());
        }
    }
}
