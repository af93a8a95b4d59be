/*
 * Runs the full start path: a platform named rack1 is created, registered and connected over a
 * board with a set temperature. Afterwards it shows the display name "rack1 [DS1005]", the
 * Connected state, and the board's temperature through BoardDetails.
 */
using torneTec.InterfaceDefinitions.PlatformManagement;
using Xunit;

namespace torneTec.PlatformManagement.Platforms.Tests
{
    public class StartTests
    {
        [Fact]
        public void CreatedRegisteredAndConnectedPlatformShowsTheBoard()
        {
            var host = new Host("rack1");
            host.Board.Properties["ProcessorTemperature"] = 52.25;
            host.Connected();

            Assert.Equal("rack1 [DS1005]", host.Automation.DisplayName);
            Assert.Equal(ConnectionState.Connected, host.Automation.ConnectionState);
            Assert.Equal(52.25, host.Automation.BoardDetails.ProcessorTemperature);
        }
    }
}
