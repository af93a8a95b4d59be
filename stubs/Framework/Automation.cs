// Stand-in for the host's automation value types (torneTec.PlatformManagement.Automation).
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;

namespace torneTec.PlatformManagement.Automation
{
    public enum PlatformType { Unknown, Ds1005, Platform1005 = Ds1005 }

    public enum InterfaceConnectionType { Bus, Network }

    public class PmIOPlatforms : List<IIOBoard>, IPmIOPlatforms
    {
        public PmIOPlatforms(IEnumerable<IIOBoard> boards) : base(boards)
        {
        }
    }
}
