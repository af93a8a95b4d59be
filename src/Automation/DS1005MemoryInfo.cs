using System;
using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Platforms.Messages1005.Messages;
using PMInterface = torneTec.InterfaceDefinitions.PlatformManagement.IPlatformObject;
using System.Resources;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;
using System.Reflection;

namespace torneTec.PlatformManagement.Platforms.Automation
{
	/// <summary>
	/// Interface to access information about DS1005's memory details.
	/// </summary>
	/// <remarks>
	/// This interface allows to access information about:
	/// <list type="bullet">
	/// <item>Cache size</item>
	/// <item>Global memory size</item>
	/// <item>Onboard flash size</item>
	/// </list>
	/// </remarks>
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComDefaultInterface(typeof(IPmDS1005MemoryInfo))]
	[ComVisible(true)]
	public class DS1005MemoryInfo : BaseMemoryInfo, IPmDS1005MemoryInfo
	{
		/// <summary>
		/// Same per-instance invoker and marshal-or-flag pattern as in DS1005BoardDetails.
		/// </summary>
		private STAInvoker m_STAInvoker = new STAInvoker();

		#region Constructors

		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="platform">A PMIntf platform node.</param>
		public DS1005MemoryInfo(PMInterface platform)
			: base(platform)
		{
		}
		#endregion


		#region IPmDS1005MemoryInfo Members

		int IPmDS1005MemoryInfo.L2CacheSize
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1005MemoryInfo)this).L2CacheSize));
				using (new AutomationFlag(true))
				{
					return L2CacheSize;
				}
			}
		}

		/// <summary>
		/// GlobalRAMSize is forwarded from the base class unchanged; only the flash and cache sizes
		/// are converted here.
		/// </summary>
		int IPmDS1005MemoryInfo.GlobalRAMSize
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1005MemoryInfo)this).GlobalRAMSize));
				using (new AutomationFlag(true))
				{
					return GlobalRAMSize;
				}
			}
		}

		int IPmDS1005MemoryInfo.FlashEPROMSize
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1005MemoryInfo)this).FlashEPROMSize));
				using (new AutomationFlag(true))
				{
					return FlashEPROMSize;
				}
			}
		}

		#endregion

		/// <summary>Gets the size of the flash EPROM in bytes.</summary>
		/// <returns>Size of the flash EPROM in bytes.</returns>
		public int FlashEPROMSize
		{
			get
			{
				// Checked before the processor node is fetched, as in the other getters.
				ThrowIfNotAccessible();
                IHardwareNode proc = this.GetProcessorNode();
                IHardwareProperty prop = proc.GetProperty("FlashEPROMSize");
                // The property is in megabytes; 16 gives 16 * 1024 * 1024 = 16777216 bytes. Values
                // of 2048 or more give a product outside the int range.
                return (Convert.ToInt32(prop.Value) * 1024 * 1024);
			}
		}

		/// <summary>Gets the size of the L2 cache in bytes.</summary>
		/// <returns>Size of the L2 cache in bytes.</returns>
		public int L2CacheSize
		{
			get
			{
				ThrowIfNotAccessible();

				IHardwareNode proc = this.GetProcessorNode();
				IHardwareProperty prop = proc.GetProperty("L2CacheSize");
				// The property is in kilobytes; 512 gives 512 * 1024 = 524288 bytes. Values of
				// 2097152 or more give a product outside the int range.
				return (Convert.ToInt32(prop.Value) * 1024);
			}
		}
	}

}
