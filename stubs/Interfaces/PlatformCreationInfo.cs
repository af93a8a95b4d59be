// Stand-in for the host's platform creation info.
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public class PlatformCreationInfo : IPlatformCreationInfo
    {
        public PlatformCreationInfo(ClibAccessManagement clibAccessManagement, int boardIndex)
        {
            ClibAccessManagement = clibAccessManagement;
            BoardIndex = boardIndex;
        }

        public int BoardIndex { get; }
        public ClibAccessManagement ClibAccessManagement { get; }
    }
}
