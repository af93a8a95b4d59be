using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformManagement.Platforms.Automation
{
	/// <summary>Automation interface of the information a DS1005 is registered with.</summary>
	public interface IPmDS1005RegisterInfo
	{
		/// <summary>Gets or sets the processor name.</summary>
		string ProcessorName { get; set; }

		/// <summary>Gets or sets the net client the board is reached through.</summary>
		string NetClient { get; set; }

		/// <summary>Gets or sets the port address of the board.</summary>
		int PortAddress { get; set; }

		/// <summary>Gets or sets the connection type.</summary>
		InterfaceConnectionType ConnectionType { get; set; }

		/// <summary>Gets the platform type.</summary>
		PlatformType Type { get; }
	}
}
