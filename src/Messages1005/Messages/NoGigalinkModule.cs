using System;
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformManagement.Platforms.Messages1005.Messages
{
    /// <summary>
    /// An error message class.
    /// </summary>
    public class NoGigalinkModule : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoGigalinkModule"/> class.
        /// </summary>
        /// <param name="connectionPath">The processors connnection path.</param>
        public NoGigalinkModule(String connectionPath) : base(Severity.Error)
        {
            // Error message with an Ok-only dialog. Its module name and numbers are fixed; only
            // the processor's connection path, its one parameter, differs between instances.
            ModuleName = "DS1005 PPC Board";
            MainModuleNumber = 6;
            SubModuleNumber = 1815;
            MessageCode = 1;
            DialogFormat = DialogFormat.Ok;
            AddParameter(connectionPath);
        } 
    }

}
