// Stand-in for the host's message wrapper: keeps what was submitted, so that a host can show it.
using System.Collections.Generic;

namespace torneTec.Common.MessageHandler.MessageWrapper
{
    public class MessageWrapper
    {
        public List<BaseMessage> Messages { get; } = new List<BaseMessage>();

        public void Submit(BaseMessage message) => Messages.Add(message);
    }
}
