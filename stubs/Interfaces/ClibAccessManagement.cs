// Stand-in for the host's CLIB access management: finds a board by the port address it is registered with.
using System;
using System.Linq;

namespace torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess
{
    public class ClibAccessManagement
    {
        private readonly IClibPlatformAccess[] boards;

        public ClibAccessManagement(params IClibPlatformAccess[] boards)
        {
            this.boards = boards;
        }

        /// <summary>The handle of the opened driver; the simulated driver is always open.</summary>
        public IntPtr DriverHandle { get; } = new IntPtr(1);

        public IClibPlatformAccess CreatePlatformAccess(IClibPlatformInfo info, bool fullAccess)
        {
            return boards.FirstOrDefault(board => info != null &&
                Convert.ToInt32(board.GetBoardProperty("PortAddress")) == info.PortAddress);
        }
    }
}
