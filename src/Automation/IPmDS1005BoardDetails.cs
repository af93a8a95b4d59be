using torneTec.PlatformManagement.PlatformObjects;

namespace torneTec.PlatformManagement.Platforms.Automation
{
	/// <summary>Automation interface of the DS1005's board details.</summary>
	public interface IPmDS1005BoardDetails
	{
		/// <summary>Gets the processor temperature in degrees Celsius.</summary>
		double ProcessorTemperature { get; }

		/// <summary>Gets the PCI address of the board in decimal format.</summary>
		int PortAddress { get; }

		/// <summary>Gets the processor type.</summary>
		string ProcessorType { get; }

		/// <summary>Gets the processor state.</summary>
		ProcessorState ProcessorState { get; }

		/// <summary>Gets the processor frequency.</summary>
		double ProcessorFrequency { get; }

		/// <summary>Gets the serial number of the board.</summary>
		int SerialNumber { get; }

		/// <summary>Gets the board version.</summary>
		string BoardVersion { get; }

		/// <summary>Gets the bus frequency.</summary>
		double BusFrequency { get; }
	}
}
