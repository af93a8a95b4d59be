// Stand-in for the host's automation flag (torneTec.Common.Automation): marks, per thread,
// the scope in which a call came in through automation.
using System;

namespace torneTec.Common.Automation
{
    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool isAutomated;

        private readonly bool previous;

        public AutomationFlag(bool automated)
        {
            previous = isAutomated;
            isAutomated = automated;
        }

        /// <summary>True inside the scope of an automation call on this thread.</summary>
        public static bool IsAutomated => isAutomated;

        public void Dispose() => isAutomated = previous;
    }
}
