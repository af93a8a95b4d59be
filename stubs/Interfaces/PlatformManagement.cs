// Stand-in for the host's interface definitions (torneTec.InterfaceDefinitions.PlatformManagement).
using System;
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public interface IPlatformObject
    {
        string PoName { get; }
    }

    public interface IPlatformRegisterInfo
    {
    }

    /// <summary>What the host creates a platform with: its board index and its CLIB access.</summary>
    public interface IPlatformCreationInfo
    {
        int BoardIndex { get; }
        ClibAccessManagement ClibAccessManagement { get; }
    }

    public enum ConnectionState { Disconnected, Connected }

    [Flags]
    public enum Capabilities { None = 0, IOBoards = 1, Flash = 2, Multiprocessing = 4 }

    public enum PlatformCalibrationState { NotCalibrated, Calibrated }

    public enum PlatformProposedCalibrationState { None, Calibrate }

    public enum MeasurementState { Stopped, Running }

    public interface IPmInventoryInformation
    {
    }

    public interface IPmIOPlatforms : IEnumerable<IIOBoard>
    {
    }

    public interface IPmRealTimeApplication
    {
        string Name { get; }
        string FullPath { get; }
    }
}
