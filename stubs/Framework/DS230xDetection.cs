// Stand-in for the host's DS230x detection: reports each DS230x IO board of a platform
// (the host's one also checks their firmware versions, which the simulated boards do not have).
using System;
using System.Linq;
using torneTec.Common.MessageHandler;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.PlatformManagement.PlatformObjects.IOPlatforms;

namespace torneTec.PlatformManagement.Utils.DetectionPatcher
{
    public sealed class DS230xDetection : IDisposable
    {
        private readonly MessageWrapper messageWrapper;

        public DS230xDetection(MessageWrapper messageWrapper, object featureManager, object seeker)
        {
            this.messageWrapper = messageWrapper;
        }

        public void DetectDs230xBoards(IIOBoardSupportingPlatform platform)
        {
            foreach (IIOBoard board in platform.IOBoards.Where(x => x.BoardType.StartsWith("DS230", StringComparison.OrdinalIgnoreCase)))
            {
                var message = new BaseMessage(Severity.Info) { ModuleName = "DS230x detection" };
                message.AddParameter(board.BoardType);
                messageWrapper.Submit(message);
            }
        }

        public void Dispose()
        {
        }
    }
}
