/*
 * Represents a DS1005 board inside the platform-management framework by overriding base-class
 * hooks for connecting, building the hardware tree, answering information queries, menu commands,
 * flash handling and multiprocessing membership. Create and ConnectToHardware add the results of
 * GetIOPlatforms to the inherited ioPlatforms list. Register and ConnectToHardware run DS230x
 * board detection, and DisconnectFromHardware and Dispose destroy the IO platforms again. Most
 * board-level work starts by finding the first hardware node of type "ProcessorBoard" and calling
 * its CLIB access source. The multiprocessing members create the download manager on first use
 * through NewDownloadManager and share it through DownloadManagerInternal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System.IO;
using torneTec.Common.MessageHandler;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.BuiltInExtensions.Instrumentation;
using torneTec.PlatformManagement.BuiltInExtensions.Timer;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.Automation;
using torneTec.PlatformManagement.Platforms.Automation;
using torneTec.PlatformManagement.PlatformObjects.Spw;
using torneTec.PlatformManagement.Platforms.Messages1005.Messages;
using torneTec.PlatformManagement.PlatformObjects.DownloadManager;
using torneTec.PlatformManagement.PlatformObjects.HardwareNodes;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;
using torneTec.PlatformManagement.PlatformObjects.MultiProcessing;
using torneTec.PlatformManagement.Platforms.Properties;
using torneTec.PlatformManagement.PlatformObjects.Utils;
using torneTec.PlatformManagement.Utils.DetectionPatcher;
using torneTec.PlatformManagement.PlatformObjects.Messages;
using torneTec.PlatformManagement.Platforms.Messages1005.MultiProcessingMessages;

namespace torneTec.PlatformManagement.Platforms
{
    ///<summary>
    ///Describes a DS1005 platform.
    ///</summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces.IRTApplicationSupportingPlatform))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class DS1005Platform : PhsBasePlatformNG, IIOBoardSupportingPlatform, IFlashSupportingPlatform, IMultiprocessorMember
    {
        /// <summary>
        /// Facade handed out by NewAutomationFacade. It is built lazily there, replaced by a new
        /// one after a successful Create, and disposed and set to null in Dispose.
        /// </summary>
        private DS1005PlatformAutomation automationFacade;
        /// <summary>
        /// Backing field for IsMpMember. It is false until the property setter changes it.
        /// </summary>
        private bool isMpMember = false;
        /// <summary>
        /// Backing field for ProcessorName. It starts empty and is returned both by the
        /// ProcessorName information query and as the "ProcessorName" board property.
        /// </summary>
        private string processorName = String.Empty;

        /// <summary>
        /// Public parameterless constructor, which COM creation of this ComVisible class requires.
        /// The base receives null creation info and a null platform name.
        /// </summary>
        public DS1005Platform()
            : base(null, null)
        {
        }

        public DS1005Platform(IPlatformCreationInfo creationInfo, string platformName)
            : base(creationInfo, platformName)
        {
        }

        protected override void InitHardwareTree(bool connected)
        {
            base.InitHardwareTree(connected);
        }

        /// <summary>
        /// Repeated calls return the same instance; a new facade is built only while the field is
        /// null.
        /// </summary>
        protected override object NewAutomationFacade()
        {
            if (automationFacade == null)
            {
                automationFacade = new DS1005PlatformAutomation(this);
            }

            return automationFacade;
        }

        /// <summary>
        /// Property names the base class exposes for this board. "ProcessorName" must match the
        /// name that the ProcessorName setter passes to UpdateProperties, otherwise that update
        /// refers to an unknown property.
        /// </summary>
        protected override IEnumerable<string> BoardProperties
        {
            get
            {
                return new string[]
                {
                    "BusFrequency",
                    "ProcessorType",
                    "ProcessorFrequency",
                    "ProcessorState",
                    "ProcessorTemperature",
                    "FlashEPROMSize",
                    "GlobalRAMSize",
                    "L2CacheSize",
                    "VcmModuleVersion",
                    "ProcessorName",
                    "ApplicationName",
                    "ApplicationFullPath",
                    "ApplicationBuildDate"
                };
            }
        }

        /// <summary>
        /// The builder parses the same PlatformNodes resource text that the PlatformNodes property
        /// returns, so both describe one node layout.
        /// </summary>
        protected override PlatformNodesBuilder NewPlatformNodesBuilder()
        {
            return new PlatformNodesBuilder(this, FeatureManager, XmlParserInternal, Resources.PlatformNodes);
        }

        public override string PlatformNodes
        {
            get { return Resources.PlatformNodes; }
        }

        protected override double VerficationTimespan
        {
            get
            {
                return 2500;
            }
        }


        protected override void DisconnectFromHardware()
        {
            DestroyIOPlatforms();
            base.DisconnectFromHardware();
        }

        /// <summary>
        /// The base connection runs first. The IO platforms found afterwards are appended to
        /// ioPlatforms, and then DS230x detection runs against the connected platform.
        /// </summary>
        protected override void ConnectToHardware(int runningState)
        {
            base.ConnectToHardware(runningState);

            ioPlatforms.AddRange(GetIOPlatforms());

            // The using block disposes the detection object even when DetectDs230xBoards throws.
            using (DS230xDetection detection = new DS230xDetection(MessageWrapper,
                                                                   FeatureManager,
                                                                   null /* No Seeker available at this point */))
            {
                // Check which DS230x boards are installed, log DS230x version mismatch messages
                detection.DetectDs230xBoards(this);
            }
        }

        /// <summary>
        /// Answers the information kinds that HasPlatformInformationInternal reports as supported
        /// and passes every other kind to the base. The result stays null when a branch finds
        /// nothing to return.
        /// </summary>
        protected override object GetPlatformInformationInternal(PlatformInformation poInformation)
        {
            object result = null;

            switch (poInformation)
            {
                case PlatformInformation.NodeState:
                    // The node counts as disconnected if either the plug state or the hardware
                    // connection says so. Only when both are up is it operational.
                    if (PlugStateInternal == PlugState.Unplugged ||
                        HardwareConnectionStateInternal == ConnectionState.Disconnected)
                    {
                        result = NodeStates.Disconnected;
                    }
                    else
                    {
                        result = NodeStates.Operational;
                    }
                    break;
                // An answer from the instrument extension wins only when it is a string other than
                // "blank". Non-string results and "blank" fall through to the processor-state
                // mapping below.
                case PlatformInformation.ProcessorTemperature:
                    if (AssociatedExtension != null)
                    {
                        object extensionResult = ((IPlatformInformation)AssociatedExtension).GetPlatformInformation(poInformation);

                        // Example: "Blank" matches the ignore-case comparison and falls through,
                        // while "61.5" is returned at once; a boxed double is not a string and
                        // also falls through.
                        if (extensionResult is string resultString)
                        {
                            if (!resultString.Equals("blank", StringComparison.InvariantCultureIgnoreCase))
                            {
                                return extensionResult;
                            }
                        }
                    }

                    // If no instrument extension is available, we return the state
                    if (ProcessorStateInternal == ProcessorState.Overheated)
                    {
                        result = NodeStates.AlarmOverheat;
                    }
                    else if (ProcessorStateInternal == ProcessorState.Probehead_error)
                    {
                        result = NodeStates.AlarmProbeheadError;
                    }
                    else if (ProcessorStateInternal == ProcessorState.Bus_error ||
                             ProcessorStateInternal == ProcessorState.OS_error)
                    {
                        // Bus and OS errors share the generic alarm state. Any processor state not
                        // tested here, including unknown ones, maps to Normal.
                        result = NodeStates.AlarmError;
                    }
                    else
                    {
                        result = NodeStates.Normal;
                    }
                    break;
                case PlatformInformation.PlatformType:
                    result = Resources.PlatformTypeString;
                    break;
                case PlatformInformation.NeighborInformation:
                    // Takes the first node whose HardwareType is "ProcessorBoard". With none, the
                    // null fails the cast below and the result stays null.
                    IHardwareNode processorBoard = HardwareTreeInternal.FindNodes(
                        x => x.HardwareType == "ProcessorBoard")
                        .FirstOrDefault();

                    var castedProcessorBoard = processorBoard as
                        AdvancedHardwareNode<IClibPlatformAccess>;
                    // A processor board that is not CLIB-backed leaves the result null instead of
                    // raising an error.
                    if (castedProcessorBoard != null)
                    {
                        // If the CLIB board not contains gigalink module this message is submiting 
                        // and this function will be terminated
                        if (!(bool)castedProcessorBoard.Source.GetBoardProperty("HasGigalinkModule"))
                        {
                            // The message is both submitted to the message wrapper and carried by
                            // the thrown exception, so it reaches the log and also ends the query
                            // for the caller.
                            var msg = NewMessageWithModuleName(new NoGigalinkModule(PoName), PoName);
                            MessageWrapper.Submit(msg);
                            throw new PlatformMessageException(msg);
                        }
                        
                        result = castedProcessorBoard.Source.GetGigalinkNeighbors();
                    }
                    break;
                case PlatformInformation.ProcessorName:
                    result = ProcessorName;
                    break;
                default:
                    result = base.GetPlatformInformationInternal(poInformation);
                    break;
            }

            return result;
        }

        /// <summary>
        /// This case list must match the cases GetPlatformInformationInternal handles itself. A
        /// kind added there needs a case here too, or callers will not see it as supported.
        /// </summary>
        protected override bool HasPlatformInformationInternal(PlatformInformation poInformation)
        {
            bool result = false;

            switch (poInformation)
            {
                case PlatformInformation.NodeState:
                case PlatformInformation.ProcessorTemperature:
                case PlatformInformation.PlatformType:
                case PlatformInformation.ProcessorName:
                case PlatformInformation.NeighborInformation:
                    result = true;
                    break;

                default:
                    result = base.HasPlatformInformationInternal(poInformation);
                    break;
            }

            return result;
        }

        protected override PlatformType PlatformTypeInternal
        {
            get { return PlatformType.Ds1005; }
        }

        /// <summary>
        /// int.Parse throws a FormatException if the DS_SUBMODUL resource is not an integer string.
        /// </summary>
        protected override int GetSubModuleNumber()
        {
            return int.Parse(Resources.DS_SUBMODUL);
        }

        protected override string DisplayNameInternal
        {
            // Example: a platform named "Rack1" whose type string is "T" displays as "Rack1 [T]".
            get { return PlatformNameInternal + " [" + Resources.PlatformTypeString + "]"; }
        }


        /// <summary>
        /// Only a successful base Create builds the automation facade and fills ioPlatforms. On
        /// failure both are left untouched and false is returned.
        /// </summary>
        public override bool Create(object featureManager, object configuration)
        {
            bool result = base.Create(featureManager, configuration);
            if (result)
            {
                automationFacade = new DS1005PlatformAutomation(this);
                ioPlatforms.AddRange(GetIOPlatforms());
            }

            return result;
        }

        /// <summary>
        /// Detection runs only if some IO platform's BoardType starts with "ds230" after ToLower,
        /// so "DS2302" matches. Null or empty board types are filtered out before ToLower is called
        /// on them.
        /// </summary>
        public override void Register(IPlatformRegisterInfo registerInfo)
        {
            base.Register(registerInfo);

            // Check for DS230X boards in the IO tree
            if (ioPlatforms.Any(x => !string.IsNullOrEmpty(x.BoardType) &&
                                x.BoardType.ToLower().StartsWith("ds230")))
            {
                using (DS230xDetection detection = new DS230xDetection(MessageWrapper,
                                                                       FeatureManager,
                                                                       null /* No Seeker available at this point */))
                {
                    detection.DetectDs230xBoards(this /* Pass this to detect version deviations via the Spw feature */);
                }
            }
        }


        /// <summary>
        /// Each read returns a new sorter delegate that wraps NodeSorter.
        /// </summary>
        public override ChildNodesSort<IPlatformNode> ChildNodesSorter
        {
            get
            {
                return new ChildNodesSort<IPlatformNode>(NodeSorter);
            }
        }

        /// <summary>
        /// Sorts a copy, so the caller's children sequence keeps its order. List.Sort is not
        /// stable, so nodes the comparer treats as equal may swap places.
        /// </summary>
        private IEnumerable<IPlatformNode> NodeSorter(IPlatformNode parent, IEnumerable<IPlatformNode> children)
        {
            List<IPlatformNode> newChildren = new List<IPlatformNode>(children);

            newChildren.Sort(new PlatformNodeComparer());

            return newChildren;
        }

        /// <summary>
        /// The lookup depends on FeatureManager implementing IObjectFactory. The loader is created
        /// by its qualified type name for this board index.
        /// </summary>
        protected override IPNGLoader CreateLoaderWrapper()
        {
            IObjectFactory factory = FeatureManager as IObjectFactory;
            return factory.CreateFromQualifiedName<IPNGLoader>(ObjectFactoryTypeNames.DS1005Loader, false, BoardIndexInternal);
        }

        public override IRealTimeApplication LoadRTApplication(string applicationFullPath, LoadOption options)
        {
            return base.LoadRTApplication(applicationFullPath, options);
        }

        public override IRealTimeApplications RTApplications
        {
            get
            {
                return base.RTApplications;
            }
            set
            {
                base.RTApplications = value;
            }
        }

        /// <summary>
        /// Works only when the source is a hardware node; any other source returns null without
        /// reaching the base. Command 6 clears the flash through the FlashManagementProvider
        /// feature if one exists and returns null. Every other id is handled by the base.
        /// </summary>
        public override object InvokeMenuCommand(object source, int commandId)
        {
            object result = null;
            IHardwareNode node = source as IHardwareNode;
            if (node != null)
            {
                switch (commandId)
                {
                    case 6:
                        {
                            IFlashManagementProvider flashProvider = this.FeatureManager.GetFeature("FlashManagementProvider")
                                as IFlashManagementProvider;

                            if (flashProvider != null)
                            {
                                flashProvider.ClearFlash(this);
                            }
                            break;
                        }
                    default:
                        result = base.InvokeMenuCommand(source, commandId);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// For hardware-node sources, command 2 is always enabled and other ids defer to the base.
        /// Non-node sources always get false.
        /// </summary>
        public override bool GetMenuItemEnabled(object source, int commandId)
        {
            bool result = false;
            IHardwareNode node = source as IHardwareNode;
            if (node != null)
            {
                switch (commandId)
                {
                    case 2:
                    {
                        result = true;
                        break;
                    }
                    default:
                    {
                        result = base.GetMenuItemEnabled(source, commandId);
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Managed cleanup of the IO platforms and the facade runs only when disposing is true. The
        /// base Dispose runs in both cases, after that cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestroyIOPlatforms();
                if (automationFacade != null)
                {
                    automationFacade.Dispose();
                    automationFacade = null;
                }
            }

            base.Dispose(disposing);
           
        }

        #region members from IIoBoardSupportingPlatform


        /// <summary>
        /// Cast is deferred, so each enumeration reflects the current contents of ioPlatforms. An
        /// element that is not an IIOBoard throws InvalidCastException when it is reached.
        /// </summary>
        public IEnumerable<IIOBoard> IOBoards
        {
            get 
            { 
                 return ioPlatforms.Cast<IIOBoard>();
            }
        }

        #endregion


        #region members from IFlashSupportingPlatform


        /// <summary>
        /// A fixed combination of four flash options, independent of the board state.
        /// </summary>
        public FlashOption Options
        {
            get { return FlashOption.VersionMismatch | FlashOption.ClearFlashEeprom | FlashOption.ClearRuntimeDB | FlashOption.ImplicitDownload; }
        }
        #endregion

        /// <summary>
        /// Opens CLIB access with full rights and then creates the loader. If either step yields
        /// null, no download manager is built and null is returned. The driver handle is passed
        /// along so the manager uses the same CLIB driver session.
        /// </summary>
        protected override IPNGDownloadManager NewDownloadManager()
        {
            IPNGDownloadManager result = null;

            IClibPlatformInfo clibPlatformInfo = GetClibPlatformInfo();
            IClibPlatformAccess clibDriver =
                clibAccessMgmt.CreatePlatformAccess(clibPlatformInfo,
                                                    true /* open with full access */);
            if (clibDriver != null)
            {
                // Create/register loader wrapper
                IPNGLoader loader = CreateLoaderWrapper();
                if (loader != null)
                {
                    result = new DS1005DownloadManager(loader, this, MessageWrapper, DownloadManager_DownloadProgressed,
                    clibDriver, clibAccessMgmt.DriverHandle);
                }
            }
            return result;
        }

        protected override void FinalizeClearFlashStep(
            IClibAccess clibAccess,
            IPNGLoader loader)
        {
            // Nothing to do for the DS1005. Command is immediately finished
            return;
        }

       
        #region Multiprocessing
        /// <summary>
        /// The setter stores the flag and then refreshes the multiprocessing property facade of the
        /// processor board so it reflects the new membership. This needs a CLIB-backed processor
        /// board node in the hardware tree.
        /// </summary>
        public bool IsMpMember { get => isMpMember; set        {
                isMpMember = value;
                var procBoard = HardwareTreeInternal.FindNodes(
                    x => x.HardwareType == "ProcessorBoard")
                    .FirstOrDefault();
                var castedProcBoard =
                    procBoard as
                    AdvancedHardwareNode<IClibPlatformAccess>;

                ((IPlatformFacade)castedProcBoard.GetPropertyFacade(PropertyFacadeType.Multiprocessing)).Refresh();
            } }

        /// <summary>
        /// The setter stores the name and asks the base to update the "ProcessorName" board
        /// property listed in BoardProperties.
        /// </summary>
        public string ProcessorName { get => processorName; set
            {
                processorName = value;
                var parameters = new List<string>();
                parameters.Add("ProcessorName");
                UpdateProperties(parameters);
            } }



        /// <summary>
        /// hardReset selects HardStopApp, otherwise NormalStopApp. Of the three callbacks passed to
        /// the base, the first always returns true and the other two do nothing.
        /// </summary>
        public bool StopRtp(bool hardReset, bool waitForCheckLoop)
        {
             return StopRtpInternal(hardReset ? LoadOption.HardStopApp : LoadOption.NormalStopApp, true,(affected, tag) =>
            {
                return true;
            }, (affected, tag) =>
            {
            },
            (affected, tag) =>
            {
            }
            );             
        }

        /// <summary>
        /// Creates the download manager on first use and stores it for later calls, then delegates
        /// the wait with the given timeout.
        /// </summary>
        public bool WaitForHardwareCheckLoop(int timeout)
        {
            if (DownloadManagerInternal == null)
            {
                 DownloadManagerInternal = NewDownloadManager();
            }
            return (DownloadManagerInternal as DS1005DownloadManager).WaitForHardwareCheckLoop(timeout);
        }

        /// <summary>
        /// Searches from the tree root for the processor board. A non-CLIB node or no node writes
        /// nothing. A ClibAccessException is turned into a submitted ClibError message carrying its
        /// DSP error code instead of reaching the caller.
        /// </summary>
        public void WriteOptionalCPUArray(IList<int> serialNumbers)
        {
            IHardwareNode procBoard = FindHardwareNode(new[] { HardwareTreeInternal.Root }, node => node.HardwareType == "ProcessorBoard");
            var castedProcBoard =
                procBoard as
                AdvancedHardwareNode<torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess.IClibPlatformAccess>;

            if (castedProcBoard != null)
            {
                try
                {
                    castedProcBoard.Source.WriteOptionalCPUArray(serialNumbers);
                }
                catch (ClibAccessException ex)
                {
                MessageWrapper.Submit(NewMessageWithModuleName(new ClibError(ex.DspErrorCode), OwnerPlatform.PoName));
                }
            }
        }

        /// <summary>
        /// Follows the same lookup and error handling as WriteOptionalCPUArray. Only the CLIB call
        /// differs.
        /// </summary>
        public void ClearOptionalCPUArray()
        {
            IHardwareNode procBoard = FindHardwareNode(new[] { HardwareTreeInternal.Root }, node => node.HardwareType == "ProcessorBoard");
            var castedProcBoard =
                procBoard as
                AdvancedHardwareNode<torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess.IClibPlatformAccess>;

            if (castedProcBoard != null)
            {
                try
                {
                    castedProcBoard.Source.ClearOptionalCPUArray();
                }
                catch (ClibAccessException ex)
                {
                    MessageWrapper.Submit(NewMessageWithModuleName(new ClibError(ex.DspErrorCode), OwnerPlatform.PoName));
                }
            }
        }



        public IRealTimeApplication LoadMPApplication(string applicationFullPath, LoadOption options)
        {
            return base.LoadMPApplication(applicationFullPath, options);
        }

        /// <summary>
        /// Like WaitForHardwareCheckLoop, this creates and stores the download manager on first use
        /// before asking it about the member application.
        /// </summary>
        public bool IsMemberApplicationTerminated()
        {
            if (DownloadManagerInternal == null)
            {
                DownloadManagerInternal = NewDownloadManager();
            }
            return (DownloadManagerInternal as DS1005DownloadManager).IsMemberApplicationTerminated();
        }

        #endregion

        /// <summary>
        /// Orders null nodes first, then all "Application" nodes, then the rest. Within each group,
        /// String.Compare sorts by DisplayText under the current culture. Example: application "B",
        /// device "A" and application "A" sort as application "A", application "B", device "A".
        /// </summary>
        internal sealed class PlatformNodeComparer : IComparer<IPlatformNode>
        {
            public int Compare(IPlatformNode x, IPlatformNode y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }
                else if (x == null)
                {
                    return -1;
                }
                else if (y == null)
                {
                    return 1;
                }

                if (x.Type == "Application")
                {
                    if (y.Type == "Application")
                    {
                        return String.Compare(x.DisplayText, y.DisplayText);
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (y.Type == "Application")
                {
                    return 1;
                }
                else
                {
                    return String.Compare(x.DisplayText, y.DisplayText);
                }
            }
        }
    }
}
