/*
 * Exposes an AutoCAD command that asks the library service to create blocks. It logs the call, and
 * it logs any exception instead of letting it propagate.
 */
using System;

using Autodesk.AutoCAD.Runtime;

using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.IOC;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Exception = System.Exception;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components
{
    public class CustomCommandComponent : ICustomCommandComponent
    {
        private readonly ILogService _logService;
        private readonly ILibraryService _libraryService;

        /// <summary>
        /// AutoCAD creates the instance for a non-static command method with this parameterless
        /// constructor, so the services are resolved from the bootstrapper here.
        /// </summary>
        public CustomCommandComponent()
        {
            _logService = Bootstraper.Resolve<ILogService>();
            _libraryService = Bootstraper.Resolve<ILibraryService>();
        }

        public CustomCommandComponent(ILogService logService, ILibraryService libraryService)
        {
            _logService = logService;
            _libraryService = libraryService;
        }

        [CommandMethod("CreateBlocks")] 
        public void CreateBlocks()
        {
            try
            {
                _logService.LogAction();
                _libraryService.CreateBlocks();
            }
            catch(Exception exception)
            {
                // The exception is logged and swallowed, so a failure never leaves the command.
                _logService.Error(exception, "Error on CreateBlocks");
            }
        }
    }
}
