/*
 * Refreshes AutoCAD's Properties palette by queuing the PROPERTIES command on whichever document
 * is active at call time.
 */
using Autodesk.AutoCAD.ApplicationServices;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public class AutoCadCommandService : IAutoCadCommandService
    {
        readonly IAutoCadService _autoCadService;

        Document _document;

        public AutoCadCommandService(IAutoCadService autoCadService) => _autoCadService = autoCadService;

        public void RefreshPropertiesPalette() => ExecuteCommand("PROPERTIES\n");

        void ExecuteCommand(string command)
        {
            _document = _autoCadService.ActiveDocument.Editor.Document;
            // The command is queued, not run at once: it activates the document, does not echo,
            // and its trailing newline acts as Enter.
            _document.SendStringToExecute(command, true, false, false);
        }
    }
}
