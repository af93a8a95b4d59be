// The host's part: a simulated DS1005 board, the feature manager and a DS1005 platform created,
// registered and connected on it, then what the platform shows.
using System;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Platforms;
using torneTec.PlatformManagement.Platforms.Automation;
using torneTec.Simulation;

// Fills a simulated DS1005 board with fixed property values and wraps it in a ClibAccessManagement
// that serves as the platform's access layer. It then creates, registers and connects the
// platform, in that order. After connecting, it reads board details and memory info through the
// automation interface and prints them to the console.
var board = new SimulatedDS1005Board();
board.Properties["PortAddress"] = 0x300;
board.Properties["SerialNumber"] = 471108;
board.Properties["BoardVersion"] = "DS1005-09";
board.Properties["ProcessorType"] = "PPC750GX";
board.Properties["ProcessorFrequency"] = 1000.0;
board.Properties["BusFrequency"] = 100.0;
board.Properties["ProcessorTemperature"] = 47.5;
board.Properties["L2CacheSize"] = 1024;
board.Properties["FlashEPROMSize"] = 16;
board.Properties["GlobalRAMSize"] = 128;
board.ProcessorState = 3;

// The platform reaches the simulated board only through the ClibAccessManagement wrapper passed in
// the creation info.
var platform = new DS1005Platform(new PlatformCreationInfo(new ClibAccessManagement(board), 0), "ds1005");
platform.Create(new FeatureManager(), null);
// Registers with the same port address, 0x300, that was set on the board, using a bus connection.
platform.Register(new DS1005RegisterInfo { PortAddress = 0x300, ConnectionType = InterfaceConnectionType.Bus });

// The explicit cast throws InvalidCastException if the facade does not implement
// IPmDS1005Platform.
var automation = (IPmDS1005Platform)platform.AutomationFacade;
automation.Connect();

IPmDS1005BoardDetails details = automation.BoardDetails;
IPmDS1005MemoryInfo memory = automation.MemoryInfo;
Console.WriteLine($"Platform:            {automation.DisplayName}");
Console.WriteLine($"Connection state:    {automation.ConnectionState}");
// The X format prints the value in uppercase hex, so 768 shows as 0x300.
Console.WriteLine($"Port address:        0x{details.PortAddress:X}");
Console.WriteLine($"Serial number:       {details.SerialNumber}");
Console.WriteLine($"Board version:       {details.BoardVersion}");
Console.WriteLine($"Processor:           {details.ProcessorType}, {details.ProcessorFrequency} MHz, {details.ProcessorState}");
Console.WriteLine($"Processor temp.:     {details.ProcessorTemperature} °C");
Console.WriteLine($"Bus frequency:       {details.BusFrequency} MHz");
Console.WriteLine($"L2 cache:            {memory.L2CacheSize} bytes");
Console.WriteLine($"Flash EPROM:         {memory.FlashEPROMSize} bytes");
Console.WriteLine($"Global RAM:          {memory.GlobalRAMSize} bytes");
