// Stand-in for an IO board (sub-item) of the simulated DS1005 board.
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;

namespace torneTec.Simulation
{
    public class SimulatedSubItem : IClibSubItemInfo
    {
        private readonly int boardType;

        public SimulatedSubItem(int boardType, string boardName)
        {
            this.boardType = boardType;
            BoardName = boardName;
        }

        public string BoardName { get; }
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public new int GetType() => boardType;

        public void SetProperty(string name, object value) => Properties[name] = value;
    }
}
