/*
 * Each test gets its own simulated DS1005 board and a DS1005 platform attached to it. The
 * constructor fills in board values, builds the platform over a ClibAccessManagement on that
 * board, then calls Create and Register in that order. Connected runs through the automation
 * facade. ApplicationFile gives load tests a real file on disk.
 */
using System.IO;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.ClibAccess;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Platforms;
using torneTec.PlatformManagement.Platforms.Automation;
using torneTec.Simulation;

namespace torneTec.PlatformManagement.Platforms.Tests
{
    /// <summary>A simulated board and a DS1005 platform on it, joined as the host joins them.</summary>
    public sealed class Host
    {
        public SimulatedDS1005Board Board { get; } = new SimulatedDS1005Board();
        public DS1005Platform Platform { get; }
        /// <summary>
        /// Port 0x300 matches the board's PortAddress property set below, and tests read 0x300 back
        /// as the board's port.
        /// </summary>
        public DS1005RegisterInfo RegisterInfo { get; } = new DS1005RegisterInfo { PortAddress = 0x300 };

        public Host(string name = "ds1005")
        {
            Board.Properties["PortAddress"] = 0x300;
            Board.ProcessorState = 1;
            // The 0 passed to PlatformCreationInfo and the name are taken as given; tests see the
            // name again in messages and the display name.
            Platform = new DS1005Platform(new PlatformCreationInfo(new ClibAccessManagement(Board), 0), name);
            Platform.Create(new FeatureManager(), null);
            Platform.Register(RegisterInfo);
        }

        /// <summary>
        /// The hard cast throws InvalidCastException if the facade is not an IPmDS1005Platform.
        /// </summary>
        public IPmDS1005Platform Automation => (IPmDS1005Platform)Platform.AutomationFacade;

        /// <summary>
        /// Returns the same host so construction and connection chain, as in new
        /// Host().Connected().
        /// </summary>
        public Host Connected()
        {
            Automation.Connect();
            return this;
        }

        /// <summary>Writes an application file of its own and gives its path.</summary>
        public static string ApplicationFile(string name, params byte[] content)
        {
            // A fresh temporary subdirectory per call lets several tests write the same file name,
            // such as "member.ppc", without colliding.
            string directory = Directory.CreateTempSubdirectory().FullName;
            string path = Path.Combine(directory, name);
            File.WriteAllBytes(path, content);
            return path;
        }
    }
}
