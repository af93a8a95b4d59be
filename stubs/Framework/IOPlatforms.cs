// Stand-in for the host's IO platforms (torneTec.PlatformManagement.PlatformObjects.IOPlatforms).
using System.Collections.Generic;
using torneTec.PlatformManagement.Foundation.Utils;

namespace torneTec.PlatformManagement.PlatformObjects.IOPlatforms
{
    public interface IIOBoard
    {
        string BoardType { get; }
    }

    public interface IIOBoardSupportingPlatform
    {
        IEnumerable<IIOBoard> IOBoards { get; }
    }

    public class IOPlatform : DisposableClass, IIOBoard
    {
        public IOPlatform(string boardType)
        {
            BoardType = boardType;
        }

        public string BoardType { get; }
    }
}
