// Stand-in for the host's flash management (torneTec.PlatformManagement.PlatformObjects.Spw).
using System;

namespace torneTec.PlatformManagement.PlatformObjects.Spw
{
    [Flags]
    public enum FlashOption { None = 0, VersionMismatch = 1, ClearFlashEeprom = 2, ClearRuntimeDB = 4, ImplicitDownload = 8 }

    public interface IFlashSupportingPlatform
    {
        FlashOption Options { get; }
    }

    public interface IFlashManagementProvider
    {
        void ClearFlash(IFlashSupportingPlatform platform);
    }

    /// <summary>The host's flash management feature: clears a platform's complete flash.</summary>
    public class FlashManagementProvider : IFlashManagementProvider
    {
        public void ClearFlash(IFlashSupportingPlatform platform) => ((PhsBasePlatformNG)platform).ClearFlash(true);
    }
}
