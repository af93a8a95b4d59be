// Stand-in for the host's memory info base.
using System;
using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.Automation
{
    public abstract class BaseMemoryInfo : AutomationObject
    {
        protected BaseMemoryInfo(IPlatformObject platform) : base(platform)
        {
        }

        /// <summary>The global RAM in bytes; the board gives MB.</summary>
        public int GlobalRAMSize => Convert.ToInt32(ProcessorProperty("GlobalRAMSize")) * 1024 * 1024;
    }
}
