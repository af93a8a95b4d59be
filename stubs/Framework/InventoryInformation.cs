// Stand-in for the host's inventory information of a platform.
using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.Automation
{
    public class InventoryInformation : AutomationObject, IPmInventoryInformation
    {
        public InventoryInformation(IPlatformObject platform) : base(platform)
        {
        }
    }
}
