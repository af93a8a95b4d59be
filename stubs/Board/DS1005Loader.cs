// Stand-in for the host's DS1005 loader: loads application files onto the simulated board and works its flash,
// flight recorder and nonvolatile memories. The feature manager makes it by its type name.
using System;
using System.IO;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.PlatformManagement.PlatformObjects.DownloadManager;

namespace torneTec.Simulation
{
    public class DS1005Loader : IPNGLoader
    {
        private SimulatedDS1005Board board;

        public bool InitLoader(IntPtr driverHandle, Func<IClibAccess> clibAccess)
        {
            board = clibAccess() as SimulatedDS1005Board;
            return board != null;
        }

        /// <summary>Runs the hardware check loop: the board boots and its processor stops.</summary>
        public bool StartHardwareCheckLoop()
        {
            board.BootState = SimulatedDS1005Board.PhsNoErr;
            board.ProcessorState = 3;
            return true;
        }

        public void LoadApplication(string applicationFullPath)
        {
            board.Memory = File.ReadAllBytes(applicationFullPath);
            board.Properties["ApplicationName"] = Path.GetFileNameWithoutExtension(applicationFullPath);
            board.Properties["ApplicationFullPath"] = applicationFullPath;
            board.Properties["ApplicationBuildDate"] = File.GetLastWriteTime(applicationFullPath);
            board.ProcessorState = 1;
            board.LoadedApplicationState = (int)PhsLoadedApplicationState.PhsLoadedAppRunning;
            board.ProgramLocked = true;
        }

        public void LoadToFlash(string applicationFullPath) => board.FlashApplication = File.ReadAllBytes(applicationFullPath);

        /// <summary>Clears the flash application, and when complete also the flight recorder kept in flash.</summary>
        public void ClearFlash(bool complete)
        {
            board.FlashApplication = null;
            if (complete)
            {
                board.FlightRecorder = new byte[0];
            }
        }

        public void ClearFlightRecorder() => board.FlightRecorder = new byte[0];

        public byte[] UploadFlightRecorder() => (byte[])board.FlightRecorder.Clone();

        public void ClearNonvolatileData() => board.NonvolatileData = new byte[0];
    }
}
