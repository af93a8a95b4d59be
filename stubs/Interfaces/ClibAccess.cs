// Stand-in for the host's CLIB board access interfaces (torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess).
using System;
using System.Collections.Generic;

namespace torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess
{
    public interface IClibPlatformAccess
    {
        IClibSubItemInfoList SubItems { get; }
        IClibAccess ClibAccess { get; }
        int GetProcessorState();
        uint GetBootState();
        void ResetDSP(bool reset);
        int GetLoadedApplicationState();
        object GetBoardProperty(string name);
        object GetGigalinkNeighbors();
        void WriteOptionalCPUArray(IList<int> serialNumbers);
        void ClearOptionalCPUArray();
    }

    public interface IClibAccess
    {
        void LockBoard();
        void UnlockBoard();
        void UnlockProgram();
    }

    /// <summary>What a board is found by.</summary>
    public interface IClibPlatformInfo
    {
        int PortAddress { get; }
    }

    public interface IClibSubItemInfoList : IEnumerable<IClibSubItemInfo>
    {
    }

    /// <summary>A sub-item (IO board) of a board.</summary>
    public interface IClibSubItemInfo
    {
        /// <summary>The board type number.</summary>
        int GetType();
        string BoardName { get; }
        void SetProperty(string name, object value);
    }

    public enum PhsLoadedApplicationState { PhsLoadedAppRunning = 1, PhsLoadedAppTerminated = 2, PhsLoadedAppStopped = 3 }

    public class ClibAccessException : Exception
    {
        public ClibAccessException(int dspErrorCode, string message) : base(message)
        {
            DspErrorCode = dspErrorCode;
        }

        public int DspErrorCode { get; }
    }
}
