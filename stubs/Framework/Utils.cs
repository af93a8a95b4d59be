// Stand-in for the host's platform utilities (torneTec.PlatformManagement.PlatformObjects.Utils).
using System.Collections.Generic;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;

namespace torneTec.PlatformManagement.PlatformObjects.Utils
{
    public delegate IEnumerable<T> ChildNodesSort<T>(T parent, IEnumerable<T> children);

    public interface IObjectFactory
    {
        T CreateFromQualifiedName<T>(string qualifiedName, bool throwOnError, int index);
    }

    public static class ObjectFactoryTypeNames
    {
        public const string DS1005Loader = "torneTec.Simulation.DS1005Loader, PlatformManagement.Stubs";
    }

    public class PlatformNode : IPlatformNode
    {
        public PlatformNode(string type, string displayText)
        {
            Type = type;
            DisplayText = displayText;
        }

        public string Type { get; }
        public string DisplayText { get; }
        public List<IPlatformNode> Children { get; } = new List<IPlatformNode>();
    }

    /// <summary>Builds a platform's node with a child for each of its platform nodes and loaded applications.</summary>
    public class PlatformNodesBuilder
    {
        private readonly PhsBasePlatformNG platform;
        private readonly string nodes;

        public PlatformNodesBuilder(PhsBasePlatformNG platform, object featureManager, object xmlParser, string nodes)
        {
            this.platform = platform;
            this.nodes = nodes;
        }

        public PlatformNode Build()
        {
            var root = new PlatformNode("Platform", platform.DisplayName);
            foreach (string node in nodes.Split(','))
            {
                root.Children.Add(new PlatformNode(node, node));
            }
            foreach (IRealTimeApplication application in platform.RTApplications)
            {
                root.Children.Add(new PlatformNode("Application", application.Name));
            }
            return root;
        }
    }
}
