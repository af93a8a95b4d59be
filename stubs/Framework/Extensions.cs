// Stand-in for the host's built-in extensions (torneTec.PlatformManagement.BuiltInExtensions).
using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformManagement.BuiltInExtensions.Instrumentation
{
    /// <summary>The instrument extension: the text its temperature instrument shows, "blank" without a reading.</summary>
    public class InstrumentationExtension : IPlatformInformation
    {
        private readonly PhsBasePlatformNG platform;

        public InstrumentationExtension(PhsBasePlatformNG platform)
        {
            this.platform = platform;
        }

        public object GetPlatformInformation(PlatformInformation information)
        {
            object temperature = platform.HardwareTreeInternal.ProcessorBoard?.GetProperty("ProcessorTemperature").Value;
            return temperature == null ? "blank" : temperature + " °C";
        }
    }
}

namespace torneTec.PlatformManagement.BuiltInExtensions.Timer
{
    /// <summary>The host's timer extension; DS1005Platform imports its namespace and calls nothing of it.</summary>
    public interface ITimerExtension
    {
    }
}
