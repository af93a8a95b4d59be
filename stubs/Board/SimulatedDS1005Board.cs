// Stand-in for a DS1005 board behind the CLIB: it holds its properties (by name, as the CLIB gives them),
// its processor, boot and loaded-application states, its memories and IO sub-items, and changes them as the calls say.
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;

namespace torneTec.Simulation
{
    public class SimulatedDS1005Board : IClibPlatformAccess, IClibAccess
    {
        public const uint PhsNoErr = 10;
        public const int BoardLockedError = 101;
        public const int ArrayFullError = 102;
        public const int OptionalCpuSlots = 16;

        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public SubItemList SubItems { get; } = new SubItemList();
        public List<string> GigalinkNeighbors { get; } = new List<string>();
        public List<int> OptionalCPUs { get; } = new List<int>();
        public uint BootState { get; set; } = PhsNoErr;
        public int LoadedApplicationState { get; set; }
        public bool Locked => lockCount > 0;
        public bool ProgramLocked { get; set; }
        public byte[] Memory { get; set; }
        public byte[] FlashApplication { get; set; }
        public byte[] FlightRecorder { get; set; } = new byte[0];
        public byte[] NonvolatileData { get; set; } = new byte[0];

        public int ProcessorState
        {
            get => Convert.ToInt32(Properties.GetValueOrDefault("ProcessorState"));
            set => Properties["ProcessorState"] = value;
        }

        IClibSubItemInfoList IClibPlatformAccess.SubItems => SubItems;
        public IClibAccess ClibAccess => this;

        public int GetProcessorState() => ProcessorState;
        public uint GetBootState() => BootState;
        public int GetLoadedApplicationState() => LoadedApplicationState;
        public object GetBoardProperty(string name) => Properties.GetValueOrDefault(name);
        public object GetGigalinkNeighbors() => GigalinkNeighbors.ToList();

        /// <summary>Resets the processor: the application stops and a hardware check loop is needed.</summary>
        public void ResetDSP(bool reset)
        {
            ProcessorState = 2;
            BootState = 0;
            LoadedApplicationState = (int)PhsLoadedApplicationState.PhsLoadedAppStopped;
        }

        public void WriteOptionalCPUArray(IList<int> serialNumbers)
        {
            if (serialNumbers.Count > OptionalCpuSlots)
            {
                throw new ClibAccessException(ArrayFullError, "The optional CPU array holds " + OptionalCpuSlots + " entries.");
            }
            OptionalCPUs.Clear();
            OptionalCPUs.AddRange(serialNumbers);
        }

        public void ClearOptionalCPUArray() => OptionalCPUs.Clear();

        private int lockOwner;
        private int lockCount;

        /// <summary>Locks the board for the calling thread; its holder may lock it again, once more to unlock.</summary>
        public void LockBoard()
        {
            lock (Properties)
            {
                if (Locked && lockOwner != Environment.CurrentManagedThreadId)
                {
                    throw new ClibAccessException(BoardLockedError, "The board is locked.");
                }
                lockOwner = Environment.CurrentManagedThreadId;
                lockCount++;
            }
        }

        /// <summary>Releases one lock of the calling thread; a lock that another thread holds stays.</summary>
        public void UnlockBoard()
        {
            lock (Properties)
            {
                if (Locked && lockOwner == Environment.CurrentManagedThreadId)
                {
                    lockCount--;
                }
            }
        }

        public void UnlockProgram() => ProgramLocked = false;

        public sealed class SubItemList : List<IClibSubItemInfo>, IClibSubItemInfoList
        {
        }
    }
}
