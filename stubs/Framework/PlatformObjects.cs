// Stand-in for the host's platform object types (torneTec.PlatformManagement.PlatformObjects).
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;

namespace torneTec.PlatformManagement.PlatformObjects
{
    /// <summary>The processor states; the board reports 2 after a reset and 3 once stopped.</summary>
    public enum ProcessorState { Unknown, Running, Reset, Stopped, Overheated, Probehead_error, Bus_error, OS_error }

    public enum PlugState { Plugged, Unplugged }

    public enum NodeStates { Disconnected, Operational, Normal, AlarmOverheat, AlarmProbeheadError, AlarmError }

    public enum PlatformInformation { NodeState, ProcessorTemperature, PlatformType, NeighborInformation, ProcessorName }

    public enum LoadOption { NormalStopApp, HardStopApp }

    public interface IPlatformInformation
    {
        object GetPlatformInformation(PlatformInformation information);
    }

    public class RealTimeApplication : IRealTimeApplication, IPmRealTimeApplication
    {
        public RealTimeApplication(string fullPath)
        {
            FullPath = fullPath;
        }

        public string Name => System.IO.Path.GetFileNameWithoutExtension(FullPath);
        public string FullPath { get; }
    }

    public class RealTimeApplications : List<IRealTimeApplication>, IRealTimeApplications
    {
    }
}
