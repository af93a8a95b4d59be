// Stand-in for the host's hardware tree (torneTec.PlatformManagement.PlatformObjects.HardwareNodes).
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.PlatformObjects.Automation;

namespace torneTec.PlatformManagement.PlatformObjects.HardwareNodes
{
    public class HardwareTree
    {
        public HardwareTree(IHardwareNode root)
        {
            Root = root;
        }

        public IHardwareNode Root { get; }

        /// <summary>The "ProcessorBoard" node; there is none while the platform is disconnected.</summary>
        public IHardwareNode ProcessorBoard => FindNodes(x => x.HardwareType == "ProcessorBoard").FirstOrDefault();

        public IEnumerable<IHardwareNode> FindNodes(Func<IHardwareNode, bool> match) => Flatten(new[] { Root }).Where(match);

        /// <summary>The nodes and all nodes below them.</summary>
        public static IEnumerable<IHardwareNode> Flatten(IEnumerable<IHardwareNode> nodes)
        {
            return nodes.SelectMany(x => new[] { x }.Concat(Flatten(x.Children)));
        }
    }

    public class HardwareNode : IHardwareNode
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public HardwareNode(string hardwareType, params IHardwareNode[] children)
        {
            HardwareType = hardwareType;
            Children = children;
        }

        public string HardwareType { get; }
        public IEnumerable<IHardwareNode> Children { get; }

        public IHardwareProperty GetProperty(string name) => new HardwareProperty(properties.GetValueOrDefault(name));

        public void SetProperty(string name, object value) => properties[name] = value;
    }

    /// <summary>A hardware node backed by its source, with the property facades the host shows.</summary>
    public class AdvancedHardwareNode<T> : HardwareNode
    {
        private readonly Dictionary<PropertyFacadeType, IPlatformFacade> facades = new Dictionary<PropertyFacadeType, IPlatformFacade>();

        public AdvancedHardwareNode(string hardwareType, T source) : base(hardwareType)
        {
            Source = source;
        }

        public T Source { get; }

        public void AddFacade(PropertyFacadeType type, IPlatformFacade facade) => facades[type] = facade;

        public object GetPropertyFacade(PropertyFacadeType type) => facades[type];
    }

    public class HardwareProperty : IHardwareProperty
    {
        public HardwareProperty(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
