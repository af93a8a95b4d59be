// Stand-in for the host's automation base: what its automation objects share.
using System;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformManagement.Automation
{
    public abstract class AutomationObject : DisposableClass
    {
        protected AutomationObject(IPlatformObject platform)
        {
            Platform = (PhsBasePlatformNG)platform;
        }

        protected PhsBasePlatformNG Platform { get; }

        protected void ThrowIfNotAccessible()
        {
            if (Disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        protected IHardwareNode GetProcessorNode()
        {
            return Platform.HardwareTreeInternal.ProcessorBoard ?? throw new InvalidOperationException(Platform.PoName + " is not connected.");
        }

        protected object ProcessorProperty(string name)
        {
            ThrowIfNotAccessible();
            return GetProcessorNode().GetProperty(name).Value;
        }
    }
}
