// Stand-in for the host's platform base class.
using torneTec.Common.MessageHandler;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Foundation.Utils;

namespace torneTec.PlatformManagement.PlatformObjects
{
    public abstract class BasePlatformNG : DisposableClass, IPlatformObject
    {
        public string PoName { get; protected set; }

        /// <summary>Names the platform in the message's module name.</summary>
        public static BaseMessage NewMessageWithModuleName(BaseMessage message, string name)
        {
            message.ModuleName = name + ": " + message.ModuleName;
            return message;
        }
    }
}
