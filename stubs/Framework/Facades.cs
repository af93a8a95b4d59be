// Stand-in for the host's property facades (torneTec.PlatformManagement.PlatformObjects.Automation).
using torneTec.PlatformManagement.PlatformObjects.MultiProcessing;

namespace torneTec.PlatformManagement.PlatformObjects.Automation
{
    public enum PropertyFacadeType { Multiprocessing }

    public interface IPlatformFacade
    {
        void Refresh();
    }

    /// <summary>The multiprocessing properties of a processor board, as last refreshed from its platform.</summary>
    public class MultiprocessingFacade : IPlatformFacade
    {
        private readonly IMultiprocessorMember member;

        public MultiprocessingFacade(IMultiprocessorMember member)
        {
            this.member = member;
        }

        public bool IsMpMember { get; private set; }
        public string ProcessorName { get; private set; }

        public void Refresh()
        {
            IsMpMember = member.IsMpMember;
            ProcessorName = member.ProcessorName;
        }
    }
}
