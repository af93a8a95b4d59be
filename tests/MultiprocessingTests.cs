/*
 * The platform is tested through its IMultiprocessorMember side, with each result read back from
 * the simulated board. Member state must reach the processor board node. Optional CPU arrays must
 * be written and cleared on the board, and an overflowing array must raise one error. A loaded
 * member application must stop without releasing a board lock the caller holds. The hardware check
 * wait must succeed after a stop and time out while the board has not booted. Each test connects a
 * fresh Host first.
 */
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.Automation;
using torneTec.PlatformManagement.PlatformObjects.HardwareNodes;
using torneTec.PlatformManagement.PlatformObjects.Messages;
using torneTec.PlatformManagement.PlatformObjects.MultiProcessing;
using torneTec.Simulation;
using Xunit;

namespace torneTec.PlatformManagement.Platforms.Tests
{
    /// <summary>The platform as a member of a multiprocessing system.</summary>
    public class MultiprocessingTests
    {
        [Fact]
        public void MemberStateReachesTheProcessorBoard()
        {
            var host = new Host().Connected();
            IMultiprocessorMember member = host.Platform;
            // The cast to AdvancedHardwareNode is what exposes GetPropertyFacade and GetProperty
            // on the processor board node.
            var processorBoard = (AdvancedHardwareNode<IClibPlatformAccess>)host.Platform.HardwareTreeInternal.ProcessorBoard;

            member.ProcessorName = "cpu2";
            member.IsMpMember = true;

            var facade = (MultiprocessingFacade)processorBoard.GetPropertyFacade(PropertyFacadeType.Multiprocessing);
            // The same processor name must show in three places: the multiprocessing facade, the
            // node property, and the platform information.
            Assert.Equal((true, "cpu2"), (facade.IsMpMember, facade.ProcessorName));
            Assert.Equal("cpu2", processorBoard.GetProperty("ProcessorName").Value);
            Assert.Equal("cpu2", host.Platform.GetPlatformInformation(PlatformInformation.ProcessorName));
        }

        [Fact]
        public void OptionalCPUArrayIsWrittenAndClearedOnTheBoard()
        {
            var host = new Host().Connected();
            IMultiprocessorMember member = host.Platform;

            member.WriteOptionalCPUArray(new[] { 11, 12 });
            Assert.Equal(new[] { 11, 12 }, host.Board.OptionalCPUs);
            member.ClearOptionalCPUArray();
            // Clearing leaves an empty array on the board, not the earlier two entries.
            Assert.Empty(host.Board.OptionalCPUs);

            // The array is one entry longer than the board has slots; for example, with N slots,
            // the values 1 to N+1 overflow by one. Single() demands exactly one ClibError, so a
            // missing error or a repeated one both fail.
            member.WriteOptionalCPUArray(Enumerable.Range(1, SimulatedDS1005Board.OptionalCpuSlots + 1).ToList());
            Assert.Equal(SimulatedDS1005Board.ArrayFullError, host.Platform.MessageWrapper.Messages.OfType<ClibError>().Single().MessageCode);
        }

        [Fact]
        public void MemberApplicationIsLoadedThenStopped()
        {
            var host = new Host().Connected();
            IMultiprocessorMember member = host.Platform;

            member.LoadMPApplication(Host.ApplicationFile("member.ppc", 4), LoadOption.NormalStopApp);
            // The board memory must hold exactly the file's one content byte, 4.
            Assert.Equal(new byte[] { 4 }, host.Board.Memory);
            Assert.False(member.IsMemberApplicationTerminated());

            Assert.True(member.StopRtp(true, true));
            Assert.True(member.IsMemberApplicationTerminated());
            // With the Host's default boot state, the wait after the stop returns true within the
            // limit of 100.
            Assert.True(member.WaitForHardwareCheckLoop(100));
        }

        [Fact]
        public void StopRtpKeepsTheLockItsCallerHolds()
        {
            var host = new Host().Connected();
            IMultiprocessorMember member = host.Platform;
            member.LoadMPApplication(Host.ApplicationFile("member.ppc", 4), LoadOption.NormalStopApp);
            // The lock is taken by the caller before StopRtp. Locked staying true afterwards shows
            // StopRtp does not release it, so unlocking is still the caller's job.
            host.Board.LockBoard();

            Assert.True(member.StopRtp(true, true));
            Assert.True(host.Board.Locked);
            host.Board.UnlockBoard();
            Assert.False(host.Board.Locked);
        }

        [Fact]
        public void WaitForHardwareCheckLoopTimesOutWhileTheBoardHasNotBooted()
        {
            var host = new Host().Connected();
            // A BootState of 0 makes the wait end false once the limit of 100 runs out.
            host.Board.BootState = 0;

            Assert.False(((IMultiprocessorMember)host.Platform).WaitForHardwareCheckLoop(100));
        }
    }
}
