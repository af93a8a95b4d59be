// Stand-in for the host's platform automation base: reads and drives the platform it wraps.
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;
using torneTec.PlatformManagement.PlatformObjects.MultiProcessing;
using torneTec.PlatformManagement.PlatformObjects.Spw;

namespace torneTec.PlatformManagement.Automation
{
    public abstract class BasePlatformNGAutomation : AutomationObject
    {
        protected BasePlatformNGAutomation(IPlatformObject platform) : base(platform)
        {
        }

        public string NetClient => Platform.RegisterInfo?.NetClient;
        public InterfaceConnectionType ConnectionType => Platform.RegisterInfo?.ConnectionType ?? default;
        public string Name => Platform.PoName;
        public string DisplayName => Platform.DisplayName;
        public string UniqueName => Platform.PlatformType + "_" + Platform.BoardIndexInternal;
        public bool IsAssignable => Platform.RegisterInfo != null;
        public ConnectionState ConnectionState => Platform.HardwareConnectionStateInternal;
        public PlatformType Type => Platform.PlatformType;
        public PlatformCalibrationState CalibrationState => Platform.CalibrationState;
        public PlatformProposedCalibrationState ProposedCalibrationState => Platform.ProposedCalibrationState;
        public MeasurementState MeasurementState => Platform.MeasurementState;
        public IPmIOPlatforms IOPlatforms => new PmIOPlatforms(((IIOBoardSupportingPlatform)Platform).IOBoards);
        public IPmRealTimeApplication RealTimeApplication => Platform.RTApplications.FirstOrDefault() as IPmRealTimeApplication;
        public object VariableDescriptions => Platform.VariableDescriptions;
        public object ActiveVariableDescription => Platform.ActiveVariableDescription;

        public Capabilities Capabilities =>
            (Platform is IIOBoardSupportingPlatform ? Capabilities.IOBoards : Capabilities.None) |
            (Platform is IFlashSupportingPlatform ? Capabilities.Flash : Capabilities.None) |
            (Platform is IMultiprocessorMember ? Capabilities.Multiprocessing : Capabilities.None);

        public void Connect() => Platform.Connect();
        public void Disconnect() => Platform.Disconnect();
        public void LoadRealtimeApplication(string applicationFullPath) => Platform.LoadRTApplication(applicationFullPath, LoadOption.NormalStopApp);
        public void StopRTP() => Platform.StopRTP();
        public void ClearCompleteFlash() => Platform.ClearCompleteFlash();
        public void LoadRealTimeApplicationToFlash(string applicationFullPath) => Platform.LoadRealTimeApplicationToFlash(applicationFullPath);
        public void ClearFlashApplicationMemory() => Platform.ClearFlashApplicationMemory();
        public void ClearFlightRecorderMemory() => Platform.ClearFlightRecorderMemory();
        public void ClearNonvolatileData() => Platform.ClearNonvolatileData();
        public void UploadFlightRecorderData() => Platform.UploadFlightRecorderData();
    }
}
