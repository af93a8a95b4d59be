// Stand-in for the host's message handler (torneTec.Common.MessageHandler): a message and its kinds.
using System.Collections.Generic;

namespace torneTec.Common.MessageHandler
{
    public enum Severity { Info, Warning, Error }

    public enum DialogFormat { Ok }

    public class BaseMessage
    {
        public BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; }
        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public DialogFormat DialogFormat { get; set; }
        public List<string> Parameters { get; } = new List<string>();

        public void AddParameter(string parameter) => Parameters.Add(parameter);
    }
}
