// Stand-in for the host's platform messages (torneTec.PlatformManagement.PlatformObjects.Messages).
using System;
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformManagement.PlatformObjects.Messages
{
    public class ClibError : BaseMessage
    {
        public ClibError(int errorCode) : base(Severity.Error)
        {
            ModuleName = "CLIB";
            MessageCode = errorCode;
            AddParameter(errorCode.ToString());
        }
    }

    public class InfoResetting : BaseMessage
    {
        public InfoResetting(string platformName) : base(Severity.Info)
        {
            ModuleName = "Platform Management";
            AddParameter(platformName);
        }
    }

    public class PlatformMessageException : Exception
    {
        public PlatformMessageException(BaseMessage message) : base(message.ModuleName)
        {
            PlatformMessage = message;
        }

        public BaseMessage PlatformMessage { get; }
    }
}
