// Stand-in for the host's multiprocessing member interface (torneTec.PlatformManagement.PlatformObjects.MultiProcessing).
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;

namespace torneTec.PlatformManagement.PlatformObjects.MultiProcessing
{
    public interface IMultiprocessorMember
    {
        bool IsMpMember { get; set; }
        string ProcessorName { get; set; }
        bool StopRtp(bool hardReset, bool waitForCheckLoop);
        bool WaitForHardwareCheckLoop(int timeout);
        void WriteOptionalCPUArray(IList<int> serialNumbers);
        void ClearOptionalCPUArray();
        IRealTimeApplication LoadMPApplication(string applicationFullPath, LoadOption options);
        bool IsMemberApplicationTerminated();
    }
}
