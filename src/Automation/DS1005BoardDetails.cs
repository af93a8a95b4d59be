using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using PMInterface = torneTec.InterfaceDefinitions.PlatformManagement.IPlatformObject;

namespace torneTec.PlatformManagement.Platforms.Automation
{
	/// <summary>Interface for obtaining information on DS1005's board details.</summary>
	/// <remarks>
	/// This interface allows to access the temperature information and the port address of CLP and 
	/// additional information for DS1005.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComDefaultInterface(typeof(IPmDS1005BoardDetails))]
	[ComVisible(true)]
	public class DS1005BoardDetails : BaseBoardDetails, IPmDS1005BoardDetails
	{
		/// <summary>
		/// One invoker per instance; each getter asks it whether the call has to be rerun through
		/// it before reading anything.
		/// </summary>
		private STAInvoker m_STAInvoker = new STAInvoker();

		#region Constructors

		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="platform">A PMIntf platform node.</param>
		public DS1005BoardDetails(PMInterface platform)
			: base(platform)
		{
		}

		#endregion

		#region IPmDS1005BoardDetails Members

		/// <summary>
		/// All explicit members here share one pattern: marshal through the invoker if required,
		/// otherwise read the public property while an AutomationFlag is held.
		/// </summary>
		double IPmDS1005BoardDetails.ProcessorTemperature
		{
			get
			{
				// The lambda casts back to the interface so the marshaled call reenters this same
				// member, passes the check again and takes the flag there. Calling the public
				// property directly would read it without the flag.
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IPmDS1005BoardDetails)this).ProcessorTemperature));
				// The using block keeps the flag only for the duration of the public getter and
				// disposes it even when that getter throws.
				using (new AutomationFlag(true))
				{
					return ProcessorTemperature;
				}
			}
		}

		/// <summary>
		/// Gets the PCI address of the CLP board in decimal format.
		/// Determines the location of the CLP board in the PC system.
		/// Specifies the address table used to decode a device specific address.
		/// </summary>
		/// <returns>PCI address of the CLP board in decimal format.</returns>
		int IPmDS1005BoardDetails.PortAddress
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1005BoardDetails)this).PortAddress));
				}
				using (new AutomationFlag(true))
				{
					return PortAddress;
				}
			}
		}

		string IPmDS1005BoardDetails.ProcessorType
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1005BoardDetails)this).ProcessorType));
				using (new AutomationFlag(true))
				{
					return ProcessorType;
				}
			}
		}

		ProcessorState IPmDS1005BoardDetails.ProcessorState
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<ProcessorState>(new STAInvoker.STACallWrapper<ProcessorState>(() => ((IPmDS1005BoardDetails)this).ProcessorState));
				using (new AutomationFlag(true))
				{
					return ProcessorState;
				}
			}
		}

		double IPmDS1005BoardDetails.ProcessorFrequency
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IPmDS1005BoardDetails)this).ProcessorFrequency));
				using (new AutomationFlag(true))
				{
					return ProcessorFrequency;
				}
			}
		}

		int IPmDS1005BoardDetails.SerialNumber
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1005BoardDetails)this).SerialNumber));
				using (new AutomationFlag(true))
				{
					return SerialNumber;
				}
			}
		}

		string IPmDS1005BoardDetails.BoardVersion
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1005BoardDetails)this).BoardVersion));
				using (new AutomationFlag(true))
				{
					return BoardVersion;
				}
			}
		}

		double IPmDS1005BoardDetails.BusFrequency
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IPmDS1005BoardDetails)this).BusFrequency));
				using (new AutomationFlag(true))
				{
					return BusFrequency;
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the processor temperature in degrees Celsius.
		/// </summary>
		/// <returns>Processor temperature in degrees Celsius.</returns>
		public double ProcessorTemperature
		{
			get
			{
				// Runs before the processor node is fetched, so the node is never queried when
				// this check throws.
				ThrowIfNotAccessible();

				torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces.IHardwareNode proc = this.GetProcessorNode();
				torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces.IHardwareProperty prop = proc.GetProperty("ProcessorTemperature");
				return Convert.ToDouble(prop.Value);
			}
		}

		#endregion
	}

}
