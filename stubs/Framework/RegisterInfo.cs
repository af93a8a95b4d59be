// Stand-in for the host's register info (torneTec.PlatformManagement.PlatformObjects.RegisterInfo)
// and its resources (torneTec.PlatformManagement.PlatformObjects.Properties).
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformManagement.PlatformObjects.RegisterInfo
{
    /// <summary>What a platform is registered with; its board is found by it.</summary>
    public class PlatformRegisterInfo : IPlatformRegisterInfo, IClibPlatformInfo
    {
        public string ProcessorName { get; set; }
        public virtual string NetClient { get; set; }
        public int PortAddress { get; set; }
        public virtual InterfaceConnectionType ConnectionType { get; set; }

        /// <summary>The platform that holds this register info.</summary>
        public IPlatformObject Parent { get; set; }
    }

    public abstract class RegisterInfoBase : PlatformRegisterInfo
    {
        public abstract PlatformType Type { get; }
    }
}

namespace torneTec.PlatformManagement.PlatformObjects.Properties
{
    public static class Resources
    {
        public static string PropertyNotAvailable => "The property is not available while the platform is registered.";
    }
}
