/*
 * Exposes the DS1005 registration settings over COM. Each explicit interface member first asks the
 * STAInvoker whether the call must be marshaled. If it must, the member re-invokes itself through
 * the invoker. Otherwise it opens an AutomationFlag scope and reads or writes the class or base
 * member. The ConnectionType and NetClient overrides read that flag. Once a Parent is set, an
 * automated write throws a COMException and any other write is ignored, so only a parentless
 * object stores new values. Type reports Platform1005.
 */
using System;
using torneTec.PlatformManagement.Platforms.Messages1005.Messages;
using System.Resources;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;

namespace torneTec.PlatformManagement.Platforms.Automation
{
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComDefaultInterface(typeof(IPmDS1005RegisterInfo))]
	[ComVisible(true)] // to enable COM interface via regasm/tlbexp
	public class DS1005RegisterInfo : RegisterInfoBase, IPmDS1005RegisterInfo
	{
		/// <summary>
		/// Per-instance invoker that every interface accessor consults before touching state.
		/// </summary>
		private STAInvoker m_STAInvoker = new STAInvoker();

		public DS1005RegisterInfo()
		{
		}
		#region IPmDS1005RegisterInfo Members

		string IPmDS1005RegisterInfo.ProcessorName
		{
			get
			{
				// When marshaling is needed, the same interface property is re-entered through the
				// invoker, so the flagged branch below runs on the invoker's side.
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1005RegisterInfo)this).ProcessorName));
				// The AutomationFlag scope marks the access as automated; the NetClient and
				// ConnectionType overrides check AutomationFlag.IsAutomated while it is open.
				using (new AutomationFlag(true))
				{
					return base.ProcessorName;
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// The value is handed to the wrapper lambda; the return keeps the assignment
					// from also running on the calling thread.
					m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IPmDS1005RegisterInfo)this).ProcessorName = v), value);
					return;
				}

				using (new AutomationFlag(true))
				{
					base.ProcessorName = value;
				}
			}
		}

		string IPmDS1005RegisterInfo.NetClient
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1005RegisterInfo)this).NetClient));
				using (new AutomationFlag(true))
				{
					return NetClient;
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IPmDS1005RegisterInfo)this).NetClient = v), value);
					return;
				}

				using (new AutomationFlag(true))
				{
					// Goes through the NetClient override below, so with a Parent set this throws
					// because the flag scope is active.
					NetClient = value;
				}
			}
		}

		int IPmDS1005RegisterInfo.PortAddress
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1005RegisterInfo)this).PortAddress));
				using (new AutomationFlag(true))
				{
					return PortAddress;
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<int>(new STAInvoker.STACallWrapperVoid<int>(v => ((IPmDS1005RegisterInfo)this).PortAddress = v), value);
					return;
				}

				using (new AutomationFlag(true))
				{
					// PortAddress is not overridden in this class, so this write skips the Parent
					// check that NetClient and ConnectionType apply.
					PortAddress = value;
				}
			}
		}

		InterfaceConnectionType IPmDS1005RegisterInfo.ConnectionType
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<InterfaceConnectionType>(new STAInvoker.STACallWrapper<InterfaceConnectionType>(() => ((IPmDS1005RegisterInfo)this).ConnectionType));
				using (new AutomationFlag(true))
				{
					return ConnectionType;
				}
			}
			set
			{
				if (m_STAInvoker.InvokeRequired)
				{
					m_STAInvoker.Call<InterfaceConnectionType>(new STAInvoker.STACallWrapperVoid<InterfaceConnectionType>(v => ((IPmDS1005RegisterInfo)this).ConnectionType = v), value);
					return;
				}

				using (new AutomationFlag(true))
				{
					ConnectionType = value;
				}
			}
		}

		PlatformType IPmDS1005RegisterInfo.Type
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
					return m_STAInvoker.Call<PlatformType>(new STAInvoker.STACallWrapper<PlatformType>(() => ((IPmDS1005RegisterInfo)this).Type));
				using (new AutomationFlag(true))
				{
					// Resolves to the override that reports Platform1005.
					return this.Type;
				}
			}
		}

		#endregion

		#region Overrides of Register Info Base members

		public override PlatformType Type
		{
			get
			{
				return PlatformType.Platform1005;
			}
		}

        public override InterfaceConnectionType ConnectionType
        {
            get
            {
                return base.ConnectionType;
            }
            set
            {
                // An attached object (Parent set) rejects changes made through automation.
                if (this.Parent != null && AutomationFlag.IsAutomated)
                {
                    throw new COMException(torneTec.PlatformManagement.PlatformObjects.Properties.Resources.PropertyNotAvailable);
                }

                // A non-automated write to an attached object is dropped without error; only a
                // parentless object stores the value.
                if (this.Parent == null)                    
                    base.ConnectionType = value;
            }
        }

		public override string NetClient
		{
			get
			{
				return base.NetClient;
			}
			set
			{
				// Same rule as ConnectionType: an automated write throws once a Parent exists.
				if (this.Parent != null && AutomationFlag.IsAutomated)
				{
					throw new COMException(torneTec.PlatformManagement.PlatformObjects.Properties.Resources.PropertyNotAvailable);
				}

                // Without a Parent the value goes to the base; with one it is silently skipped.
                if (this.Parent == null)	
					base.NetClient = value;
			}
		}
		
		#endregion
	}
}
