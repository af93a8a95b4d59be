// Stand-in for the host's platform interfaces (torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces and .Internal).
using System.Collections.Generic;

namespace torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces
{
    public interface IHardwareNode
    {
        string HardwareType { get; }
        IEnumerable<IHardwareNode> Children { get; }
        IHardwareProperty GetProperty(string name);
    }

    public interface IHardwareProperty
    {
        object Value { get; }
    }

    public interface IRTApplicationSupportingPlatform
    {
    }

    public interface IRealTimeApplication
    {
        string Name { get; }
        string FullPath { get; }
    }

    public interface IRealTimeApplications : IEnumerable<IRealTimeApplication>
    {
    }
}

namespace torneTec.InterfaceDefinitions.PlatformManagement.Internal
{
    public interface IPlatformNode
    {
        string Type { get; }
        string DisplayText { get; }
    }
}
