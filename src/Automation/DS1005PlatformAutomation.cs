/*
 * Exposes a wrapped DS1005 platform object to COM automation clients through explicit
 * implementations of IPmDS1005Platform, with an AutoDispatch class interface and IPmDS1005Platform
 * as the default COM interface. Every explicit member follows one pattern: if m_STAInvoker reports
 * InvokeRequired, it hands a delegate that calls the same interface member back to the invoker;
 * otherwise it runs the real member inside an AutomationFlag(true) scope. The real members are
 * either inherited from BasePlatformNGAutomation or are the public members at the end of the
 * class, several of which throw NotSupportedException. The constructor builds board-details,
 * memory-info and inventory child objects from the wrapped platform, the getters hand them out,
 * and Dispose releases them before the base class disposes itself.
 */
using System;
using System.Linq;
using torneTec.PlatformManagement.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.Platforms.Automation
{
    /// <summary>
    /// Wrapper class for specific automation DS1005 platform extensions.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmDS1005Platform))]
    public sealed class DS1005PlatformAutomation : BasePlatformNGAutomation, IPmDS1005Platform
    {
        /// <summary>
        /// The STA invoker is used to make sure we run in a STA always.
        /// </summary>
        private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

        /// <summary>
        /// Sets the pattern that every later explicit member repeats. Because it is an explicit
        /// interface implementation, it can only be reached through an IPmDS1005Platform reference,
        /// which is how COM clients call it.
        /// </summary>
        string IPmDS1005Platform.NetClient
        {
            get
            {
                // The invoker decides whether the current thread may run the member directly. If
                // it may not, the work is routed through m_STAInvoker instead of being executed on
                // the calling thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda casts this back to the interface and reads the same explicit
                    // property again, so the delegate re-enters this getter. The direct branch is
                    // reached only if InvokeRequired is false on the thread where Call runs the
                    // delegate; otherwise the call would be dispatched again.
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> staCall = () => ((IPmDS1005Platform)this).NetClient;
                    // Whatever Call returns from the delegate is returned unchanged as the
                    // property value.
                    return m_STAInvoker.Call(staCall);
                }

                // The flag is created only on the direct branch; a marshalled call gets its flag
                // when the delegate re-enters and takes this branch. Because of the using block,
                // the flag is disposed when the block exits, including when the inner member
                // throws.
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // The simple name binds to the class's own NetClient member, not to this
                    // explicit implementation, which is only reachable through an interface cast,
                    // so this does not recurse.
                    return NetClient;
                }
            }
        }

        /// <summary>
        /// Same dispatch pattern, here passing an InterfaceConnectionType value back through the
        /// invoker.
        /// </summary>
        InterfaceConnectionType IPmDS1005Platform.ConnectionType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<InterfaceConnectionType> staCall = () => ((IPmDS1005Platform)this).ConnectionType;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return ConnectionType;
                }
            }
        }

        /// <summary>
        /// Forwards to the public MemoryInfo property, so its ThrowIfNotAccessible check runs on
        /// whichever thread takes the direct branch.
        /// </summary>
        IPmDS1005MemoryInfo IPmDS1005Platform.MemoryInfo
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmDS1005MemoryInfo> staCall = () => ((IPmDS1005Platform)this).MemoryInfo;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return MemoryInfo;
                }
            }
        }

        /// <summary>
        /// The public GeneralSettings getter always throws NotSupportedException, so this member
        /// always ends in that exception. On the marshalled path, the exception is raised inside
        /// the delegate that the invoker runs.
        /// </summary>
        IPmDS1005GeneralSettings IPmDS1005Platform.GeneralSettings
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmDS1005GeneralSettings> staCall = () => ((IPmDS1005Platform)this).GeneralSettings;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return GeneralSettings;
                }
            }
        }

        /// <summary>
        /// Returns the DS1005BoardDetails instance built in the constructor, so repeated reads give
        /// the same object until Dispose clears the field.
        /// </summary>
        IPmDS1005BoardDetails IPmDS1005Platform.BoardDetails
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmDS1005BoardDetails> staCall = () => ((IPmDS1005Platform)this).BoardDetails;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return BoardDetails;
                }
            }
        }

        /// <summary>
        /// Like GeneralSettings, this forwards to a public getter that always throws
        /// NotSupportedException.
        /// </summary>
        IPmDS1005Assignment IPmDS1005Platform.Assignment
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmDS1005Assignment> staCall = () => ((IPmDS1005Platform)this).Assignment;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return Assignment;
                }
            }
        }

        /// <summary>
        /// Name, DisplayName and UniqueName all forward to members not declared in this class, so
        /// their values come from the base class.
        /// </summary>
        string IPmDS1005Platform.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> staCall = () => ((IPmDS1005Platform)this).Name;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return Name;
                }
            }
        }

        string IPmDS1005Platform.DisplayName
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> staCall = () => ((IPmDS1005Platform)this).DisplayName;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return DisplayName;
                }
            }
        }

        string IPmDS1005Platform.UniqueName
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<string> staCall = () => ((IPmDS1005Platform)this).UniqueName;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return UniqueName;
                }
            }

        }

        /// <summary>
        /// A bool result travels back through the generic STACallWrapper&lt;bool&gt; in the same
        /// way as reference results.
        /// </summary>
        bool IPmDS1005Platform.IsAssignable
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> staCall = () => ((IPmDS1005Platform)this).IsAssignable;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return IsAssignable;
                }
            }
        }

        /// <summary>
        /// Inside the class, the simple name ConnectionState finds the member before the enum type
        /// of the same name, so this returns the property value. Capabilities and MeasurementState
        /// below resolve the same way.
        /// </summary>
        ConnectionState IPmDS1005Platform.ConnectionState
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<ConnectionState> staCall = () => ((IPmDS1005Platform)this).ConnectionState;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return ConnectionState;
                }
            }
        }

        Capabilities IPmDS1005Platform.Capabilities
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<Capabilities> staCall = () => ((IPmDS1005Platform)this).Capabilities;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return Capabilities;
                }
            }
        }

        /// <summary>
        /// The interface names this member Type, and the direct branch reads the class member Type,
        /// not System.Type.
        /// </summary>
        PlatformType IPmDS1005Platform.Type
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<PlatformType> staCall = () => ((IPmDS1005Platform)this).Type;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return Type;
                }
            }
        }

        /// <summary>
        /// CalibrationState and ProposedCalibrationState are separate values, and each is read
        /// through its own dispatch.
        /// </summary>
        PlatformCalibrationState IPmDS1005Platform.CalibrationState
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<PlatformCalibrationState> staCall = () => ((IPmDS1005Platform)this).CalibrationState;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return CalibrationState;
                }
            }
        }

        PlatformProposedCalibrationState IPmDS1005Platform.ProposedCalibrationState
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<PlatformProposedCalibrationState> staCall = () => ((IPmDS1005Platform)this).ProposedCalibrationState;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return ProposedCalibrationState;
                }
            }
        }

        /// <summary>
        /// Forwards to the public InventoryInformation property declared below, which checks
        /// accessibility and then returns the child object built in the constructor.
        /// </summary>
        IPmInventoryInformation IPmDS1005Platform.InventoryInformation
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmInventoryInformation> staCall = () => ((IPmDS1005Platform)this).InventoryInformation;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // Here InventoryInformation is in an expression, so it is the property. In the
                    // constructor's new expression, the same name is the InventoryInformation
                    // class.
                    return InventoryInformation;
                }
            }
        }

        /// <summary>
        /// Same dispatch pattern for the IOPlatforms collection, which is served by a member
        /// outside this class.
        /// </summary>
        IPmIOPlatforms IPmDS1005Platform.IOPlatforms
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmIOPlatforms> staCall = () => ((IPmDS1005Platform)this).IOPlatforms;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return IOPlatforms;
                }
            }
        }

        /// <summary>
        /// Same dispatch pattern for the current measurement state, read from the inherited member.
        /// </summary>
        MeasurementState IPmDS1005Platform.MeasurementState
        {
            get
            {

                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<MeasurementState> staCall = () => ((IPmDS1005Platform)this).MeasurementState;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return MeasurementState;
                }

            }
        }

        /// <summary>
        /// Same dispatch pattern for the real-time application object, read from the inherited
        /// member.
        /// </summary>
        IPmRealTimeApplication IPmDS1005Platform.RealTimeApplication
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmRealTimeApplication> staCall = () => ((IPmDS1005Platform)this).RealTimeApplication;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return RealTimeApplication;
                }
            }
        }

        /// <summary>
        /// Typed as object in the interface, so the invoker is used with
        /// STACallWrapper&lt;object&gt; and the value is returned without conversion.
        /// </summary>
        object IPmDS1005Platform.VariableDescriptions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<object> staCall = () => ((IPmDS1005Platform)this).VariableDescriptions;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return VariableDescriptions;
                }
            }
        }

        /// <summary>
        /// Same object-typed dispatch as VariableDescriptions, for the active description.
        /// </summary>
        object IPmDS1005Platform.ActiveVariableDescription
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    torneTec.Common.Automation.STAInvoker.STACallWrapper<object> staCall = () => ((IPmDS1005Platform)this).ActiveVariableDescription;
                    return m_STAInvoker.Call(staCall);
                }

                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    return ActiveVariableDescription;
                }
            }
        }

        /// <summary>
        /// Forwards to the public CanStartOnlineCalibration, which throws NotSupportedException
        /// instead of returning false. Callers therefore cannot use it as a capability probe on
        /// DS1005.
        /// </summary>
        bool IPmDS1005Platform.CanStartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> staCall = () => ((IPmDS1005Platform)this).CanStartOnlineCalibration();
                // The explicit <bool> type argument names the same type that would otherwise be
                // inferred from staCall.
                return m_STAInvoker.Call<bool>(staCall);
            }

            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                return CanStartOnlineCalibration();
            }
        }

        /// <summary>
        /// Also forwards to a method that always throws, so it never yields true or false.
        /// </summary>
        bool IPmDS1005Platform.CanStopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> staCall = () => ((IPmDS1005Platform)this).CanStopOnlineCalibration();
                return m_STAInvoker.Call<bool>(staCall);
            }

            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                return CanStopOnlineCalibration();
            }
        }

        /// <summary>
        /// Void members use STACallWrapperVoid and need an else branch, because with no return
        /// statement the direct path must not also run after dispatching.
        /// </summary>
        void IPmDS1005Platform.StartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).StartOnlineCalibration();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    StartOnlineCalibration();
                }
            }
        }

        /// <summary>
        /// Forwards to the public StopOnlineCalibration, which always throws NotSupportedException.
        /// </summary>
        void IPmDS1005Platform.StopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).StopOnlineCalibration();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    StopOnlineCalibration();
                }
            }
        }

        /// <summary>
        /// The path is passed as an argument to Call, not captured, and the lambda's path parameter
        /// carries it back into this member on re-entry.
        /// </summary>
        void IPmDS1005Platform.LoadRealtimeApplication(string ApplicationFullPath)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string> staCall = path => ((IPmDS1005Platform)this).LoadRealtimeApplication(path);
                m_STAInvoker.Call<string>(staCall, ApplicationFullPath);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    // The base qualifier binds to BasePlatformNGAutomation's
                    // LoadRealtimeApplication, even if a member with the same name and signature
                    // is later added to this class.
                    base.LoadRealtimeApplication(ApplicationFullPath);
                }
            }
        }

        /// <summary>
        /// Unlike the base-qualified members, this uses an unqualified StopRTP, which resolves to
        /// whatever accessible StopRTP the class has, inherited or declared.
        /// </summary>
        void IPmDS1005Platform.StopRTP()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).StopRTP();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    StopRTP();
                }
            }
        }

        /// <summary>
        /// Forwards to the public CanStartMeasurement, which throws NotSupportedException.
        /// CanStopMeasurement, StartMeasurement and StopMeasurement below behave the same way.
        /// </summary>
        bool IPmDS1005Platform.CanStartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> staCall = () => ((IPmDS1005Platform)this).CanStartMeasurement();
                return m_STAInvoker.Call<bool>(staCall);
            }

            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                return CanStartMeasurement();
            }
        }


        bool IPmDS1005Platform.CanStopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapper<bool> staCall = () => ((IPmDS1005Platform)this).CanStopMeasurement();
                return m_STAInvoker.Call<bool>(staCall);
            }

            using (new torneTec.Common.Automation.AutomationFlag(true))
            {
                return CanStopMeasurement();
            }
        }

        /// <summary>
        /// The void measurement members dispatch through the invoker like the others, but their
        /// direct branch always ends in NotSupportedException.
        /// </summary>
        void IPmDS1005Platform.StartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).StartMeasurement();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    StartMeasurement();
                }
            }
        }

        void IPmDS1005Platform.StopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).StopMeasurement();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    StopMeasurement();
                }
            }
        }

        /// <summary>
        /// Connect and Disconnect call the base implementations explicitly, inside the automation
        /// flag scope.
        /// </summary>
        void IPmDS1005Platform.Connect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).Connect();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    base.Connect();
                }
            }
        }

        void IPmDS1005Platform.Disconnect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).Disconnect();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    base.Disconnect();
                }
            }
        }

        /// <summary>
        /// Unqualified, so it binds to the accessible ClearCompleteFlash inherited by this class.
        /// </summary>
        void IPmDS1005Platform.ClearCompleteFlash()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).ClearCompleteFlash();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    ClearCompleteFlash();
                }
            }
        }

        /// <summary>
        /// Same argument-passing pattern as LoadRealtimeApplication, calling the base
        /// implementation that writes the application to flash.
        /// </summary>
        void IPmDS1005Platform.LoadRealTimeApplicationToFlash(string ApplicationFullPath)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid<string> staCall = path => ((IPmDS1005Platform)this).LoadRealTimeApplicationToFlash(path);
                m_STAInvoker.Call<string>(staCall, ApplicationFullPath);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    base.LoadRealTimeApplicationToFlash(ApplicationFullPath);
                }
            }
        }

        /// <summary>
        /// The flash, flight-recorder and nonvolatile clearing members below all call their base
        /// implementations directly on the STA-permitted path.
        /// </summary>
        void IPmDS1005Platform.ClearFlashApplicationMemory()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).ClearFlashApplicationMemory();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    base.ClearFlashApplicationMemory();
                }
            }
        }

        void IPmDS1005Platform.ClearFlightRecorderMemory()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).ClearFlightRecorderMemory();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    base.ClearFlightRecorderMemory();
                }
            }
        }

        void IPmDS1005Platform.ClearNonvolatileData()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).ClearNonvolatileData();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    base.ClearNonvolatileData();
                }
            }
        }

        /// <summary>
        /// Same pattern: a void dispatch that ends in the base UploadFlightRecorderData.
        /// </summary>
        void IPmDS1005Platform.UploadFlightRecorderData()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                torneTec.Common.Automation.STAInvoker.STACallWrapperVoid staCall = () => ((IPmDS1005Platform)this).UploadFlightRecorderData();
                m_STAInvoker.Call(staCall);
            }
            else
            {
                using (new torneTec.Common.Automation.AutomationFlag(true))
                {
                    base.UploadFlightRecorderData();
                }
            }
        }

        /// <summary>
        /// These child objects are created once per instance in the constructor, handed out by the
        /// public getters, and disposed and set to null in Dispose.
        /// </summary>
        DS1005BoardDetails boardDetails;
        DS1005MemoryInfo memoryInfo;
        InventoryInformation inventoryInformation;
        
        /// <summary>
        /// initializes the object with a platform object from the implementation layer
        /// </summary>
        /// <param name="ds1005Platform">The platform object to wrap</param>
        public DS1005PlatformAutomation(IPlatformObject ds1005Platform)
            : base(ds1005Platform)
        {
            // The base constructor has already run with the same ds1005Platform, so each child
            // wraps the same platform object the base holds.
            boardDetails = new DS1005BoardDetails(ds1005Platform);
            memoryInfo = new DS1005MemoryInfo(ds1005Platform);
            // In a new expression, InventoryInformation names the class, not the property of the
            // same name declared below.
            inventoryInformation = new InventoryInformation(ds1005Platform);
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the whole object
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // Children are released only on an explicit dispose and only while the base does not
            // yet report Disposed, so a second Dispose(true) leaves them alone.
            if (disposing && !base.Disposed)
            {
                if (boardDetails != null)
                    boardDetails.Dispose();
                // Setting each field to null after disposing it means a later dispose pass skips
                // it, because of the null checks.
                boardDetails = null;

                if (memoryInfo != null)
                    memoryInfo.Dispose();
                memoryInfo = null;

                if (inventoryInformation != null)
                    inventoryInformation.Dispose();
                inventoryInformation = null;
            }

            // Called on every path, after the children are released, so the base class does its
            // own disposal last.
            base.Dispose(disposing);
        }

        #endregion

        #region IPmDS1005Platform Members

        /// <summary>
        /// Gets the inventory information of the DS1005 platform
        /// </summary>
        public IPmInventoryInformation InventoryInformation
        {
            get
            {
                // The accessibility check runs before the stored child is returned, so an
                // inaccessible wrapper throws instead of handing out the object.
                this.ThrowIfNotAccessible();
                return this.inventoryInformation;
            }
        }

        /// <summary>
        /// Gets the information about memory on the DS1005 platform
        /// </summary>
        public IPmDS1005MemoryInfo MemoryInfo
        {
            get
            {
                this.ThrowIfNotAccessible();
                // Returns the same DS1005MemoryInfo instance on every call while the wrapper is
                // accessible.
                return memoryInfo;
            }
        }

        /// <summary>
        /// Gets the information about the DS1005 board
        /// </summary>
        public IPmDS1005BoardDetails BoardDetails
        {
            get
            {
                this.ThrowIfNotAccessible();
                // Returns the board-details child created in the constructor, after the same
                // accessibility check.
                return this.boardDetails;
            }
        }

        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public IPmDS1005Assignment Assignment
        {
            get
            {
                // Throws on every read without checking accessibility, so even a disposed wrapper
                // reports NotSupportedException here.
                throw new NotSupportedException();
            }
        }


        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public IPmDS1005GeneralSettings GeneralSettings
        {
            get
            {
                
                // GeneralSettings has no backing object and always throws.
                throw new NotSupportedException();
            }
        }

        
        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public bool CanStartMeasurement()
        {
           
            // The remaining measurement and online-calibration members all throw unconditionally,
            // and their interface counterparts above forward to them.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public bool CanStartOnlineCalibration()
        {

            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public bool CanStopMeasurement()
        {
           
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public bool CanStopOnlineCalibration()
        {
            
            throw new NotSupportedException();
        }


        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public void StartMeasurement()
        {
           
            throw new NotSupportedException();
        }


        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public void StartOnlineCalibration()
        {
          
            // Throws before any platform state is touched, so a failed call leaves the platform
            // unchanged.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public void StopMeasurement()
        {
          
            throw new NotSupportedException();
        }


        /// <summary>
        /// Not implemented in DS1005 Plattform
        /// </summary>
        public void StopOnlineCalibration()
        {
            
            throw new NotSupportedException();
        }

        #endregion
    }
}
