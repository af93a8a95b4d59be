/*
 * Exercises a platform against a simulated board through its automation facade, then asserts on
 * the board's simulated memory, locks and states, the messages the platform submitted, and its
 * hardware tree and child nodes. Each test builds a Host and, in several tests, arranges the
 * simulated board (sub-items, locks, processor state) before calling Connected(). It then acts
 * through host.Automation or host.Platform and checks the outcome on both sides.
 */
using System.Linq;
using torneTec.Common.MessageHandler;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;
using torneTec.PlatformManagement.PlatformObjects.Messages;
using torneTec.PlatformManagement.PlatformObjects.Spw;
using torneTec.PlatformManagement.Platforms.Automation;
using torneTec.Simulation;
using Xunit;

namespace torneTec.PlatformManagement.Platforms.Tests
{
    /// <summary>Real-time application, flash, flight recorder, platform nodes, dispose.</summary>
    public class ApplicationTests
    {
        /// <summary>
        /// Looks the node up through the platform's current hardware tree on every call instead of
        /// keeping a reference.
        /// </summary>
        private static IHardwareNode ProcessorBoard(Host host) => host.Platform.HardwareTreeInternal.ProcessorBoard;

        [Fact]
        public void LoadRealtimeApplicationLoadsTheFileOntoTheBoard()
        {
            var host = new Host().Connected();
            // The bytes passed to ApplicationFile are the ones expected to end up in the board's
            // memory, so {1, 2, 3} here must come back unchanged.
            string path = Host.ApplicationFile("demo.ppc", 1, 2, 3);

            host.Automation.LoadRealtimeApplication(path);

            Assert.Equal(new byte[] { 1, 2, 3 }, host.Board.Memory);
            // LoadProgress holds the Percent of the last download progress event, so 100 means the
            // final report of the load arrived.
            Assert.Equal(100, host.Platform.LoadProgress);
            Assert.Equal(("demo", path), (host.Automation.RealTimeApplication.Name, host.Automation.RealTimeApplication.FullPath));
            // The name is the file name without its extension, as RealTimeApplication.Name derives
            // it: "demo.ppc" gives "demo".
            Assert.Equal(("demo", path), (ProcessorBoard(host).GetProperty("ApplicationName").Value, ProcessorBoard(host).GetProperty("ApplicationFullPath").Value));
            // The application node comes before the "PPC" platform node, although the nodes
            // builder adds platform nodes first.
            Assert.Equal(new[] { ("Application", "demo"), ("PPC", "PPC") }, host.Platform.ChildNodes.Select(x => (x.Type, x.DisplayText)));
        }

        [Fact]
        public void ChildNodesListApplicationsFirstThenByDisplayText()
        {
            var host = new Host();
            // No connection is needed, because the child nodes are built from RTApplications and
            // the platform nodes alone.
            host.Platform.RTApplications = new RealTimeApplications { new RealTimeApplication("/a/zeta.ppc"), new RealTimeApplication("/a/alpha.ppc") };

            // The builder yields PPC, zeta, alpha (platform nodes, then applications in list
            // order), and the sorter is expected to turn that into alpha, zeta, PPC: applications
            // first and sorted by display text.
            Assert.Equal(new[] { "alpha", "zeta", "PPC" }, host.Platform.ChildNodes.Select(x => x.DisplayText));
        }

        [Fact]
        public void StopRTPResetsTheBoardAndItsDS230xBoards()
        {
            // The platform name "rack4" is expected as the only parameter of the InfoResetting
            // message.
            var host = new Host("rack4");
            // Only the two DS230x items (types 10 and 21) are expected to get a ResetDSPs
            // property; the DS4002 item (type 5) should be left out, which the {true, true, false}
            // check below confirms.
            host.Board.SubItems.AddRange(new[] { new SimulatedSubItem(10, "DS2301"), new SimulatedSubItem(21, "DS2302"), new SimulatedSubItem(5, "DS4002") });
            host.Board.ProgramLocked = true;
            host.Connected();

            host.Automation.StopRTP();

            BaseMessage message = host.Platform.MessageWrapper.Messages.OfType<InfoResetting>().Single();
            Assert.Equal(new[] { "rack4" }, message.Parameters);
            Assert.Equal((false, false, SimulatedDS1005Board.PhsNoErr, (int)ProcessorState.Stopped),
                (host.Board.Locked, host.Board.ProgramLocked, host.Board.BootState, host.Board.ProcessorState));
            Assert.Equal(new[] { true, true, false }, host.Board.SubItems.Cast<SimulatedSubItem>().Select(x => x.Properties.ContainsKey("ResetDSPs")));
            Assert.Equal(ProcessorState.Stopped, host.Automation.BoardDetails.ProcessorState);
        }

        [Fact]
        public void StopRTPLeavesAStoppedBoardAlone()
        {
            var host = new Host();
            // A board that already reports Stopped (3) should get no reset at all: no
            // InfoResetting message, the program lock kept, and its sub-item properties untouched.
            host.Board.ProcessorState = (int)ProcessorState.Stopped;
            host.Board.ProgramLocked = true;
            host.Board.SubItems.Add(new SimulatedSubItem(10, "DS2301"));
            host.Connected();

            host.Automation.StopRTP();

            Assert.Empty(host.Platform.MessageWrapper.Messages.OfType<InfoResetting>());
            Assert.True(host.Board.ProgramLocked);
            Assert.Empty(((SimulatedSubItem)host.Board.SubItems.Single()).Properties);
        }

        [Fact]
        public void StopRTPOnALockedBoardSubmitsTheClibErrorAndResetsNothing()
        {
            var host = new Host().Connected();
            // The board is locked after connecting, so the stop itself runs into the lock. The
            // BoardLockedError ClibError is expected twice, and the board should stay locked and
            // Running.
            host.Board.LockBoard();

            host.Automation.StopRTP();

            Assert.Equal(new[] { SimulatedDS1005Board.BoardLockedError, SimulatedDS1005Board.BoardLockedError },
                host.Platform.MessageWrapper.Messages.OfType<ClibError>().Select(x => x.MessageCode));
            Assert.True(host.Board.Locked);
            Assert.Equal((int)ProcessorState.Running, host.Board.ProcessorState);
        }

        [Fact]
        public void FlashIsLoadedAndClearedOnTheBoard()
        {
            var host = new Host().Connected();
            string path = Host.ApplicationFile("flash.ppc", 9, 8);
            host.Board.FlightRecorder = new byte[] { 7 };

            // Each clear is preceded by a fresh load, so every clear starts from a loaded flash
            // application.
            host.Automation.LoadRealTimeApplicationToFlash(path);
            Assert.Equal(new byte[] { 9, 8 }, host.Board.FlashApplication);
            // Clearing only the application memory must keep the flight recorder ({7}); clearing
            // the complete flash below must empty it as well.
            host.Automation.ClearFlashApplicationMemory();
            Assert.Null(host.Board.FlashApplication);
            Assert.Equal(new byte[] { 7 }, host.Board.FlightRecorder);

            host.Automation.LoadRealTimeApplicationToFlash(path);
            host.Automation.ClearCompleteFlash();
            Assert.Null(host.Board.FlashApplication);
            Assert.Empty(host.Board.FlightRecorder);

            host.Automation.LoadRealTimeApplicationToFlash(path);
            // Menu command 6 on the processor board node is expected to clear the flash
            // application, just as the automation calls do.
            host.Platform.InvokeMenuCommand(ProcessorBoard(host), 6);
            Assert.Null(host.Board.FlashApplication);
        }

        [Fact]
        public void FlashOptionsAndMenuItems()
        {
            var host = new Host().Connected();

            Assert.Equal(FlashOption.VersionMismatch | FlashOption.ClearFlashEeprom | FlashOption.ClearRuntimeDB | FlashOption.ImplicitDownload, host.Platform.Options);
            Assert.True(host.Platform.GetMenuItemEnabled(ProcessorBoard(host), 2));
            Assert.False(host.Platform.GetMenuItemEnabled(ProcessorBoard(host), 3));
            // Whether a menu item is enabled depends on its source: command 2 is enabled on the
            // processor board node but not when the platform itself is the source.
            Assert.False(host.Platform.GetMenuItemEnabled(host.Platform, 2));
        }

        [Fact]
        public void FlightRecorderAndNonvolatileDataActOnTheBoard()
        {
            var host = new Host().Connected();
            host.Board.FlightRecorder = new byte[] { 5, 6 };
            host.Board.NonvolatileData = new byte[] { 1 };

            // The upload comes first, because it copies the flight recorder ({5, 6}) into
            // FlightRecorderData before the clear empties it.
            host.Automation.UploadFlightRecorderData();
            host.Automation.ClearFlightRecorderMemory();
            host.Automation.ClearNonvolatileData();

            Assert.Equal(new byte[] { 5, 6 }, host.Platform.FlightRecorderData);
            Assert.Empty(host.Board.FlightRecorder);
            Assert.Empty(host.Board.NonvolatileData);
        }

        [Fact]
        public void DisposeDisposesTheIOPlatformsAndTheAutomationFacade()
        {
            var host = new Host();
            host.Board.SubItems.Add(new SimulatedSubItem(21, "DS2302"));
            host.Connected();
            // The IO board and the automation parts are captured before Dispose, since afterwards
            // IOBoards is expected to be empty.
            IIOBoard board = host.Platform.IOBoards.Single();
            IPmDS1005Platform automation = host.Automation;
            var parts = new[] { (DisposableClass)automation, (DisposableClass)automation.BoardDetails, (DisposableClass)automation.MemoryInfo, (DisposableClass)automation.InventoryInformation };

            host.Platform.Dispose();

            Assert.True(((IOPlatform)board).Disposed);
            Assert.Empty(host.Platform.IOBoards);
            Assert.All(parts, x => Assert.True(x.Disposed));
        }
    }
}
