// Stand-in for the host's board details base: the processor board's properties.
using System;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformManagement.Automation
{
    public abstract class BaseBoardDetails : AutomationObject
    {
        protected BaseBoardDetails(IPlatformObject platform) : base(platform)
        {
        }

        public int PortAddress => Convert.ToInt32(ProcessorProperty("PortAddress"));
        public string ProcessorType => Convert.ToString(ProcessorProperty("ProcessorType"));
        public ProcessorState ProcessorState => (ProcessorState)Convert.ToInt32(ProcessorProperty("ProcessorState"));
        public double ProcessorFrequency => Convert.ToDouble(ProcessorProperty("ProcessorFrequency"));
        public int SerialNumber => Convert.ToInt32(ProcessorProperty("SerialNumber"));
        public string BoardVersion => Convert.ToString(ProcessorProperty("BoardVersion"));
        public double BusFrequency => Convert.ToDouble(ProcessorProperty("BusFrequency"));
    }
}
