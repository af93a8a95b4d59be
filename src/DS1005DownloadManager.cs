/*
 * Adds a stop-and-reset sequence and related board checks to the platform download manager.
 * StopRtp is the main path: if the processor is not already stopped, it posts a resetting message,
 * initializes the loader, and resets the DSP while the board is locked. It then reads the boot and
 * processor states and, when needed, starts the loader's hardware check loop and polls the boot
 * state until it equals the local constant PhsNoErr. Board locks are taken and released around
 * each step, either in try/finally blocks or through LockBoardHelper. ClibAccessException errors
 * are reported through the message wrapper or swallowed, and are never rethrown.
 */
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.DownloadManager;
using torneTec.PlatformManagement.PlatformObjects.Messages;
using System;
using System.Linq;

namespace torneTec.PlatformManagement.Platforms
{
    /// <summary>
    /// Sealed subclass of PhsDownloadManager that passes all construction arguments to the base
    /// unchanged.
    /// </summary>
    public sealed class DS1005DownloadManager : PhsDownloadManager
    {
        public DS1005DownloadManager(IPNGLoader source, InterfaceDefinitions.PlatformManagement.IPlatformObject platform, Common.MessageHandler.MessageWrapper.MessageWrapper msgWrapper,
            EventHandler<RtaLoadProgressEventArgs> progressEventHandler, IClibPlatformAccess platformAccess, IntPtr driverHandle)
            : base(source, platform, msgWrapper, progressEventHandler, platformAccess, driverHandle)
        { }

        /// <summary>
        /// Resets the IO boards.
        /// </summary>
        private void ResetIOBoards(IClibPlatformAccess platformAccess)
        {
            // These two board type codes choose which sub-items get their DSPs reset; no other
            // sub-item is touched.
            const int PHS_BT_DS2301 = 10;
            const int PHS_BT_DS2302 = 21;
            if ((platformAccess != null) && (platformAccess.SubItems != null))
            {
                IClibSubItemInfoList subItems = platformAccess.SubItems;
                foreach (IClibSubItemInfo item in subItems.Where(x => (x.GetType() == PHS_BT_DS2302) || (x.GetType() == PHS_BT_DS2301)))
                {
                    item.SetProperty("ResetDSPs", true);
                }
            }
        }

        /// <summary>
        /// Returns true at once when the processor is already stopped. Otherwise it returns true
        /// only if the boot state already matches PhsNoErr without a Reset processor state, or if
        /// the hardware check loop is started and the boot state reaches PhsNoErr in time. A failed
        /// InitLoader leaves the result false.
        /// </summary>
        public override bool StopRtp(IClibPlatformAccess platformAccess, IntPtr driverHandle)
        {
            const int PhsNoErr = 10;
            bool result = false;
            if (platformAccess.GetProcessorState() != (int)ProcessorState.Stopped)
            {
                base.MessageWrapper.Submit(
                    BasePlatformNG.NewMessageWithModuleName(new InfoResetting(base.OwnerPlatform.PoName), base.OwnerPlatform.PoName));
                // The ClibAccess is passed as a lambda, so the loader reads it when it needs it
                // rather than at this call.
                bool initResult = base.Loader.InitLoader(driverHandle, () => platformAccess.ClibAccess);
                if (initResult)
                {
                    try
                    {
                        // The board is locked only for the reset. The finally block unlocks it
                        // even when ClibAccessException is caught, and that exception is reported
                        // rather than rethrown.
                        platformAccess.ClibAccess.LockBoard();
                        platformAccess.ClibAccess.UnlockProgram();
                        platformAccess.ResetDSP(true);
                    }
                    catch (ClibAccessException ex)
                    {
                        base.MessageWrapper.Submit(
                            BasePlatformNG.NewMessageWithModuleName(
                                new ClibError(ex.DspErrorCode), base.OwnerPlatform.PoName));
                    }
                    finally
                    {
                        platformAccess.ClibAccess.UnlockBoard();
                    }
                    if (initResult)
                    {
                        uint bootState = 0;
                        try
                        {
                            platformAccess.ClibAccess.LockBoard();
                            bootState = platformAccess.GetBootState();
                            int procState = platformAccess.GetProcessorState();
                            // A boot state other than PhsNoErr, or a processor left in Reset,
                            // means the reset has not finished. In that case the hardware check
                            // loop is started and polled, and the IO boards are reset only after
                            // it succeeds.
                            if (bootState != PhsNoErr || procState == (int)ProcessorState.Reset)
                            {
                                initResult = base.Loader.StartHardwareCheckLoop();
                                if (initResult)
                                {
                                    // With a 2000 ms timeout the poll makes 2000 / 50 = 40
                                    // retries, so it waits roughly two seconds before it gives up.
                                    result = WaitForHardwareCheckLoop(platformAccess, 2000);
                                    if (result)
                                    {
                                        ResetIOBoards(platformAccess);
                                    }
                                }
                            }
                            else
                            {
                                result = true;
                            }
                        }
                        catch (ClibAccessException ex)
                        {
                            base.MessageWrapper.Submit(
                                BasePlatformNG.NewMessageWithModuleName(
                                    new ClibError(ex.DspErrorCode), base.OwnerPlatform.PoName));
                            // A Clib error here leaves result at whatever it was before the
                            // exception. The message is still submitted, and the finally block
                            // unlocks the board.
                            initResult = false;
                        }
                        finally
                        {
                            platformAccess.ClibAccess.UnlockBoard();
                        }
                    }
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Public entry point that polls through the base PlatformAccess instead of a
        /// caller-supplied instance.
        /// </summary>
        public bool WaitForHardwareCheckLoop(int timeout)
        {
            return WaitForHardwareCheckLoop(base.PlatformAccess, timeout);
        }
        
        private bool WaitForHardwareCheckLoop(IClibPlatformAccess platformAccess, int timeout)
        {
            const int PhsNoErr = 10;
            bool result = false;

            // The helper's Dispose unlocks the board on leaving the using block, but only if
            // SafeLockBoard actually locked it.
            using (LockBoardHelper lockBrdHelper = new LockBoardHelper(platformAccess))
            {
                int errorCode;
                bool boardLocked = lockBrdHelper.SafeLockBoard(out errorCode);
                if (boardLocked)
                {
                    // Integer division means a timeout below 50 gives zero retries, so only the
                    // first boot state read decides the result. A timeout of 120 gives 2 retries
                    // and ignores the remainder.
                    int tries = timeout / 50; //check every 50ms
                    uint bootState = platformAccess.GetBootState();
                    while ((bootState != PhsNoErr) && (tries > 0))
                    {
                        System.Threading.Thread.Sleep(50);
                        tries--;
                        bootState = platformAccess.GetBootState();
                    }
                    result = bootState == PhsNoErr;
                }
            }
            return result;
        }

        public bool IsMemberApplicationTerminated()
        {
            return IsMemberApplicationTerminated(base.PlatformAccess);
        }
        
        /// <summary>
        /// Returns false for a null platformAccess or when GetLoadedApplicationState throws
        /// ClibAccessException. Otherwise it returns true only when the state is strictly greater
        /// than PhsLoadedAppTerminated.
        /// </summary>
        private bool IsMemberApplicationTerminated(IClibPlatformAccess platformAccess)
        {
            bool result = false;
            if (platformAccess != null)
            {
                try
                {
                    int appState = platformAccess.GetLoadedApplicationState();
                    if (appState > (int)PhsLoadedApplicationState.PhsLoadedAppTerminated)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch (ClibAccessException)
                {
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Manages automatic unlocking of the ClibAccess board
    /// </summary>
    internal class LockBoardHelper : DisposableClass
    {
        /// <summary>
        /// The instance whose board this helper locks. It is set to null if unlocking fails during
        /// Dispose.
        /// </summary>
        IClibPlatformAccess platformAccess;
        /// <summary>
        /// Tracks whether this helper holds the lock, so Dispose unlocks only a lock it took and
        /// repeated SafeLockBoard calls do not lock again.
        /// </summary>
        bool isLocked = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="LockBoardHelper"/> class.
        /// </summary>
        /// <param name="platformAccess">The platform access.</param>
        public LockBoardHelper(IClibPlatformAccess platformAccess)
        {
            this.platformAccess = platformAccess;
        }

        /// <summary>
        /// Determines whether status of ClibAccess board is ready to lock
        /// </summary>
        /// <param name="error">Error state</param>
        /// <returns>True if successful</returns>
        public bool SafeLockBoard(out int error)
        {
            error = 0;
            // Does nothing once the helper is locked or disposed, and then returns the current
            // isLocked. On failure, error holds the DspErrorCode and the method returns false.
            if (!isLocked && !Disposed)
            {
                try
                {
                    platformAccess.ClibAccess.LockBoard();
                    isLocked = true;
                }
                catch (ClibAccessException ex)
                {
                    error = ex.DspErrorCode;
                }
            }
            return isLocked;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // A failed unlock leaves isLocked true but clears platformAccess. The exception is
            // swallowed so that base.Dispose still runs.
            if (isLocked)
            {
                try
                {
                    platformAccess.ClibAccess.UnlockBoard();
                    isLocked = false;
                }
                catch (ClibAccessException)
                {
                    platformAccess = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
