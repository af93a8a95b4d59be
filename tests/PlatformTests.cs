/*
 * These tests drive a connected DS1005 platform against the simulated board and compare what the
 * platform reports with what the board holds. They cover IO sub-items becoming IO platforms and
 * their disposal on disconnect, node state, processor temperature, and Gigalink neighbors. They
 * also cover board details and memory sizes, register info locking, automation properties, and the
 * automation members that are not supported. Board values are set before Connected whenever the
 * platform must read them while connecting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.BuiltInExtensions.Instrumentation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;
using torneTec.PlatformManagement.PlatformObjects.Messages;
using torneTec.PlatformManagement.Platforms.Automation;
using torneTec.Simulation;
using Xunit;

namespace torneTec.PlatformManagement.Platforms.Tests
{
    /// <summary>Connection, platform information, board details, memory info, register info, automation.</summary>
    public class PlatformTests
    {
        [Fact]
        public void ConnectMakesTheIOSubItemsIOPlatformsAndDetectsDS230xBoards()
        {
            var host = new Host();
            // The sub-items are added with ids 10 then 5. The expected order follows the order
            // they were added, not the ids.
            host.Board.SubItems.Add(new SimulatedSubItem(10, "DS2301"));
            host.Board.SubItems.Add(new SimulatedSubItem(5, "DS4002"));
            host.Connected();
            // The snapshot is taken before disconnecting, because IOBoards is empty afterwards and
            // disposal can only be checked on the saved items.
            List<IIOBoard> boards = host.Platform.IOBoards.ToList();

            Assert.Equal(new[] { "DS2301", "DS4002" }, host.Automation.IOPlatforms.Select(x => x.BoardType));
            // Only the DS2301 yields a "DS230x detection" message, with the board type as its
            // single parameter; the DS4002 yields none.
            Assert.Equal(new[] { "DS2301" }, host.Platform.MessageWrapper.Messages
                .Where(x => x.ModuleName == "DS230x detection").Select(x => x.Parameters.Single()));

            host.Platform.Register(new DS1005RegisterInfo { PortAddress = 0x300 });
            // Registering again repeats the detection, so the message count goes from 1 to 2 and
            // duplicates are not suppressed.
            Assert.Equal(2, host.Platform.MessageWrapper.Messages.Count(x => x.ModuleName == "DS230x detection"));

            host.Automation.Disconnect();
            Assert.Equal(ConnectionState.Disconnected, host.Automation.ConnectionState);
            Assert.Empty(host.Platform.IOBoards);
            // Each IO platform created on connect must be disposed once the platform disconnects.
            Assert.All(boards, x => Assert.True(((IOPlatform)x).Disposed));
        }

        [Fact]
        public void NodeStateFollowsConnectionAndPlugState()
        {
            var host = new Host();
            Assert.Equal(NodeStates.Disconnected, host.Platform.GetPlatformInformation(PlatformInformation.NodeState));
            host.Connected();
            Assert.Equal(NodeStates.Operational, host.Platform.GetPlatformInformation(PlatformInformation.NodeState));
            // Unplugging alone turns the node state back to Disconnected, even while the
            // connection is still up.
            host.Platform.PlugStateInternal = PlugState.Unplugged;
            Assert.Equal(NodeStates.Disconnected, host.Platform.GetPlatformInformation(PlatformInformation.NodeState));

            // All five kinds of information must be available on the connected platform.
            Assert.All(new[] { PlatformInformation.NodeState, PlatformInformation.ProcessorTemperature, PlatformInformation.PlatformType,
                PlatformInformation.NeighborInformation, PlatformInformation.ProcessorName }, x => Assert.True(host.Platform.HasPlatformInformation(x)));
            Assert.Equal("DS1005", host.Platform.GetPlatformInformation(PlatformInformation.PlatformType));
        }

        [Theory]
        [InlineData(ProcessorState.Overheated, NodeStates.AlarmOverheat)]
        [InlineData(ProcessorState.Probehead_error, NodeStates.AlarmProbeheadError)]
        [InlineData(ProcessorState.Bus_error, NodeStates.AlarmError)]
        [InlineData(ProcessorState.OS_error, NodeStates.AlarmError)]
        [InlineData(ProcessorState.Running, NodeStates.Normal)]
        public void ProcessorTemperatureFallsBackToTheProcessorStateWhenTheInstrumentShowsBlank(ProcessorState state, NodeStates expected)
        {
            var host = new Host().Connected();
            // No ProcessorTemperature property is set on the board here, so the node state comes
            // from the processor state the board reports.
            host.Platform.AssociatedExtension = new InstrumentationExtension(host.Platform);
            host.Board.ProcessorState = (int)state;

            Assert.Equal(expected, host.Platform.GetPlatformInformation(PlatformInformation.ProcessorTemperature));
        }

        [Fact]
        public void ProcessorTemperatureIsTheInstrumentsText()
        {
            var host = new Host();
            // Set before connecting. The value comes back as the text "61.5 °C", not as a number.
            host.Board.Properties["ProcessorTemperature"] = 61.5;
            host.Connected();
            host.Platform.AssociatedExtension = new InstrumentationExtension(host.Platform);

            Assert.Equal("61.5 °C", host.Platform.GetPlatformInformation(PlatformInformation.ProcessorTemperature));
        }

        [Fact]
        public void NeighborInformationIsTheBoardsGigalinkNeighbors()
        {
            var host = new Host();
            host.Board.Properties["HasGigalinkModule"] = true;
            // Neighbors come back in the order added, and only while HasGigalinkModule is true.
            host.Board.GigalinkNeighbors.AddRange(new[] { "ds1005_2", "ds1005_3" });
            host.Connected();

            Assert.Equal(new[] { "ds1005_2", "ds1005_3" }, (IEnumerable<string>)host.Platform.GetPlatformInformation(PlatformInformation.NeighborInformation));
        }

        [Fact]
        public void NeighborInformationWithoutGigalinkModuleSubmitsAndThrowsNoGigalinkModule()
        {
            // The name "rack2" shows up both in the message's module name and as its only
            // parameter.
            var host = new Host("rack2");
            host.Board.Properties["HasGigalinkModule"] = false;
            host.Connected();

            var exception = Assert.Throws<PlatformMessageException>(() => host.Platform.GetPlatformInformation(PlatformInformation.NeighborInformation));
            // The exception must carry the very message object that was last submitted, not a
            // copy.
            var message = host.Platform.MessageWrapper.Messages.Last();
            Assert.Same(message, exception.PlatformMessage);
            Assert.Equal(("rack2: DS1005 PPC Board", 6, 1815, 1), (message.ModuleName, message.MainModuleNumber, message.SubModuleNumber, message.MessageCode));
            Assert.Equal(new[] { "rack2" }, message.Parameters);
        }

        [Fact]
        public void BoardDetailsAndMemoryInfoAreReadFromTheBoard()
        {
            var host = new Host();
            var values = new Dictionary<string, object>
            {
                ["ProcessorTemperature"] = 44.0, ["SerialNumber"] = 4711, ["BoardVersion"] = "DS1005-09", ["ProcessorType"] = "PPC750GX",
                ["ProcessorFrequency"] = 1000.0, ["BusFrequency"] = 100.0, ["L2CacheSize"] = 1024, ["FlashEPROMSize"] = 16, ["GlobalRAMSize"] = 128,
            };
            foreach (var value in values)
            {
                host.Board.Properties[value.Key] = value.Value;
            }
            host.Board.ProcessorState = (int)ProcessorState.Stopped;
            host.Connected();
            IPmDS1005BoardDetails details = host.Automation.BoardDetails;
            IPmDS1005MemoryInfo memory = host.Automation.MemoryInfo;

            // PortAddress is 0x300, matching the value the Host registered, and ProcessorState
            // reflects the Stopped value set on the board.
            Assert.Equal((44.0, 0x300, "PPC750GX", ProcessorState.Stopped, 1000.0, 4711, "DS1005-09", 100.0),
                (details.ProcessorTemperature, details.PortAddress, details.ProcessorType, details.ProcessorState,
                 details.ProcessorFrequency, details.SerialNumber, details.BoardVersion, details.BusFrequency));
            Assert.Equal((1024 * 1024, 16 * 1024 * 1024, 128 * 1024 * 1024), (memory.L2CacheSize, memory.FlashEPROMSize, memory.GlobalRAMSize));
        }

        [Fact]
        public void RegisterInfoIsSetAndReadBackUntilThePlatformHoldsIt()
        {
            IPmDS1005RegisterInfo info = new DS1005RegisterInfo();
            info.ProcessorName = "cpu1";
            info.NetClient = "client";
            info.PortAddress = 0x300;
            info.ConnectionType = InterfaceConnectionType.Network;

            // Type reads Ds1005 without ever being set.
            Assert.Equal(("cpu1", "client", 0x300, InterfaceConnectionType.Network, PlatformType.Ds1005),
                (info.ProcessorName, info.NetClient, info.PortAddress, info.ConnectionType, info.Type));

            var host = new Host();
            host.Platform.Register((DS1005RegisterInfo)info);
            Assert.Equal("client", host.Automation.NetClient);
            Assert.Equal(InterfaceConnectionType.Network, host.Automation.ConnectionType);
            // Once the platform holds the info, NetClient and ConnectionType setters throw
            // COMException, while ProcessorName still accepts "cpu2".
            Assert.Throws<COMException>(() => info.NetClient = "other");
            Assert.Throws<COMException>(() => info.ConnectionType = InterfaceConnectionType.Bus);
            info.ProcessorName = "cpu2";
            Assert.Equal(("client", InterfaceConnectionType.Network, "cpu2"), (info.NetClient, info.ConnectionType, info.ProcessorName));
        }

        [Fact]
        public void AutomationReadsThePlatformsState()
        {
            var host = new Host("rack3").Connected();
            host.Platform.MeasurementState = MeasurementState.Running;
            host.Platform.CalibrationState = PlatformCalibrationState.Calibrated;
            IPmDS1005Platform automation = host.Automation;

            // UniqueName is "Ds1005_0" whatever name the Host passes, unlike Name.
            Assert.Equal(("rack3", "Ds1005_0", true, PlatformType.Ds1005, MeasurementState.Running, PlatformCalibrationState.Calibrated),
                (automation.Name, automation.UniqueName, automation.IsAssignable, automation.Type, automation.MeasurementState, automation.CalibrationState));
            Assert.Equal(Capabilities.IOBoards | Capabilities.Flash | Capabilities.Multiprocessing, automation.Capabilities);
            // No real-time application is reported after connecting alone.
            Assert.Null(automation.RealTimeApplication);
        }

        [Fact]
        public void UnsupportedAutomationMembersThrowNotSupportedToTheCaller()
        {
            // All ten calls below must throw NotSupportedException.
            IPmDS1005Platform automation = new Host().Connected().Automation;

            Assert.Throws<System.NotSupportedException>(() => automation.Assignment);
            Assert.Throws<System.NotSupportedException>(() => automation.GeneralSettings);
            Assert.Throws<System.NotSupportedException>(() => automation.CanStartMeasurement());
            Assert.Throws<System.NotSupportedException>(() => automation.CanStopMeasurement());
            Assert.Throws<System.NotSupportedException>(() => automation.StartMeasurement());
            Assert.Throws<System.NotSupportedException>(() => automation.StopMeasurement());
            Assert.Throws<System.NotSupportedException>(() => automation.CanStartOnlineCalibration());
            Assert.Throws<System.NotSupportedException>(() => automation.CanStopOnlineCalibration());
            Assert.Throws<System.NotSupportedException>(() => automation.StartOnlineCalibration());
            Assert.Throws<System.NotSupportedException>(() => automation.StopOnlineCalibration());
        }
    }
}
