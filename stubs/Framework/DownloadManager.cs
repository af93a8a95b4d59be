// Stand-in for the host's download manager (torneTec.PlatformManagement.PlatformObjects.DownloadManager).
using System;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;

namespace torneTec.PlatformManagement.PlatformObjects.DownloadManager
{
    /// <summary>The host's loader of a board type: it works on the board it is initialized for.</summary>
    public interface IPNGLoader
    {
        bool InitLoader(IntPtr driverHandle, Func<IClibAccess> clibAccess);
        bool StartHardwareCheckLoop();
        void LoadApplication(string applicationFullPath);
        void LoadToFlash(string applicationFullPath);
        void ClearFlash(bool complete);
        void ClearFlightRecorder();
        byte[] UploadFlightRecorder();
        void ClearNonvolatileData();
    }

    public interface IPNGDownloadManager
    {
        IPNGLoader Loader { get; }
        bool StopRtp(IClibPlatformAccess platformAccess, IntPtr driverHandle);
        IRealTimeApplication Load(string applicationFullPath);
    }

    public class RtaLoadProgressEventArgs : EventArgs
    {
        public RtaLoadProgressEventArgs(int percent)
        {
            Percent = percent;
        }

        public int Percent { get; }
    }

    public abstract class PhsDownloadManager : IPNGDownloadManager
    {
        private readonly EventHandler<RtaLoadProgressEventArgs> progressEventHandler;
        private readonly IntPtr driverHandle;

        protected PhsDownloadManager(IPNGLoader source, IPlatformObject platform, MessageWrapper msgWrapper,
            EventHandler<RtaLoadProgressEventArgs> progressEventHandler, IClibPlatformAccess platformAccess, IntPtr driverHandle)
        {
            Loader = source;
            OwnerPlatform = platform;
            MessageWrapper = msgWrapper;
            PlatformAccess = platformAccess;
            this.progressEventHandler = progressEventHandler;
            this.driverHandle = driverHandle;
        }

        public IPNGLoader Loader { get; }
        public IPlatformObject OwnerPlatform { get; }
        public MessageWrapper MessageWrapper { get; }
        public IClibPlatformAccess PlatformAccess { get; }

        public abstract bool StopRtp(IClibPlatformAccess platformAccess, IntPtr driverHandle);

        /// <summary>Stops the running application and loads the new one onto the board.</summary>
        public IRealTimeApplication Load(string applicationFullPath)
        {
            StopRtp(PlatformAccess, driverHandle);
            Loader.InitLoader(driverHandle, () => PlatformAccess.ClibAccess);
            Loader.LoadApplication(applicationFullPath);
            progressEventHandler(this, new RtaLoadProgressEventArgs(100));
            return new RealTimeApplication(applicationFullPath);
        }
    }
}
