// Stand-in for the host's STA invoker (torneTec.Common.Automation). Linux has no COM apartments:
// a call is run on a thread of its own that counts as the STA, waited for, and what it threw is rethrown.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>Runs automation calls on an STA thread.</summary>
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();
        public delegate void STACallWrapperVoid();
        public delegate void STACallWrapperVoid<T>(T argument);

        [ThreadStatic]
        private static bool isStaThread;

        /// <summary>True when the calling thread is not an STA thread.</summary>
        public bool InvokeRequired => !isStaThread;

        public T Call<T>(STACallWrapper<T> call)
        {
            T result = default;
            Run(() => result = call());
            return result;
        }

        public void Call(STACallWrapperVoid call) => Run(() => call());

        public void Call<T>(STACallWrapperVoid<T> call, T argument) => Run(() => call(argument));

        private static void Run(Action call)
        {
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                isStaThread = true;
                try { call(); }
                catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
            });
            thread.Start();
            thread.Join();
            error?.Throw();
        }
    }
}
