using torneTec.PlatformManagement.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.Platforms.Automation
{
    /// <summary>
    /// Automation interface of the DS1005 platform.
    /// </summary>
    public interface IPmDS1005Platform
    {
        /// <summary>Gets the net client the platform is reached through.</summary>
        string NetClient { get; }

        /// <summary>Gets the connection type.</summary>
        InterfaceConnectionType ConnectionType { get; }

        /// <summary>Gets the memory information.</summary>
        IPmDS1005MemoryInfo MemoryInfo { get; }

        /// <summary>Not supported by the DS1005.</summary>
        IPmDS1005GeneralSettings GeneralSettings { get; }

        /// <summary>Gets the board details.</summary>
        IPmDS1005BoardDetails BoardDetails { get; }

        /// <summary>Not supported by the DS1005.</summary>
        IPmDS1005Assignment Assignment { get; }

        /// <summary>Gets the name of the platform.</summary>
        string Name { get; }

        /// <summary>Gets the display name of the platform.</summary>
        string DisplayName { get; }

        /// <summary>Gets the unique name of the platform.</summary>
        string UniqueName { get; }

        /// <summary>Gets whether the platform can be assigned.</summary>
        bool IsAssignable { get; }

        /// <summary>Gets the connection state.</summary>
        ConnectionState ConnectionState { get; }

        /// <summary>Gets the capabilities of the platform.</summary>
        Capabilities Capabilities { get; }

        /// <summary>Gets the platform type.</summary>
        PlatformType Type { get; }

        /// <summary>Gets the calibration state.</summary>
        PlatformCalibrationState CalibrationState { get; }

        /// <summary>Gets the proposed calibration state.</summary>
        PlatformProposedCalibrationState ProposedCalibrationState { get; }

        /// <summary>Gets the inventory information.</summary>
        IPmInventoryInformation InventoryInformation { get; }

        /// <summary>Gets the IO platforms.</summary>
        IPmIOPlatforms IOPlatforms { get; }

        /// <summary>Gets the measurement state.</summary>
        MeasurementState MeasurementState { get; }

        /// <summary>Gets the loaded real-time application.</summary>
        IPmRealTimeApplication RealTimeApplication { get; }

        /// <summary>Gets the variable descriptions.</summary>
        object VariableDescriptions { get; }

        /// <summary>Gets the active variable description.</summary>
        object ActiveVariableDescription { get; }

        /// <summary>Not supported by the DS1005.</summary>
        bool CanStartOnlineCalibration();

        /// <summary>Not supported by the DS1005.</summary>
        bool CanStopOnlineCalibration();

        /// <summary>Not supported by the DS1005.</summary>
        void StartOnlineCalibration();

        /// <summary>Not supported by the DS1005.</summary>
        void StopOnlineCalibration();

        /// <summary>Loads a real-time application onto the board.</summary>
        void LoadRealtimeApplication(string ApplicationFullPath);

        /// <summary>Stops the real-time processor.</summary>
        void StopRTP();

        /// <summary>Not supported by the DS1005.</summary>
        bool CanStartMeasurement();

        /// <summary>Not supported by the DS1005.</summary>
        bool CanStopMeasurement();

        /// <summary>Not supported by the DS1005.</summary>
        void StartMeasurement();

        /// <summary>Not supported by the DS1005.</summary>
        void StopMeasurement();

        /// <summary>Connects the platform to its board.</summary>
        void Connect();

        /// <summary>Disconnects the platform from its board.</summary>
        void Disconnect();

        /// <summary>Clears the complete flash memory.</summary>
        void ClearCompleteFlash();

        /// <summary>Loads a real-time application into the flash memory.</summary>
        void LoadRealTimeApplicationToFlash(string ApplicationFullPath);

        /// <summary>Clears the application in the flash memory.</summary>
        void ClearFlashApplicationMemory();

        /// <summary>Clears the flight recorder memory.</summary>
        void ClearFlightRecorderMemory();

        /// <summary>Clears the nonvolatile data.</summary>
        void ClearNonvolatileData();

        /// <summary>Uploads the flight recorder data.</summary>
        void UploadFlightRecorderData();
    }
}
