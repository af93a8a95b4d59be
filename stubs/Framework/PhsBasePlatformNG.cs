// Stand-in for the host's base class of the processor board platforms: it keeps the platform's state,
// connects it to its board through the CLIB access management and calls the plug-in's overrides where
// the host would. Its public members are what the host (and the automation base) reach.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.PlatformObjects.Automation;
using torneTec.PlatformManagement.PlatformObjects.DownloadManager;
using torneTec.PlatformManagement.PlatformObjects.HardwareNodes;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;
using torneTec.PlatformManagement.PlatformObjects.MultiProcessing;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;
using torneTec.PlatformManagement.PlatformObjects.Spw;
using torneTec.PlatformManagement.PlatformObjects.Utils;

namespace torneTec.PlatformManagement.PlatformObjects
{
    public abstract class PhsBasePlatformNG : BasePlatformNG, IPlatformInformation
    {
        private static readonly string[] CommonBoardProperties = { "PortAddress", "SerialNumber", "BoardVersion" };
        private IClibPlatformAccess platformAccess;
        protected ClibAccessManagement clibAccessMgmt;
        protected readonly List<IOPlatform> ioPlatforms = new List<IOPlatform>();

        protected PhsBasePlatformNG(IPlatformCreationInfo creationInfo, string platformName)
        {
            PoName = platformName;
            clibAccessMgmt = creationInfo?.ClibAccessManagement;
            BoardIndexInternal = creationInfo?.BoardIndex ?? 0;
        }

        public MessageWrapper MessageWrapper { get; } = new MessageWrapper();
        public FeatureManager FeatureManager { get; private set; }
        public PlatformRegisterInfo RegisterInfo { get; private set; }
        public HardwareTree HardwareTreeInternal { get; private set; }
        public ConnectionState HardwareConnectionStateInternal { get; private set; }
        public int BoardIndexInternal { get; }
        public int LoadProgress { get; private set; }
        public byte[] FlightRecorderData { get; private set; }

        /// <summary>The instrument extension the host attached to the platform.</summary>
        public object AssociatedExtension { get; set; }
        public PlugState PlugStateInternal { get; set; }
        public PlatformCalibrationState CalibrationState { get; set; }
        public PlatformProposedCalibrationState ProposedCalibrationState { get; set; }
        public MeasurementState MeasurementState { get; set; }
        public object VariableDescriptions { get; set; }
        public object ActiveVariableDescription { get; set; }

        public virtual IRealTimeApplications RTApplications { get; set; } = new RealTimeApplications();
        public virtual string PlatformNodes => string.Empty;
        public virtual ChildNodesSort<IPlatformNode> ChildNodesSorter => (parent, children) => children;
        public string DisplayName => DisplayNameInternal;
        public PlatformType PlatformType => PlatformTypeInternal;
        public int SubModuleNumber => GetSubModuleNumber();
        public object AutomationFacade => NewAutomationFacade();

        /// <summary>The platform's child nodes, as the host's tree shows them.</summary>
        public IEnumerable<IPlatformNode> ChildNodes
        {
            get
            {
                PlatformNode root = NewPlatformNodesBuilder().Build();
                return ChildNodesSorter(root, root.Children);
            }
        }

        /// <summary>The host's XML parser; the stand-in's nodes builder needs none.</summary>
        protected object XmlParserInternal => null;
        protected string PlatformNameInternal => PoName;
        protected IPlatformObject OwnerPlatform => this;
        protected IPNGDownloadManager DownloadManagerInternal { get; set; }

        protected ProcessorState ProcessorStateInternal =>
            platformAccess == null ? ProcessorState.Unknown : (ProcessorState)platformAccess.GetProcessorState();

        protected virtual IEnumerable<string> BoardProperties => Enumerable.Empty<string>();
        protected virtual double VerficationTimespan => 1000;
        protected abstract PlatformType PlatformTypeInternal { get; }
        protected abstract string DisplayNameInternal { get; }
        protected abstract int GetSubModuleNumber();
        protected abstract object NewAutomationFacade();
        protected abstract PlatformNodesBuilder NewPlatformNodesBuilder();
        protected abstract IPNGLoader CreateLoaderWrapper();
        protected abstract IPNGDownloadManager NewDownloadManager();

        public virtual bool Create(object featureManager, object configuration)
        {
            FeatureManager = (FeatureManager)featureManager;
            InitHardwareTree(false);
            return true;
        }

        public virtual void Register(IPlatformRegisterInfo registerInfo)
        {
            RegisterInfo = (PlatformRegisterInfo)registerInfo;
            RegisterInfo.Parent = this;
        }

        public void Connect()
        {
            platformAccess = clibAccessMgmt.CreatePlatformAccess(GetClibPlatformInfo(), false)
                ?? throw new InvalidOperationException("No board found for " + PoName + ".");
            ConnectToHardware(platformAccess.GetProcessorState());
        }

        public void Disconnect() => DisconnectFromHardware();

        public object GetPlatformInformation(PlatformInformation information) => GetPlatformInformationInternal(information);

        public bool HasPlatformInformation(PlatformInformation information) => HasPlatformInformationInternal(information);

        public virtual object InvokeMenuCommand(object source, int commandId) => null;

        public virtual bool GetMenuItemEnabled(object source, int commandId) => false;

        public virtual IRealTimeApplication LoadRTApplication(string applicationFullPath, LoadOption options)
        {
            IRealTimeApplication application = DownloadManager().Load(applicationFullPath);
            RTApplications = new RealTimeApplications { application };
            UpdateProperties(BoardProperties);
            return application;
        }

        protected IRealTimeApplication LoadMPApplication(string applicationFullPath, LoadOption options)
        {
            return LoadRTApplication(applicationFullPath, options);
        }

        public bool StopRTP()
        {
            return StopRtpInternal(LoadOption.NormalStopApp, true, (affected, tag) => true, (affected, tag) => { }, (affected, tag) => { });
        }

        /// <summary>Clears the complete flash through the host's flash management.</summary>
        public void ClearCompleteFlash()
        {
            ((IFlashManagementProvider)FeatureManager.GetFeature("FlashManagementProvider")).ClearFlash((IFlashSupportingPlatform)this);
        }

        public void ClearFlashApplicationMemory() => ClearFlash(false);

        public void LoadRealTimeApplicationToFlash(string applicationFullPath) => InitializedLoader().LoadToFlash(applicationFullPath);

        public void ClearFlightRecorderMemory() => InitializedLoader().ClearFlightRecorder();

        public void UploadFlightRecorderData() => FlightRecorderData = InitializedLoader().UploadFlightRecorder();

        public void ClearNonvolatileData() => InitializedLoader().ClearNonvolatileData();

        internal void ClearFlash(bool complete)
        {
            IPNGLoader loader = InitializedLoader();
            loader.ClearFlash(complete);
            FinalizeClearFlashStep(platformAccess.ClibAccess, loader);
        }

        protected virtual void FinalizeClearFlashStep(IClibAccess clibAccess, IPNGLoader loader)
        {
        }

        protected virtual void InitHardwareTree(bool connected)
        {
            var boards = new List<IHardwareNode>();
            if (connected)
            {
                var processorBoard = new AdvancedHardwareNode<IClibPlatformAccess>("ProcessorBoard", platformAccess);
                processorBoard.AddFacade(PropertyFacadeType.Multiprocessing, new MultiprocessingFacade(this as IMultiprocessorMember));
                boards.Add(processorBoard);
            }
            HardwareTreeInternal = new HardwareTree(new HardwareNode("Platform", boards.ToArray()));
            UpdateProperties(CommonBoardProperties.Concat(BoardProperties));
        }

        /// <summary>Reads the named properties of the processor board anew; the multiprocessing ProcessorName is the platform's own.</summary>
        protected void UpdateProperties(IEnumerable<string> names)
        {
            var processorBoard = HardwareTreeInternal.ProcessorBoard as HardwareNode;
            foreach (string name in names)
            {
                processorBoard?.SetProperty(name, name == "ProcessorName" && this is IMultiprocessorMember member
                    ? member.ProcessorName : platformAccess.GetBoardProperty(name));
            }
        }

        protected virtual void ConnectToHardware(int runningState)
        {
            HardwareConnectionStateInternal = ConnectionState.Connected;
            InitHardwareTree(true);
        }

        protected virtual void DisconnectFromHardware()
        {
            platformAccess = null;
            DownloadManagerInternal = null;
            HardwareConnectionStateInternal = ConnectionState.Disconnected;
            InitHardwareTree(false);
        }

        protected virtual object GetPlatformInformationInternal(PlatformInformation information) => null;

        protected virtual bool HasPlatformInformationInternal(PlatformInformation information) => false;

        protected IHardwareNode FindHardwareNode(IEnumerable<IHardwareNode> nodes, Func<IHardwareNode, bool> match)
        {
            return HardwareTree.Flatten(nodes).FirstOrDefault(match);
        }

        /// <summary>The board's IO sub-items as IO platforms.</summary>
        protected IEnumerable<IOPlatform> GetIOPlatforms()
        {
            return platformAccess?.SubItems.Select(item => new IOPlatform(item.BoardName)) ?? Enumerable.Empty<IOPlatform>();
        }

        protected void DestroyIOPlatforms()
        {
            ioPlatforms.ForEach(x => x.Dispose());
            ioPlatforms.Clear();
        }

        protected IClibPlatformInfo GetClibPlatformInfo() => RegisterInfo;

        protected bool StopRtpInternal(LoadOption option, bool synchronous, Func<IPlatformObject, object, bool> validate,
            Action<IPlatformObject, object> beforeStop, Action<IPlatformObject, object> afterStop)
        {
            if (!validate(this, option))
            {
                return false;
            }
            beforeStop(this, option);
            bool result = DownloadManager().StopRtp(platformAccess, clibAccessMgmt.DriverHandle);
            afterStop(this, option);
            UpdateProperties(BoardProperties);
            return result;
        }

        protected void DownloadManager_DownloadProgressed(object sender, RtaLoadProgressEventArgs e)
        {
            LoadProgress = e.Percent;
        }

        private IPNGDownloadManager DownloadManager() => DownloadManagerInternal ??= NewDownloadManager();

        private IPNGLoader InitializedLoader()
        {
            IPNGLoader loader = DownloadManager().Loader;
            loader.InitLoader(clibAccessMgmt.DriverHandle, () => platformAccess.ClibAccess);
            return loader;
        }
    }
}
