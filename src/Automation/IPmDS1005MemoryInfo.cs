namespace torneTec.PlatformManagement.Platforms.Automation
{
	/// <summary>Automation interface of the DS1005's memory details.</summary>
	public interface IPmDS1005MemoryInfo
	{
		/// <summary>Gets the size of the L2 cache in bytes.</summary>
		int L2CacheSize { get; }

		/// <summary>Gets the size of the global RAM in bytes.</summary>
		int GlobalRAMSize { get; }

		/// <summary>Gets the size of the flash EPROM in bytes.</summary>
		int FlashEPROMSize { get; }
	}
}
